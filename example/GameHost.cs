// The host's part: builds the boot scene, runs the frames and takes typed commands in place of the touch screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RalraLia;
using RalraLia.Ads;

/// <summary>
/// Drives the game without a touch screen: Boot builds a scene, Frame and Wait step fixed time
/// slices, and Execute finds a component by name through Find and ActiveObjects, calls it directly,
/// then steps one frame.
/// </summary>
public class GameHost
{
	/// <summary>
	/// One thirtieth of a second per frame, so Wait turns 1 s into 30 frames.
	/// </summary>
	public const float kFrameTime = 1f / 30f;

	/// <summary>
	/// Builds the boot scene, or the profile test scene, on an emptied engine.
	/// </summary>
	public void Boot(bool profileScene = false)
	{
		Host.Reset();
		Host.SetScreen(800, 480);
		// Zeroed so stick input from an earlier boot does not carry into the new scene.
		CnControls.CnInputManager.SetAxis("Horizontal", 0);
		CnControls.CnInputManager.SetAxis("Vertical", 0);

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		Camera cam = camera.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 5;

		GameObject canvas = new GameObject("Canvas");
		RectTransform canvasRect = canvas.AddComponent<RectTransform>();
		// Screen-sized and centred, e.g. 800 by 480 at (400, 240), so the world positions of its
		// RectTransform children read as screen pixels, as ScreenPosition assumes.
		canvasRect.sizeDelta = new Vector2(Screen.width, Screen.height);
		canvas.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);

		if (profileScene)
		{
			TestProfileScene scene = new GameObject("TestProfileScene").AddComponent<TestProfileScene>();
			scene.transform.SetParent(canvas.transform, false);
			scene.mLocalMoney = CreateUI("LocalMoney", canvas.transform).AddComponent<InputField>();
			scene.mCloudMoney = CreateUI("CloudMoney", canvas.transform).AddComponent<InputField>();
			Frame();
			return;
		}

		// The managers' fields are set before their Start, as the scene would hold them.
		canvas.SetActive(false);
		UIManager uiManager = canvas.AddComponent<UIManager>();
		CanvasManager canvasManager = canvas.AddComponent<CanvasManager>();
		canvasManager.mCharacterHPBarGroup = CreateUI("CharacterHPBarGroup", canvas.transform).transform;
		uiManager.mMenuGroup = CreateUI("MenuGroup", canvas.transform).transform;
		uiManager.mPopupGroup = CreateUI("PopupGroup", canvas.transform).transform;
		canvas.SetActive(true);

		GameObject managers = new GameObject("Managers");
		managers.SetActive(false);
		managers.AddComponent<TOSoundManager>().musicSound = Resources.Load<AudioClip>("Sounds/music");
		managers.AddComponent<PaymentManager>();
		managers.AddComponent<AdsManager>();
		managers.SetActive(true);

