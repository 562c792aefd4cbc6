using UnityEngine;

/// <summary>
/// The host's part: builds in code the objects that each level would hold (only those that the
/// scripts look up by name or are handed in public fields, with blank placeholder art) and feeds
/// touches through the screen positions of what is to be touched.
/// </summary>
public static partial class Levels
{
	/// <summary>
	/// Build order: main_menu, then the stages in order.
	/// </summary>
	public static string[] Order()
	{
		string[] order = new string[49];
		order[0] = "main_menu";
		for (int i = 1; i <= 48; i++) order[i] = "fase_" + i;
		return order;
	}

	/// <summary>
	/// Resets the engine, joins the builders to it and keeps one GameCore across loads.
	/// </summary>
	public static GameCore Start()
	{
		Engine.Reset();
		Engine.levels = Order();
		Engine.levelBuilder = Build;
		GameCore core = Core();
		Engine.RunFrame();
		return core;
	}

	public static void Build(string level)
	{
		if (level == "main_menu") MainMenu();
		else if (level.StartsWith("fase_")) Stage();
		else if (level == "help_new" || level.StartsWith("quadrinhos") || level.StartsWith("comics_")) Slides(level);
	}

	/// <summary>
	/// The GameCore, made once: its music and click, and the loading image.
	/// </summary>
	public static GameCore Core()
	{
		GameObject go = GameObject.Find("GameCore");
		if (go != null) return go.GetComponent<GameCore>();
		go = new GameObject("GameCore");
		go.AddComponent<AudioSource>();
		GameCore core = go.AddComponent<GameCore>();
		core.click = Clip("click");
		core.loadImage = Gui("LoadImage", go.transform, 0.5f, 0.5f, 1, 1);
		core.loadImage.enabled = false;
		return core;
	}

	// ---- pieces ----

	public static GameObject Obj(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A mesh that a ray can hit: a plane facing the camera, sized 2 by 2 before its scale.
	/// </summary>
	public static GameObject Button(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.transform.localEulerAngles = new Vector3(270, 0, 0);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(2, 0.1f, 2);
		return go;
	}

	/// <summary>
	/// A box in the level; solid unless trigger.
	/// </summary>
	public static GameObject Box(string name, string tag, float x, float y, float w, float h, bool trigger)
	{
		GameObject go = Obj(name, null, x, y, -3);
		go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 2);
		box.isTrigger = trigger;
		return go;
	}

	public static GUITexture Gui(string name, Transform parent, float x, float y, float w, float h)
	{
		GameObject go = Obj(name, parent, x, y, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		GUITexture gui = go.AddComponent<GUITexture>();
		gui.texture = Art();
		return gui;
	}

	public static TextMesh Text(string name, Transform parent, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y, 2);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TextMesh>();
	}

	public static GUIText Label(string name, Transform parent, float x, float y)
	{
		return Obj(name, parent, x, y, 0).AddComponent<GUIText>();
	}

	/// <summary>
	/// Blank placeholder art.
	/// </summary>
	public static Texture2D Art() { return new Texture2D(1, 1); }

	public static Texture2D[] Arts(int count)
	{
		Texture2D[] arts = new Texture2D[count];
		for (int i = 0; i < count; i++) arts[i] = Art();
		return arts;
	}

	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// Half the HUD camera's height, in units: the game's button layouts lie on a 4:3 to 16:9
	/// screen, and a plane scaled by the screen ratio times 2 (the unlock offer's) fills it.
	/// </summary>
	public const float HudSize = 10;

	public static Camera HudCamera(Transform parent)
	{
		Camera cam = Obj("CameraHUD", parent, 0, 0, 0).AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = HudSize;
		return cam;
	}

	// ---- touches ----

	/// <summary>
	/// Where an object under the HUD camera (at the origin, facing z) shows on the screen.
	/// </summary>
	public static Vector2 ScreenOf(GameObject hud)
	{
		Vector3 p = hud.transform.position;
		float aspect = (float)Screen.width / Screen.height;
		return new Vector2((p.x / (HudSize * aspect) + 1) / 2 * Screen.width, (p.y / HudSize + 1) / 2 * Screen.height);
	}

	public static Vector2 ScreenOf(GUITexture gui)
	{
		return new Vector2(gui.transform.position.x * Screen.width, gui.transform.position.y * Screen.height);
	}

	/// <summary>
	/// A finger lands and lifts in the next frame.
	/// </summary>
	public static void Tap(Vector2 point)
	{
		int finger = Input.AddTouch(point);
		Engine.RunFrame();
		Input.EndTouch(finger);
		Engine.RunFrame();
	}

	public static void Tap(GameObject hud) { Tap(ScreenOf(hud)); }
	public static void Tap(GUITexture gui) { Tap(ScreenOf(gui)); }

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
