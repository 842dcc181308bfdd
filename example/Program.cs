/*
 * Sets up a game scene and then plays it one 1/60 s frame at a time, driven by text commands read
 * from standard input. Main reads the optional --prefs and --seed pairs and calls Start, which
 * configures Host, builds the scene through SceneBuilder.Build and loads it. Each input line then
 * goes through Command, which echoes it, splits it into words and dispatches it in Run. Input
 * commands set touch or key state on Host and advance frames through Frames, which clears input
 * after every step. Any exception is printed as an "error:" line, and reading continues until
 * input ends or Host reports a quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;

// The engine's part, as on a phone: builds the game's scene, loads it, and plays it frame by frame
// (1/60 s) from commands read on standard input, one a line.
public static class Program
{
	/// <summary>
	/// Every number parse and format goes through the invariant culture, so "0.5" and "1,2,3,4"
	/// mean the same on any machine locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static int Main(string[] args)
	{
		string prefs = null;
		int seed = 1;
		// Arguments are read in flag/value pairs, and i + 1 < args.Length drops a trailing flag
		// that has no value: "--seed 7 --prefs" gives seed 7 and leaves prefs null. Unknown flags
		// are skipped together with the word after them.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1], Inv);
		}
		Start(prefs, seed);

		// The loop ends at end of input or once a command has made Host.QuitRequested true, and
		// Frames also stops early on a quit.
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) Command(line);
		return 0;
	}

	// beforeLoad: a test's own change to the built scene, as another scene file would set it.
	public static void Start(string prefs, int seed, Action beforeLoad = null)
	{
		Host.PrefsFile = prefs;
		// The seed is set before the scene is built and loaded, so two runs with the same seed and
		// commands draw the same random numbers.
		UnityEngine.Random.InitState(seed);
		// A portrait 720 by 1280 screen puts the centre x used by tap, swipe and drag at 360.
		Host.SetScreen(720, 1280);
		Host.FrameTime = 1f / 60f;
		SceneBuilder.Build();
		// The hook runs after the objects exist but before LoadScene, so whatever it changes is
		// already in place when the scene loads.
		if (beforeLoad != null) beforeLoad();
		Host.LoadScene();
	}

	public static void Command(string line)
	{
		line = line.Trim();
		// Blank lines and lines starting with # are skipped without being echoed.
		if (line.Length == 0 || line.StartsWith("#")) return;
		Console.WriteLine("> " + line);
		try
		{
			// At most four words are produced, and the fourth keeps the rest of the line unsplit;
			// repeated spaces collapse because empty entries are removed. For example, "send
			// GameplayCamera ChangeCameraRect 0,0.1,1,0.9" gives exactly four words.
			Run(line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries), line);
		}
		catch (Exception e)
		{
			// A missing word (IndexOutOfRange), a bad number or a failure inside game code all end
			// up here, so one bad line never stops the run.
			Console.WriteLine("error: " + e.Message);
		}
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Host.QuitRequested; i++)
		{
			Host.Step();
			// Input is cleared after each step, so any touch or key set before a frame lasts for
			// that single frame only.
			Host.ClearInput();
		}
	}

	static void Touch(TouchPhase phase, float x)
	{
		// Only x varies; y is always the vertical middle of the screen.
		Host.SetTouch(phase, new Vector2(x, Screen.height / 2f));
		Frames(1);
	}

	static void Run(string[] words, string line)
	{
		// A name may hold spaces ("Character 3"): show and click take the rest of the line.
		string rest = line.Substring(words[0].Length).Trim();
		float centre = Screen.width / 2f;
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames at 60 per second, rounded: "wait 0.5" runs 30 frames
				// and "wait 0.01" runs 1. A negative value runs none.
				Frames((int)Math.Round(float.Parse(words[1], Inv) * 60));
				break;
			case "tap":
				Touch(TouchPhase.Began, centre);
				// A tap lasts five frames at the centre: Began, three Stationary frames, then
				// Ended.
				for (int i = 0; i < 3; i++) Touch(TouchPhase.Stationary, centre);
				Touch(TouchPhase.Ended, centre);
				break;
			case "swipe":
				// A missing or unknown direction throws, and Command reports it as an error line.
				float direction = words[1] == "left" ? -1 : words[1] == "right" ? 1 : throw new ArgumentException("swipe left|right");
				Touch(TouchPhase.Began, centre);
				// A right swipe from x 360 moves to 400, 440 and 480 (40 px per frame), holds at
				// 480 for three frames and ends there, eight frames in all.
				for (int i = 1; i <= 3; i++) Touch(TouchPhase.Moved, centre + direction * 40 * i);
				for (int i = 0; i < 3; i++) Touch(TouchPhase.Stationary, centre + direction * 120);
				Touch(TouchPhase.Ended, centre + direction * 120);
				break;
			case "key":
				KeyCode key = words[1] == "escape" ? KeyCode.Escape : words[1] == "space" ? KeyCode.Space : throw new ArgumentException("key escape|space");
				// The key is held down for one frame and released on the next, so the command
				// takes two frames.
				Host.KeyDown(key);
				Frames(1);
				Host.KeyUp(key);
				Frames(1);
				break;
			case "click":
				// Only an active object can be clicked. It receives OnClick directly through
				// SendMessage, not through a touch.
				GameObject button = Find(rest, true);
				if (button == null) throw new ArgumentException(rest + " is not shown");
				button.SendMessage("OnClick");
				Frames(1);
				break;
			case "drag":
				UIScrollView scroll = null;
				foreach (GameObject go in Host.SceneObjects)
				{
					// The scan does not stop at the first match, so when several active carousels
					// exist, the last one in scene order is the one dragged.
					if (go.activeInHierarchy && go.GetComponent<UIScrollView>() != null) scroll = go.GetComponent<UIScrollView>();
				}
				if (scroll == null) throw new ArgumentException("no carousel is shown");
				// Screen pixels to world units of the UI camera.
				Camera ui = Camera.main;
				// The main camera is the UI camera (SceneBuilder tags it MainCamera) with
				// orthographic size 8, so its view is 16 units tall. With an aspect of 0.5625
				// (720/1280), it is 9 units wide: 0.0125 units per pixel, so "drag 80" moves the
				// carousel 1 unit.
				float unitsPerPixel = 2 * ui.orthographicSize * ui.aspect / Screen.width;
				scroll.MoveRelative(new Vector3(float.Parse(words[1], Inv) * unitsPerPixel, 0, 0));
				Frames(1);
				break;
			case "send":
				Send(words);
				break;
			case "dialog":
				// Any word other than "yes" answers no.
				if (!AlleTro.Dialog.AnswerOpen(words[1] == "yes")) Console.WriteLine("dialog: none is open");
				break;
			case "show":
				// With a name, the whole rest of the line is used, so "show Character 3" looks up
				// "Character 3"; without a name, the current views and labels are listed.
				if (words.Length > 1) ShowObject(rest);
				else Show();
				break;
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
	}

	// A shown object of that name first; with shownOnly false, any scene object of that name.
	public static GameObject Find(string name, bool shownOnly)
	{
		// On duplicate names, the first active object in scene order is returned; otherwise the
		// first inactive one is remembered as a fallback.
		GameObject any = null;
		foreach (GameObject go in Host.SceneObjects)
		{
			if (go.name != name) continue;
			if (go.activeInHierarchy) return go;
			if (any == null) any = go;
		}
		return shownOnly ? null : any;
	}

	// A message from the phone's side, as Unity's native messages, to a shown object: the phone's
	// answers to AppEventHandler (never a store payment: the store pays nothing here) and a banner
	// ad's ChangeCameraRect to GameplayCamera. The argument is read as what the method takes.
	static void Send(string[] words)
	{
		string method = words.Length > 2 ? words[2] : "";
		// Only messages on this list pass: AppEventHandler takes any method except
		// OnPurchaseCompleted, and GameplayCamera takes only ChangeCameraRect. Every other target
		// or method throws.
		bool phone = words[1] == "AppEventHandler" ? method != "OnPurchaseCompleted" : words[1] == "GameplayCamera" && method == "ChangeCameraRect";
		if (!phone) throw new ArgumentException("the phone sends no " + method + " to " + words[1]);
		GameObject target = Find(words[1], true);
		if (target == null) throw new ArgumentException(words[1] + " is not shown");
		object value = null;
		if (words.Length > 3)
		{
			// The argument type comes from a one-parameter method of that name, public or not, on
			// any component of the target. If several match, the last one found decides.
			Type type = null;
			foreach (Component c in target.GetComponents<Component>())
			{
				foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name == method && m.GetParameters().Length == 1) type = m.GetParameters()[0].ParameterType;
				}
			}
			if (type == null) throw new ArgumentException(words[1] + " has no " + method + " that takes an argument");
			value = Parse(words[3], type);
		}
		// Without a fourth word, the method is sent a null argument.
		target.SendMessage(method, value);
	}

	static object Parse(string text, Type type)
	{
		// Supported types are int, float, bool, string, enums (by name or number) and Rect.
		// Anything else throws with the type's name.
		if (type == typeof(int)) return int.Parse(text, Inv);
		if (type == typeof(float)) return float.Parse(text, Inv);
		if (type == typeof(bool)) return bool.Parse(text);
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(Rect))
		{
			// A Rect is written as x,y,width,height, for example "0,0.1,1,0.9". Fewer than four
			// parts throws, and Command reports it.
			string[] n = text.Split(',');
			return new Rect(float.Parse(n[0], Inv), float.Parse(n[1], Inv), float.Parse(n[2], Inv), float.Parse(n[3], Inv));
		}
		throw new ArgumentException("cannot read " + text + " as " + type.Name);
	}

	static void Show()
	{
		List<string> views = new List<string>();
		List<string> labels = new List<string>();
		foreach (GameObject go in Host.SceneObjects)
		{
			// Only active objects count. Views are listed on one line in scene order, and a label
			// is printed only when it is enabled.
			if (!go.activeInHierarchy) continue;
			View view = go.GetComponent<View>();
			if (view != null) views.Add(view.viewName.ToString());
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled) labels.Add("label " + go.name + ": " + label.text);
		}
		Console.WriteLine("views: " + string.Join(" ", views));
		foreach (string label in labels) Console.WriteLine(label);
	}

	static string Vec(Vector3 v)
	{
		// Up to two decimals are shown, with trailing zeros dropped: 1.5 prints as 1.5 and 2.0 as
		// 2.
		return string.Format(Inv, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
	}

	static string Col(Color c)
	{
		return string.Format(Inv, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a);
	}

	static void ShowObject(string name)
	{
		// Hidden objects are found too, so the output shows whether the object is shown or hidden
		// along with its state.
		GameObject go = Find(name, false);
		if (go == null) throw new ArgumentException("no object " + name);
		Transform t = go.transform;
		StringBuilder s = new StringBuilder();
		s.Append(name).Append(": ").Append(go.activeInHierarchy ? "shown" : "hidden");
		s.Append(" position ").Append(Vec(t.position)).Append(" scale ").Append(Vec(t.localScale)).Append(" rotation ").Append(Vec(t.eulerAngles));
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) s.Append(" label \"").Append(label.text).Append("\" ").Append(label.enabled ? "enabled" : "disabled");
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
		if (renderer != null) s.Append(" renderer ").Append(renderer.enabled ? "enabled" : "disabled").Append(" sprite ").Append(renderer.sprite != null ? renderer.sprite.name : "none").Append(" colour ").Append(Col(renderer.color)).Append(" order ").Append(renderer.sortingOrder);
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null) s.Append(" sprite ").Append(sprite.enabled ? "enabled" : "disabled").Append(" colour ").Append(Col(sprite.color));
		UIButton button = go.GetComponent<UIButton>();
		if (button != null) s.Append(" button ").Append(button.enabled ? "enabled" : "disabled").Append(" colour ").Append(Col(button.defaultColor));
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null) s.Append(" alpha ").Append(panel.alpha.ToString("0.##", Inv));
		AudioSource source = go.GetComponent<AudioSource>();
		// The listener figure is the global AudioListener volume, the same for every audio source.
		if (source != null) s.Append(" audio ").Append(source.clip != null ? source.clip.name : "none").Append(source.isPlaying ? " playing" : " stopped").Append(" volume ").Append(source.volume.ToString("0.##", Inv)).Append(" listener ").Append(AudioListener.volume.ToString("0.##", Inv));
		Camera camera = go.GetComponent<Camera>();
		// The camera's viewport rect is printed with three decimals, since banner offsets such as
		// 0.075 need more precision than positions do.
		if (camera != null) s.Append(" rect ").Append(string.Format(Inv, "({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height));
		Console.WriteLine(s.ToString());
	}
}