		new GameObject("GameStart").AddComponent<GameStart>();
		// GameStart's Start queues the main menu state, so frames are stepped here rather than
		// left to the first command.
		Frame();
		Frame();
	}

	/// <summary>
	/// A full-screen UI child; SetParent with false keeps its local size rather than its world
	/// placement.
	/// </summary>
	static GameObject CreateUI(string name, Transform parent)
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		obj.transform.SetParent(parent, false);
		return obj;
	}

	public void Frame()
	{
		Host.Frame(kFrameTime);
	}

	public void Wait(float seconds)
	{
		// Rounded to whole frames: 0.5 s gives 15, 0.01 s gives 0, and a negative time gives none.
		int frames = Mathf.RoundToInt(seconds / kFrameTime);
		for (int i = 0; i < frames; i++)
		{
			Frame();
		}
	}

	/// <summary>
	/// Every active object in hierarchy order, named as the host commands name them.
	/// </summary>
	public List<GameObject> ActiveObjects()
	{
		List<GameObject> result = new List<GameObject>();
		foreach (GameObject root in new List<GameObject>(Host.Roots))
		{
			Collect(root.transform, result);
		}
		return result;
	}

	/// <summary>
	/// Depth first, parent before children; an object inactive in the hierarchy cuts off its whole
	/// subtree.
	/// </summary>
	static void Collect(Transform t, List<GameObject> result)
	{
		if (t == null || !t.gameObject.activeInHierarchy)
		{
			return;
		}
		result.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++)
		{
			Collect(t.GetChild(i), result);
		}
	}

	public static string NameOf(GameObject obj)
	{
		string name = obj.name;
		// A loop, so a clone of a clone matches too: Coin(Clone)(Clone) becomes Coin.
		while (name.EndsWith("(Clone)"))
		{
			name = name.Substring(0, name.Length - "(Clone)".Length);
		}
		return name;
	}

	/// <summary>
	/// NAME or NAME#k among the active objects that carry a T; null when there is none.
	/// </summary>
	public T Find<T>(string name) where T : class
	{
		int index = 1;
		// A '#' at the start does not split, so "#x" stays a plain name; a suffix that is not a
		// number makes int.Parse throw, which Program prints as an error.
		int hash = name.LastIndexOf('#');
		if (hash > 0)
		{
			index = int.Parse(name.Substring(hash + 1));
			name = name.Substring(0, hash);
		}
		foreach (GameObject obj in ActiveObjects())
		{
			T component = obj.GetComponent<T>();
			// The countdown runs only for matches, as && stops earlier: for "OK#2" the first match
			// takes index to 1, the second takes it to 0 and is returned; #0 never matches.
			if (NameOf(obj) == name && component != null && (component as Behaviour == null || (component as Behaviour).enabled) && --index == 0)
			{
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// The screen position of an object: UI objects sit in screen pixels, others go through the camera.
	/// </summary>
	public static Vector2 ScreenPosition(GameObject obj)
	{
		if (obj.transform is RectTransform)
		{
			return obj.transform.position;
		}
		return Camera.main.WorldToScreenPoint(obj.transform.position);
	}

	/// <summary>
	/// The screen in text: texts and input fields, buttons, then the characters.
	/// </summary>
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		List<GameObject> objects = ActiveObjects();
		Dictionary<string, int> buttonCount = new Dictionary<string, int>();
		foreach (GameObject obj in objects)
		{
			Text text = obj.GetComponent<Text>();
			InputField field = obj.GetComponent<InputField>();
			// With both on one object the Text wins; a disabled Text is still printed when an
			// InputField shares its object.
			if ((text != null && text.enabled) || field != null)
			{
				sb.AppendLine(PathOf(obj.transform) + ": " + (text != null ? text.text : field.text));
			}
		}
		foreach (GameObject obj in objects)
		{
			Button button = obj.GetComponent<Button>();
			bool pointer = obj.GetComponent<IPointerDownHandler>() != null;
			if ((button != null && button.enabled) || pointer)
			{
				string name = NameOf(obj);
				int count;
				buttonCount.TryGetValue(name, out count);
				buttonCount[name] = ++count;
				// Counting in hierarchy order prints the second button named X as X#2, the form
				// Find accepts; for a pointer handler the || stops before button, which may be
				// null.
				sb.AppendLine("button " + (count > 1 ? name + "#" + count : name) + (pointer || button.interactable ? "" : " (off)"));
			}
		}
		foreach (GameObject obj in objects)
		{
			if (obj.GetComponent<BaseCharacter>() != null)
			{
				Vector3 p = obj.transform.position;
				// Invariant culture keeps the decimal point a dot whatever the locale.
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00})", NameOf(obj), p.x, p.y));
			}
		}
		return sb.ToString();
	}

	static string PathOf(Transform t)
	{
		string path = NameOf(t.gameObject);
		for (Transform p = t.parent; p != null; p = p.parent)
		{
			path = NameOf(p.gameObject) + "/" + path;
		}
		return path;
	}

	/// <summary>
	/// Runs one typed command and returns what it did.
	/// </summary>
	public string Execute(string line)
	{
		// At most three parts, so in "type Name hello world" the text "hello world" stays one
		// piece.
		string[] parts = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
		{
			return "";
		}
		string arg = parts.Length > 1 ? parts[1] : "";
		switch (parts[0])
		{
			case "show":
				return Show();
			case "wait":
				Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				return "waited " + arg + " s";
			case "axis":
				CnControls.CnInputManager.SetAxis("Horizontal", float.Parse(arg, CultureInfo.InvariantCulture));
				// With only one number given, parts[2] throws and Program reports it.
				CnControls.CnInputManager.SetAxis("Vertical", float.Parse(parts[2], CultureInfo.InvariantCulture));
				return "axis " + arg + " " + parts[2];
			case "click":
				Button button = Find<Button>(arg);
				if (button == null || !button.interactable)
				{
					return "no active button " + arg;
				}
				button.onClick.Invoke();
				Frame();
				return "clicked " + arg;
			case "down":
			case "up":
			case "cancel":
				return Pointer(parts[0], arg);
			case "tap":
				Transform target = Find<Transform>(arg);
				if (target == null)
				{
					return "no active object " + arg;
				}
				Host.Tap(ScreenPosition(target.gameObject));
				Frame();
				return "tapped " + arg;
			case "type":
				InputField field = Find<InputField>(arg);
				if (field == null)
				{
					return "no active input field " + arg;
				}
				field.text = parts.Length > 2 ? parts[2] : "";
				Frame();
				return "typed " + field.text + " into " + arg;
		}
		return "unknown command " + parts[0];
	}

	string Pointer(string kind, string name)
	{
		// Found by the down interface; up and cancel also need IPointerUpHandler, or the cast
		// below throws.
		MonoBehaviour handler = Find<IPointerDownHandler>(name) as MonoBehaviour;
		if (handler == null)
		{
			return "no active pointer handler " + name;
		}
		PointerEventData data = new PointerEventData();
		// Cancel sends an up event at a point far off screen instead of on the object.
		data.position = kind == "cancel" ? new Vector2(-10000, -10000) : ScreenPosition(handler.gameObject);
		if (kind == "down")
		{
			((IPointerDownHandler)handler).OnPointerDown(data);
		}
		else
		{
			((IPointerUpHandler)handler).OnPointerUp(data);
		}
		Frame();
		return kind + " " + name;
	}
}
