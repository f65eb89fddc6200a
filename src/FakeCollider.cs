/*
 * Forwards 2D collision enter and stay events from a child object to the Player on its parent,
 * through HandleCollisionEnter2D. When the other object is also a FakeCollider, its parent is
 * passed instead, so the player receives the other root object. Stay events use the same handler,
 * so it runs on every physics step of a contact.
 */
using UnityEngine;

public class FakeCollider : MonoBehaviour {
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.GetComponent<FakeCollider>() != null)
			transform.parent.gameObject.GetComponent<Player>().HandleCollisionEnter2D(coll.transform.parent.gameObject);
		else
			transform.parent.gameObject.GetComponent<Player>().HandleCollisionEnter2D(coll.gameObject);
	}

	void OnCollisionStay2D(Collision2D coll) {
		if (coll.gameObject.GetComponent<FakeCollider>() != null)
			transform.parent.gameObject.GetComponent<Player>().HandleCollisionEnter2D(coll.transform.parent.gameObject);
		else
			transform.parent.gameObject.GetComponent<Player>().HandleCollisionEnter2D(coll.gameObject);
	}
}
