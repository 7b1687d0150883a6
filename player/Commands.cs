// The start's typed commands: each runs frames of the engine stand-in or reads the scene, and
// returns what it prints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Commands
{
	/// <summary>
	/// Returned for every unknown command and for any argument a case rejects, so it should list
	/// the same words the switch below accepts.
	/// </summary>
	public const string Help = "commands: wait SECONDS | click NAME | key KEYCODE (Escape = back) | swipe left|right | pause | resume | push TEXT | show | quit";
	/// <summary>
	/// Set only by the quit command and never cleared in this class.
	/// </summary>
	public static bool quit;

	/// <summary>
	/// Size of the text picture Field draws: each column covers 1/36 of the camera's width and each
	/// row 1/28 of its height.
	/// </summary>
	const int Cols = 36, Rows = 28;

	/// <summary>
	/// Returns "" when there is nothing to print, Help for a blank-free unknown word, or a short
	/// report of what was done; the frames each command runs happen before it returns.
	/// </summary>
	public static string Run(string line)
	{
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps,
		// so "click   btnStart" gives exactly two parts.
		string[] parts = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return "";
		// The rest of the words are joined again with single spaces: "click btn  Menu" looks for
		// "btn Menu".
		string arg = parts.Length > 1 ? string.Join(" ", parts, 1, parts.Length - 1) : "";
		switch (parts[0].ToLowerInvariant())
		{
			case "wait":
				float seconds;
				// Invariant culture, so "0.5" parses the same under every locale; text that is not
				// a number, or a negative number, prints Help and runs no frames.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0) return Help;
				EngineLoop.Run(seconds);
				return "";
			case "click":
				// When NativeDialog.Answer accepts the name, the click stops there and no scene
				// object is searched.
				if (NativeDialog.Answer(arg)) { EngineLoop.Step(); return "answered " + arg; }
				// GameObject.Find sees only active objects, so a button on a hidden screen reports
				// as missing.
				GameObject go = GameObject.Find(arg);
				if (go == null) return "no active object named '" + arg + "'";
				// OnClick goes to every component on the object, then one frame runs so its
				// effects show in the next show.
				go.SendMessage("OnClick");
				EngineLoop.Step();
				return "clicked " + arg;
			case "key":
				KeyCode key;
				// ignoreCase lets "escape" or "uparrow" match their KeyCode names.
				if (!Enum.TryParse(arg, true, out key)) return "unknown key '" + arg + "' (a KeyCode name, e.g. Escape, Space, UpArrow)";
				Input.PressKey(key);
				EngineLoop.Step();
				return "pressed " + key;
			case "swipe":
				// Only the command word is lowercased, so "swipe Left" is rejected here.
				if (arg != "left" && arg != "right") return Help;
				Swipe(arg == "left" ? -1 : 1);
				return "swiped " + arg;
			case "pause":
				EngineLoop.SetPaused(true);
				return "paused";
			case "resume":
				EngineLoop.SetPaused(false);
				return "resumed";
			case "push":
				// Stands in for the push service, which delivers a message to this object by its name.
				string text = line.Trim().Substring(parts[0].Length).Trim();
				if (text.Length == 0) return Help;
				GameObject receiver = GameObject.Find("App42PushLogic");
				// The receiver must be active, since GameObject.Find skips inactive objects.
				if (receiver == null) return "no active object named 'App42PushLogic'";
				receiver.SendMessage("OnGCMLastMessageSuccess", text);
				return "";
			case "show":
				return Show();
			case "quit":
				EngineLoop.Quit();
				quit = true;
				return "bye";
		}
		return Help;
	}

	// One finger across the screen's middle: down, three moves, up; 480 pixels in five frames.
	static void Swipe(int direction)
	{
		// Starts 240 pixels from the centre on the side opposite the direction: for left (-1), x
		// runs from centre+240 down to centre-240.
		var start = new Vector2(Screen.width / 2f - direction * 240, Screen.height / 2f);
		// Five touches, i = 0..4, one frame each, so the game sees each phase in its own Update.
		for (int i = 0; i <= 4; i++)
		{
			var touch = new Touch();
			touch.fingerId = 0;
			// i = 0 is Began, i = 4 is Ended, and 1 to 3 are Moved.
			touch.phase = i == 0 ? TouchPhase.Began : i == 4 ? TouchPhase.Ended : TouchPhase.Moved;
			touch.position = start + new Vector2(direction * 120 * i, 0);
			// The first touch has no movement; every later one moved 120 pixels, matching the
			// position step above.
			touch.deltaPosition = i == 0 ? Vector2.zero : new Vector2(direction * 120, 0);
			Input.AddTouch(touch);
			EngineLoop.Step();
		}
	}

	// ---------------------------------------------------------------- show
	static string Show()
	{
		var sb = new StringBuilder();
		var logic = Object.FindObjectOfType<GameLogic>();
		// With no active GameLogic, only "no game" is printed and every game line below is
		// skipped.
		sb.Append("state: ").Append(logic != null ? logic.state : "no game");
		// currentLevel counts from zero and is printed from one.
		if (logic != null) sb.Append("   level: ").Append(logic.currentLevel + 1).Append("   hits: ").Append(logic.rocketHits);
		sb.AppendLine();

		// Visible labels, grouped by the screen (or other object) they belong to.
		var groups = new List<string>();
		// groups keeps owners in first-seen order, and texts holds each owner's entries.
		var texts = new Dictionary<string, List<string>>();
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
		{
			// Letters inside a Cluster are skipped because Field draws them. Labels that are
			// empty, faded below 2% after their parents' fades, or off-camera are skipped too.
			if (label.GetComponentInParent<Cluster>() != null || string.IsNullOrEmpty(label.text) || Alpha(label) < 0.02f || !InView(label.transform)) continue;
			string owner = Owner(label.transform);
			if (!texts.ContainsKey(owner)) { texts[owner] = new List<string>(); groups.Add(owner); }
			texts[owner].Add(label.name + " \"" + label.text.Replace("\n", " ") + "\"");
		}
		foreach (UISprite sprite in Object.FindObjectsOfType<UISprite>())
		{
			// Rocket sprites are skipped here; the active rocket's sprite is printed later as its
			// own line.
			if (string.IsNullOrEmpty(sprite.spriteName) || sprite.GetComponentInParent<Rocket>() != null || Alpha(sprite) < 0.02f || !InView(sprite.transform)) continue;
			string owner = Owner(sprite.transform);
			if (!texts.ContainsKey(owner)) { texts[owner] = new List<string>(); groups.Add(owner); }
			texts[owner].Add(sprite.name + "=" + sprite.spriteName);
		}
		foreach (string g in groups) sb.Append(g).Append(": ").AppendLine(string.Join(", ", texts[g]));
		// fillAmount 0.735 prints as "74%".
		if (logic != null && logic.screenHUD != null && logic.screenHUD.gameObject.activeInHierarchy)
			sb.Append("clock: ").Append(Mathf.RoundToInt(logic.screenHUD.clock.fillAmount * 100)).AppendLine("%");
		// Every source that has played so far: there is no sound device, the engine stand-in records each play.
		var sounds = new List<string>();
		foreach (AudioSource a in Object.FindObjectsOfType<AudioSource>())
			if (a.playCount > 0)
				sounds.Add(a.name + " " + (a.lastClip != null ? a.lastClip.name : "-") + " x" + a.playCount + (a.mute ? " muted" : "") + (a.isPlaying ? " playing" : ""));
		if (sounds.Count > 0) sb.Append("sound: ").AppendLine(string.Join(", ", sounds));

		if (NativeDialog.buttons != null)
			sb.Append("dialog: ").Append(NativeDialog.title).Append(" - ").Append(NativeDialog.message).Append(" [").Append(string.Join(" | ", NativeDialog.buttons)).AppendLine("]");
		var buttons = new List<string>();
		// Buttons are filtered only by position, not by fade, so a faded but on-camera button is
		// still listed.
		foreach (UIButton b in Object.FindObjectsOfType<UIButton>()) if (InView(b.transform)) buttons.Add(b.name);
		sb.Append("buttons: ").AppendLine(buttons.Count > 0 ? string.Join(" ", buttons) : "(none)");

		if (logic != null && logic.blockActive != null && logic.blockActive.gameObject.activeInHierarchy)
		{
			// The rockets' sprites are left out above: the active one's names the chosen skin.
			var rocket = logic.activeRocket as Rocket;
			if (rocket != null && rocket.shipActiveSprite != null) sb.Append("rocket: ").AppendLine(rocket.shipActiveSprite.spriteName);
			Field(sb, logic);
		}
		// TrimEnd drops the final line break AppendLine left.
		return sb.ToString().TrimEnd();
	}

	// NGUI fades multiply down the hierarchy: a widget shows as its own alpha times its parents'.
	static float Alpha(Transform t)
	{
		// Example: a widget at alpha 0.5 under a panel at 0.4 gives 0.2.
		float a = 1;
		for (; t != null; t = t.parent)
		{
			var w = t.GetComponent<UIWidget>();
			if (w != null) a *= w.alpha;
			var p = t.GetComponent<UIPanel>();
			// An object holding both a widget and a panel multiplies by both.
			if (p != null) a *= p.alpha;
		}
		return a;
	}

	static float Alpha(UIWidget w) { return Alpha(w.transform); }

	// On screen: the widget's rectangle meets the camera's view (a closed side menu waits off it).
	static bool InView(Transform t)
	{
		Camera cam = Camera.main;
		// With no main camera, everything counts as on screen.
		if (cam == null) return true;
		var w = t.GetComponent<UIWidget>();
		Vector3 p = t.position - cam.transform.position, s = t.lossyScale;
		// Half the widget's size in world units widens the test, so a widget that only overlaps an
		// edge still counts. 900 pixels at the root's 2/1920 scale gives 0.469.
		float mx = w != null ? w.width * Math.Abs(s.x) / 2 : 0, my = w != null ? w.height * Math.Abs(s.y) / 2 : 0;
		// With orthographicSize 1 and aspect 0.5625 the half width is 0.5625, so that 900-pixel
		// widget shows while its centre has |x| < 1.031.
		return Math.Abs(p.x) < cam.orthographicSize * cam.aspect + mx && Math.Abs(p.y) < cam.orthographicSize + my;
	}

	/// <summary>
	/// Walks up to the first object that is a screen, the buy block, or the root or a child of it,
	/// and names the group after it. A label under ScreenHUD groups as "ScreenHUD".
	/// </summary>
	static string Owner(Transform t)
	{
		for (Transform p = t; p != null; p = p.parent)
			if (p.GetComponent<IScreens>() != null || p.GetComponent<ScreenBuyBlock>() != null || p.parent == null || p.parent.parent == null)
				return p.name;
		return t.name;
	}

	static bool Blank(char[,] grid, int row)
	{
		for (int k = 0; k < Cols; k++) if (grid[row, k] != ' ') return false;
		return true;
	}

	// A text picture of what the camera sees: '.' the level's path, letters still to hit,
	// '>' the active rocket, '*' the other rockets.
	static void Field(StringBuilder sb, GameLogic logic)
	{
		Camera cam = Camera.main;
		if (cam == null) return;
		// Half the view's height and width in world units; the grid spans twice each.
		float halfH = cam.orthographicSize, halfW = halfH * cam.aspect;
		Vector3 c = cam.transform.position;
		var grid = new char[Rows, Cols];
		for (int r = 0; r < Rows; r++) for (int k = 0; k < Cols; k++) grid[r, k] = ' ';
		Action<Vector3, char> put = (p, ch) =>
		{
			// World position to cell: the left edge maps to column 0 and the centre to column 18.
			// Rows count down from the top edge.
			int col = (int)Math.Floor((p.x - (c.x - halfW)) / (2 * halfW) * Cols);
			int row = (int)Math.Floor(((c.y + halfH) - p.y) / (2 * halfH) * Rows);
			// Points outside the view are dropped. A later put overwrites an earlier one, so
			// rockets cover letters and letters cover path.
			if (row >= 0 && row < Rows && col >= 0 && col < Cols) grid[row, col] = ch;
		};
		Vector3[] path = logic.blockActive.path;
		// Only every fourth path point is drawn, to keep the dotted line sparse.
		for (int i = 0; i < path.Length; i += 4) put(path[i], '.');
		var left = new StringBuilder();
		// A null cluster list is treated as empty.
		foreach (Cluster cl in logic.clusterList ?? new List<Cluster>())
		{
			if (cl == null || cl.isHit || !cl.gameObject.activeInHierarchy) continue;
			foreach (UILabel l in cl.GetComponentsInChildren<UILabel>())
			{
				// Labels with x scale under 0.3 are skipped. Only a label's first character goes
				// on the grid, but its whole text goes into the letters-left list.
				if (string.IsNullOrEmpty(l.text) || l.transform.localScale.x < 0.3f) continue;
				put(l.transform.position, l.text[0]);
				left.Append(l.text);
			}
		}
		foreach (Rocket r in Object.FindObjectsOfType<Rocket>())
			if (r.transform.lossyScale.x > 0 && r.transform.position.x < 1000)
				put(r.transform.position, r.isFocused && !r.isReleased ? '>' : '*');
		sb.Append("field (letters left: ").Append(left.Length > 0 ? left.ToString() : "none").AppendLine("; > active rocket, * other rockets, . path):");
		// Blank rows above and below everything are left out.
		int top = 0, bottom = Rows - 1;
		while (top < bottom && Blank(grid, top)) top++;
		while (bottom > top && Blank(grid, bottom)) bottom--;
		sb.Append('+').Append('-', Cols).AppendLine("+");
		for (int r = top; r <= bottom; r++)
		{
			sb.Append('|');
			for (int k = 0; k < Cols; k++) sb.Append(grid[r, k]);
			sb.AppendLine("|");
		}
		sb.Append('+').Append('-', Cols).AppendLine("+");
	}
}
