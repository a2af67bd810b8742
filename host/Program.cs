// The start: plays the Unity player's part. It loads the first scene, runs the frames and reads one
// command a line from standard input, printing what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Reads commands of the form "verb args" and answers each with an echoed "&gt; line" and, if the
/// command has something to say, its text; the Engine hooks set in Main must be in place before the
/// first LoadScene.
/// </summary>
public static class Program
{
	/// <summary>
	/// Set only through Engine.quitHandler, that is by Application.Quit; it stops both Frames and
	/// the input loop, so frames still queued by a command are dropped.
	/// </summary>
	static bool quit;

	public static int Main(string[] args)
	{
		Debug.verbose = Array.IndexOf(args, "--log") >= 0;
		// Scene and Resources requests are answered from Table; Table.Prefab returns null for a
		// path it does not know.
		Engine.sceneBuilder = name => Builder.Scene(Table.Scene(name));
		Engine.resourceProvider = path => Table.Prefab(path);
		Engine.quitHandler = () => quit = true;
		Engine.LoadScene("Loading");
		// 60 frames is one second, the same 60 steps per second that "wait" uses.
		Frames(60);
		Console.WriteLine(Show());
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and "#" lines are skipped without being echoed, so a script file can
			// carry notes.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			string said = Run(line);
			if (said.Length > 0) Console.WriteLine(said);
		}
		// Saved only when the loop ends normally, on "quit" or at the end of input.
		PlayerPrefs.Save();
		return 0;
	}

	static void Frames(int n) { for (int i = 0; i < n && !quit; i++) Engine.Step(); }

	/// <summary>Carries out one command; returns what it has to say.</summary>
	public static string Run(string line)
	{
		// The line is trimmed and non-empty, so w[0] exists; runs of spaces give no empty words.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "click": return Click(w[1]);
			case "tap": Tap(F(w[1]), F(w[2])); return "";
			case "swipe": Swipe(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Length > 5 ? F(w[5]) : 0.2f); return "";
			// Whatever follows "key", only Escape is pressed.
			case "key": Input.PressKey(KeyCode.Escape); Frames(10); return "";
			case "play": Input.ReleaseButton("Play"); Frames(10); return "";
			case "pause": Engine.ApplicationPause(true); Frames(1); return "";
			case "resume": Engine.ApplicationPause(false); Frames(1); return "";
			// Seconds become frames at 60 per second: "wait 0.5" steps 30 frames, rounded to the
			// nearest frame.
			case "wait": Frames((int)Math.Round(F(w[1]) * 60)); return "";
			case "show": return Show();
			case "quit": Application.Quit(); return "";
		}
		return "unknown command: " + w[0];
	}

	/// <summary>
	/// The invariant culture keeps "0.5" meaning one half whatever the machine's locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Touch(float x, float y, float dx, float dy, TouchPhase phase)
	{
		// Each call sets one touch and steps one frame, so each phase is seen by exactly one
		// frame.
		UnityEngine.Touch t = new UnityEngine.Touch();
		t.position = new Vector2(x, y); t.deltaPosition = new Vector2(dx, dy); t.phase = phase;
		Input.SetTouch(t);
		Frames(1);
	}

	static void Tap(float x, float y)
	{
		Touch(x, y, 0, 0, TouchPhase.Began);
		Touch(x, y, 0, 0, TouchPhase.Ended);
		Frames(10);
	}

	static void Swipe(float x1, float y1, float x2, float y2, float seconds)
	{
		// At least two steps. The default 0.2 s gives n = 12: Began at the start, 11 Moved touches
		// at i/12 of the way, then Ended at the end point, each with a delta of one twelfth of the
		// whole move.
		int n = Math.Max(2, (int)(seconds * 60));
		Touch(x1, y1, 0, 0, TouchPhase.Began);
		for (int i = 1; i < n; i++)
			Touch(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n, (x2 - x1) / n, (y2 - y1) / n, TouchPhase.Moved);
		Touch(x2, y2, (x2 - x1) / n, (y2 - y1) / n, TouchPhase.Ended);
		Frames(10);
	}

	// "Script.field" or "Script[i].field": the button (or touch area) held in that field of the
	// (i-th) active script.
	static string Click(string target)
	{
		// "UI_Store[1].btBuy" gives script "UI_Store", index 1, field "btBuy"; without brackets
		// the index is 0.
		int dot = target.IndexOf('.'), index = 0;
		string script = target.Substring(0, dot), field = target.Substring(dot + 1);
		int br = script.IndexOf('[');
		if (br > 0) { index = int.Parse(script.Substring(br + 1, script.Length - br - 2)); script = script.Substring(0, br); }
		List<Component> found = new List<Component>();
		// Only active objects count, in Engine.Objects order, so an index means the i-th active
		// instance.
		foreach (GameObject g in Engine.Objects)
			if (g.activeInHierarchy && g.GetComponent(script) != null) found.Add(g.GetComponent(script));
		if (index >= found.Count) return "refused: no active " + script + (index > 0 ? "[" + index + "]" : "");
		// An array field takes its element's index: btBuys[2].
		int element = -1, fb = field.IndexOf('[');
		if (fb > 0) { element = int.Parse(field.Substring(fb + 1, field.Length - fb - 2)); field = field.Substring(0, fb); }
		FieldInfo f = found[index].GetType().GetField(field);
		object held = f == null ? null : f.GetValue(found[index]);
		// An out-of-range element, or a field that is not an array, leaves nothing held and is
		// refused as "no button".
		if (element >= 0) held = held is Array && element < ((Array)held).Length ? ((Array)held).GetValue(element) : null;
		MyButton bt = held as MyButton;
		// A field may hold a MyButton, whose own GUITexture is tapped, or a bare GUITexture used
		// as a touch area.
		GUITexture area = bt != null ? bt.guiTexture : held as GUITexture;
		if (area == null) return "refused: " + script + " has no button " + field;
		if (!area.gameObject.activeInHierarchy || !area.enabled) return "refused: " + target + " is hidden";
		if (bt != null && bt.button_state == MyButton.ButtonState.DISABLE) return "refused: " + target + " is disabled";
		// The tap goes to the centre of the area's screen rectangle, as seen from the button's
		// render camera.
		Rect r = area.GetScreenRect(bt != null ? bt.renderCamera : null);
		Tap(r.x + r.width / 2, r.y + r.height / 2);
		return "";
	}

	/// <summary>The scene, the active screens and the text of each active GUIText.</summary>
	public static string Show()
	{
		// Each script type on an active object is listed once, in order of first appearance;
		// engine components and MyButton are left out.
		List<string> screens = new List<string>();
		foreach (GameObject g in Engine.Objects)
		{
			if (!g.activeInHierarchy) continue;
			foreach (Component c in Engine.Components(g))
				if (c is MonoBehaviour && !(c is MyButton) && c.GetType().Assembly != typeof(Object).Assembly && !screens.Contains(c.GetType().Name))
					screens.Add(c.GetType().Name);
		}
		StringBuilder s = new StringBuilder("scene: " + Engine.loadedLevelName + "\nscreens: " + string.Join(" ", screens));
		foreach (GameObject g in Engine.Objects)
		{
			GUIText t = g.GetComponent<GUIText>();
			// Only enabled, non-empty texts on active objects are printed, with line breaks shown
			// as " / ".
			if (t != null && g.activeInHierarchy && t.enabled && t.text.Length > 0) s.Append("\n" + Path(g.transform) + ": " + t.text.Replace("\n", " / "));
		}
		return s.ToString();
	}

	/// <summary>
	/// Builds the full path from the root, e.g. "Parent/Child".
	/// </summary>
	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
