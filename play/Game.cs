/*
 * Runs the game as a console program. Main reads --prefs, --seed and --screen. The constructor
 * resets the engine, points it at Scenes.names and Scenes.Build and loads scene 0, after which
 * each line of standard input goes to Do. Do turns commands into Input fields and Application
 * settings, runs frames through Run and clears what it set afterwards, so a key, touch or click
 * lasts exactly the frames asked for. show and set read and write public fields by reflection, and
 * Find picks the object that show, set and send address.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's start. Unity can't be had here, so this does the engine's part: it loads scene 0,
/// runs frames at 30 a second of game time and delivers the commands typed on standard input.
/// </summary>
public class Game
{
	/// <summary>
	/// Floats parse and print with a dot whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	public static void Main(string[] args)
	{
		string prefs = "playerprefs.txt";
		int seed = 1, width = 854, height = 480;
		// The i + 1 bound ignores a flag with no value after it; "--screen 1280x720" gives width
		// 1280 and height 720.
		for (int i = 0; i + 1 < args.Length; i++) {
			switch (args[i]) {
			case "--prefs": prefs = args[++i]; break;
			case "--seed": seed = int.Parse(args[++i]); break;
			case "--screen":
				string[] size = args[++i].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
				break;
			}
		}
		var game = new Game(prefs, seed, width, height);
		string line;
		// The loop stops at quit or at the end of input.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			game.Do(line);
		}
	}

	public Game(string prefs, int seed = 1, int width = 854, int height = 480)
	{
		// Reset clears time, input and platform so that a new Game in the same process starts
		// afresh; Load below then replaces the objects.
		Engine.Reset();
		PlayerPrefs.path = prefs;
		UnityEngine.Random.seed = seed;
		Screen.width = width;
		Screen.height = height;
		Engine.scenes = Scenes.names;
		Engine.build = Scenes.Build;
		Engine.Load(0);
	}

	/// <summary>Runs commands, one a line; '#' starts a comment.</summary>
	public void Do(string commands)
	{
		foreach (string line in commands.Split('\n')) {
			// Text after '#' is dropped and runs of spaces collapse, so "key w 0.5 # forward"
			// becomes key, w, 0.5.
			string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || Engine.quit) continue;
			switch (w[0]) {
			// Seconds become frames: "wait 1" runs 30 of them.
			case "wait": Run(Frames(w[1])); break;
			case "click": Click(string.Join(" ", w.Skip(1))); break;
			// The key stays held for the given seconds, or for one frame. It counts as pressed
			// only in the first frame, because Run clears pressed after each frame.
			case "key":
				Input.held.Add(w[1]);
				Input.pressed.Add(w[1]);
				Run(w.Length > 2 ? Frames(w[2]) : 1);
				Input.held.Remove(w[1]);
				break;
			case "android": Application.platform = RuntimePlatform.Android; break;
			case "touch":
				// The touch begins in the first frame, and Run makes it Stationary for the rest.
				Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(F(w[1]), F(w[2])) } };
				Run(Frames(w[3]));
				Input.touches = new Touch[0];
				break;
			case "tilt": Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3])); break;
			case "away":
			// away sends OnApplicationPause(true) to every script; back sends false.
			case "back": Engine.Broadcast("OnApplicationPause", w[0] == "away"); break;
			case "send":
				GameObject target = Find(w[1]);
				if (target == null) Console.Error.WriteLine("no object " + w[1]);
				else target.SendMessage(w[2], w.Length > 3 ? int.Parse(w[3]) : null);
				break;
			case "show":
				if (w.Length > 1) Show(string.Join(" ", w.Skip(1))); else Show();
				break;
			// The last two words are field and value, and everything between is the object's name,
			// so "set 敌方坦克 int_HP 10" sets the first enemy tank's HP.
			case "set": Set(string.Join(" ", w.Skip(1).SkipLast(2)), w[w.Length - 2], w[w.Length - 1]); break;
			case "quit": Engine.quit = true; break;
			default: Console.Error.WriteLine("unknown command " + w[0]); break;
			}
		}
	}

	/// <summary>The scene's object of that name, an active one first; a path parent/child where names repeat.</summary>
	public static GameObject Find(string path) =>
		Engine.objects.Where(g => !g.prefab && Under(g.transform, path.Split('/'))).OrderBy(g => !g.active).FirstOrDefault();

	// The last name is t's, and each name before it its parent's.
	static bool Under(Transform t, string[] names) =>
		t.name == names[^1] && (names.Length == 1 || t.parent != null && Under(t.parent, names[..^1]));

	static float F(string s) => float.Parse(s, inv);
	/// <summary>
	/// "wait 0.5" gives 0.5 / (1/30) = 15 frames, rounded to the nearest whole frame.
	/// </summary>
	static int Frames(string seconds) => (int)Math.Round(F(seconds) / Engine.step);

	static void Run(int frames)
	{
		// Clearing after every frame leaves pressed, fire1 and a Began touch visible to the
		// scripts for one frame only.
		for (int i = 0; i < frames && !Engine.quit; i++) {
			Engine.Frame();
			Input.pressed.Clear();
			Input.fire1 = false;
			for (int t = 0; t < Input.touches.Length; t++) Input.touches[t].phase = TouchPhase.Stationary;
		}
	}

	// A left click, or a tap on Android, where the main camera sees the button's collider.
	static void Click(string name)
	{
		// Takes the first active object of that name that is not a template and has a BoxCollider.
		GameObject button = Engine.objects.FirstOrDefault(g => !g.prefab && g.active && g.name == name && g.GetComponent<BoxCollider>() != null);
		if (button == null) {
			Console.Error.WriteLine("no active button " + name);
			return;
		}
		var box = button.GetComponent<BoxCollider>();
		// The camera is taken from the menu's or the battle's screen script, whichever comes first
		// among live components.
		Camera camera = Engine.objects.Where(g => !g.prefab).SelectMany(g => g.components).First(c => c is ZJM_She_Xian_Ji || c is She_Xian_Ji).camera;
		Vector3 v = camera.WorldToViewportPoint(box.transform.TransformPoint(box.center));
		// Viewport coordinates run from 0 to 1, so a box centred at (0.5, 0.5) on an 854 by 480
		// screen is clicked at (427, 240).
		var point = new Vector2(v.x * Screen.width, v.y * Screen.height);
		if (Application.platform == RuntimePlatform.Android) {
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = point } };
		} else {
			Input.mousePosition = new Vector3(point.x, point.y);
			Input.fire1 = true;
		}
		// One frame of input; Run clears fire1, and the touch is cleared on the next line.
		Run(1);
		Input.touches = new Touch[0];
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevel + " " + Scenes.names[Application.loadedLevel]);
		// Starts from the root objects, taking a copy of the list first.
		foreach (GameObject g in Engine.objects.Where(g => !g.prefab && g.transform.parent == null).ToList()) Show(g.transform, "");
	}

	static void Show(Transform t, string indent)
	{
		// An inactive object's line is skipped, but its children are still walked and printed if
		// they are active themselves.
		if (t.gameObject.active) {
			var text = t.GetComponent<TextMesh>();
			Console.WriteLine(indent + t.name + (text != null ? " \"" + text.text + "\"" : ""));
		}
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
	}

	static void Show(string name)
	{
		GameObject g = Find(name);
		// A name that matches no object is looked up as a script type in the game's assembly,
		// whose public static fields are then printed.
		Type script = typeof(Quan_Ju).Assembly.GetType(name);
		if (g != null) {
			Transform t = g.transform;
			Console.WriteLine(name + " active=" + g.active + " position=" + t.position + " euler=" + t.eulerAngles + " scale=" + t.localScale);
			foreach (Component c in g.components.Where(c => !(c is Transform))) {
				// Only public fields of plain types are shown; a Renderer adds its texture name
				// and offset.
				Console.WriteLine("  " + c.GetType().Name + Values(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance), c)
					+ (c is Renderer r ? " texture=" + r.material.mainTexture?.name + " offset=" + r.material.mainTextureOffset : ""));
			}
		} else if (script != null) {
			Console.WriteLine(name + Values(script.GetFields(BindingFlags.Public | BindingFlags.Static), null));
		} else {
			Console.Error.WriteLine("no object or script " + name);
		}
	}

	// Numbers, text, bools, enums, vectors and arrays of these.
	static string Values(FieldInfo[] fields, object owner) => string.Concat(fields
		.Where(f => Plain(f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType))
		.Select(f => " " + f.Name + "=" + Text(f.GetValue(owner))));

	static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector3) || t == typeof(Vector2);

	/// <summary>
	/// Floats keep up to three decimals, so 1f/3 prints 0.333 and 0.5f prints 0.5; arrays print as
	/// [a, b].
	/// </summary>
	static string Text(object v) => v is float f ? f.ToString("0.###", inv)
		: v is Array a ? "[" + string.Join(", ", a.Cast<object>().Select(Text)) + "]"
		: Convert.ToString(v, inv);

	// As the inspector would: int, float, bool, enum, or a comma list for an array.
	static void Set(string name, string field, string value)
	{
		// The first script on the object that declares a public field of that name takes the
		// value.
		var script = Find(name)?.components.OfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetField(field) != null);
		if (script == null) {
			Console.Error.WriteLine("no field " + field + " on " + name);
			return;
		}
		FieldInfo f = script.GetType().GetField(field);
		f.SetValue(script, Parse(f.FieldType, value));
	}

	static object Parse(Type type, string value)
	{
		// Enums parse by member name and other types through Convert. Arrays take a comma list, so
		// "2,2" for a float[] gives [2, 2].
		if (!type.IsArray) return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, inv);
		string[] parts = value.Split(',');
		Array a = Array.CreateInstance(type.GetElementType(), parts.Length);
		for (int i = 0; i < parts.Length; i++) a.SetValue(Parse(type.GetElementType(), parts[i]), i);
		return a;
	}
}
