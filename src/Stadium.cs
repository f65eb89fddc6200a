using UnityEngine;

public class Stadium : MonoBehaviour
{
    /// <summary>
    /// Child 0 must carry a SpriteRenderer with a sprite, because Awake and GetStadiumBox both read
    /// its bounds.
    /// </summary>
    private SpriteRenderer mGraphic;

	void Awake () {
        mGraphic = transform.GetChild(0).GetComponent<SpriteRenderer>();
        // Size is sprite size times the child's local scale only; scale on this object or its
        // parents is not included.
        float width = mGraphic.sprite.bounds.size.x *mGraphic.transform.localScale.x;
        float height = mGraphic.sprite.bounds.size.y * mGraphic.transform.localScale.y;

        // One material is shared by all four borders.
        PhysicsMaterial2D pm = new PhysicsMaterial2D ();
        pm.friction = 0;
        pm.bounciness = 0;

        GameObject topBorder = new GameObject ("StadiumTopBorder", typeof(BoxCollider2D));
        topBorder.tag = "Border";
        topBorder.transform.SetParent (transform, false);
        // The centre sits half the pitch height plus 2.5 (half the 5-unit thickness) from the
        // middle, so the inner face lies on the edge: for height 20 the collider spans y 10 to 15.
        topBorder.transform.position += new Vector3 (0, height / 2 + 2.5f, 0);
        // Width plus 5 extends 2.5 past each side, closing the corners with the side borders.
        topBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (width + 5, 5);
        topBorder.GetComponent<BoxCollider2D> ().sharedMaterial = pm;

        GameObject botBorder = new GameObject ("StadiumBotBorder",typeof(BoxCollider2D));
        botBorder.tag = "Border";
        botBorder.transform.SetParent (transform, false);
        botBorder.transform.position += new Vector3 (0, -height / 2 - 2.5f, 0);
        botBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (width + 5, 5);
        botBorder.GetComponent<BoxCollider2D> ().sharedMaterial = pm;

        GameObject leftBorder = new GameObject ("StadiumLeftBorder",typeof(BoxCollider2D));
        leftBorder.tag = "Border";
        leftBorder.transform.SetParent (transform, false);
        leftBorder.transform.position += new Vector3 (- width / 2 - 2.5f, 0, 0);
        // Side borders use height plus 5 so they also overlap the corner squares.
        leftBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (5, height + 5);
        leftBorder.GetComponent<BoxCollider2D> ().sharedMaterial = pm;

        GameObject rightBorder = new GameObject ("StadiumRightBorder",typeof(BoxCollider2D));
        rightBorder.tag = "Border";
        rightBorder.transform.SetParent (transform, false);
        rightBorder.transform.position += new Vector3 (width / 2 + 2.5f, 0, 0);
        rightBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (5, height + 5);
        rightBorder.GetComponent<BoxCollider2D> ().sharedMaterial = pm;
	}

    /// <summary>
    /// Only the min and max corners are scaled and shifted; the child's own position and rotation
    /// are ignored. For sprite x bounds -5 to 5, child scale 2 and position x 3, the result spans
    /// -7 to 13.
    /// </summary>
    public Bounds GetStadiumBox(){
        Bounds b =  mGraphic.sprite.bounds;
        b.min = new Vector3 (b.min.x * mGraphic.transform.localScale.x+this.transform.position.x,
            b.min.y * mGraphic.transform.localScale.y+ this.transform.position.y,
            b.min.z * mGraphic.transform.localScale.z+ this.transform.position.z);
        b.max = new Vector3 (b.max.x * mGraphic.transform.localScale.x+this.transform.position.x,
            b.max.y * mGraphic.transform.localScale.y+ this.transform.position.y,
            b.max.z * mGraphic.transform.localScale.z+ this.transform.position.z);
        return b;
    }
}
