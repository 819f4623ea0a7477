// The host's command interpreter, shared by Program (standard input) and the tests: it runs the engine
// stand-in's frames, turns typed commands into engine input and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class GameHost
{
	public static int Port = 9933;
	/// <summary>
	/// Where every message goes; the default drops all text until a caller sets it (Program sets it
	/// to Console.WriteLine).
	/// </summary>
	public static Action<string> Output = s => { };
	/// <summary>
	/// The scene last reported by Wait, so that each scene change is printed once.
	/// </summary>
	private static string shownScene;

	public static void Start()
	{
		Engine.Reset();
		// A lambda rather than Output itself, so the engine's log follows any later change to
		// Output.
		Engine.Log = s => Output(s);
		Engine.ResourcesFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		Scenes.RegisterAll();
		// Cleared so that the title scene, once loaded, is reported as a change.
		shownScene = null;
		Engine.LoadScene("System_Title");
		Wait(0.5f);
	}

	/// <summary>Carries out one command line; false once the game should end.</summary>
	public static bool Do(string line)
	{
		// At most three parts, so the last part keeps its spaces: "type mex hello world" gives
		// field "mex" and text "hello world".
		string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return true;
		switch (parts[0])
		{
			case "tap": Press(new Vector3(Engine.ScreenWidth / 2f, Engine.ScreenHeight / 2f, 0)); break;
			case "click":
				GameObject target = parts.Length > 1 ? Find(parts[1]) : null;
				if (target == null) Output("no object to click: " + (parts.Length > 1 ? parts[1] : ""));
				else Press(ScreenPoint(target));
				break;
			case "drag":
				GameObject from = parts.Length > 1 ? Find(parts[1]) : null, to = parts.Length > 2 ? Find(parts[2]) : null;
				if (from == null || to == null) Output("no object to drag: " + line);
				else Drag(ScreenPoint(from), ScreenPoint(to));
				break;
			case "type": Type(parts.Length > 1 ? parts[1] : "", parts.Length > 2 ? parts[2] : ""); break;
			// With no argument this waits one second; a value that is not a number makes
			// float.Parse throw out of Do.
			case "wait": Wait(float.Parse(parts.Length > 1 ? parts[1] : "1", CultureInfo.InvariantCulture)); break;
			case "show": Output(Show()); break;
			case "quit": return false;
			default: Output("commands: tap | click <object> | drag <object> <object> | type <field> <text> | wait <seconds> | show | quit"); break;
		}
		// Also ends the loop when the engine asked to quit during the command.
		return !Engine.QuitRequested;
	}

	/// <summary>Runs frames for that much game time, giving the network a moment between frames.</summary>
	public static void Wait(float seconds)
	{
		// One frame per 0.02 s of game time, so 0.5 runs 25 frames; a zero or tiny duration rounds
		// to 0 and still runs one frame.
		int frames = Math.Max(1, (int)Math.Round(seconds / 0.02f));
		for (int i = 0; i < frames && !Engine.QuitRequested; i++)
		{
			Engine.Frame();
			// Checked after every frame, so a scene loaded mid-wait is reported as soon as it
			// appears.
			if (Application.loadedLevelName != shownScene)
			{
				shownScene = Application.loadedLevelName;
				Output("[scene] " + shownScene);
			}
			Thread.Sleep(1);
		}
	}

	/// <summary>The active object of that name, the last one made when several share it; "name#n" is the n-th (from 0).</summary>
	public static GameObject Find(string name)
	{
		// The '#' must follow at least one character, and the suffix must parse as an int;
		// otherwise the whole text, '#' included, is matched as a name.
		int n, hash = name.LastIndexOf('#');
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n))
			return Engine.AllObjects().Where(o => o.activeInHierarchy && o.name == name.Substring(0, hash)).Skip(n).FirstOrDefault();
		return Engine.AllObjects().LastOrDefault(o => o != null && o.activeInHierarchy && o.name == name);
	}

	private static Vector3 ScreenPoint(GameObject target)
	{
		Camera cam = UICamera.mainCamera != null ? UICamera.mainCamera : Camera.main;
		// A collider's bounds centre is preferred, so the press lands inside the collider that the
		// game's rays test.
		Vector3 world = target.collider != null ? target.collider.bounds.center : target.transform.position;
		// With no camera, the world position is used unchanged as the screen point.
		return cam != null ? cam.WorldToScreenPoint(world) : world;
	}

	private static void Press(Vector3 screen)
	{
		Engine.SetMouse(screen, true);
		// The button is held for one frame, then 50 frames pass so the game can react before the
		// next command.
		Wait(0.02f);
		Engine.SetMouse(screen, false);
		Wait(1f);
	}

	/// <summary>A long press (0.6 s) on one place, then a move to another and a release there.</summary>
	private static void Drag(Vector3 from, Vector3 to)
	{
		Engine.SetMouse(from, true);
		Wait(0.6f);
		// Five steps, at 20%, 40% and so on up to 100% of the way, each held for one frame, before
		// the release at the target.
		for (int i = 1; i <= 5; i++)
		{
			Engine.SetMouse(Vector3.Lerp(from, to, i / 5f), true);
			Wait(0.02f);
		}
		Engine.SetMouse(to, false);
		Wait(1f);
	}

	private static void Type(string field, string text)
	{
		GameObject target = Find(field);
		// Only an active object with a UIInput takes the text directly; any other name is handed
		// to GUI.SetInput as a field key.
		if (target != null && target.GetComponent<UIInput>() != null)
			target.GetComponent<UIInput>().text = text;
		else
			GUI.SetInput(field, text);
		Wait(0.1f);
	}

	/// <summary>The scene, the texts of active labels and fields, the experience bar's fill, the buttons and the GUI drawn.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		sb.Append("  sound volume ").Append(AudioListener.volume.ToString(CultureInfo.InvariantCulture)).Append('\n');
		foreach (GameObject o in Engine.AllObjects().Where(o => o != null && o.activeInHierarchy))
		{
			if (o.GetComponent<UILabel>() != null && !string.IsNullOrEmpty(o.GetComponent<UILabel>().text))
			{
				Color c = o.GetComponent<UILabel>().color;
				sb.Append("  label ").Append(o.name).Append(": ").Append(o.GetComponent<UILabel>().text)
					.Append(c.Equals(Color.white) ? "" : " (colour " + c.r + "," + c.g + "," + c.b + ")").Append('\n');
			}
			if (o.GetComponent<PlayerExpBar>() != null)
				sb.Append("  bar ").Append(o.name).Append(": ").Append(Math.Round(o.transform.localScale.x * 100)).Append("% full\n");
			if (o.GetComponent<UIInput>() != null)
				sb.Append("  field ").Append(o.name).Append(" = ").Append(o.GetComponent<UIInput>().text).Append('\n');
			if (o.GetComponent<Button>() != null || o.GetComponent<ButtonFunction>() != null || o.GetComponent<GoBack>() != null)
				sb.Append("  button ").Append(o.name).Append('\n');
			if (o.GetComponent<GUIText>() != null && !string.IsNullOrEmpty(o.GetComponent<GUIText>().text))
				sb.Append("  text ").Append(o.name).Append(": ").Append(o.GetComponent<GUIText>().text).Append('\n');
			if (o.GetComponent<UISprite>() != null && !string.IsNullOrEmpty(o.GetComponent<UISprite>().spriteName))
				sb.Append("  sprite ").Append(o.name).Append(": ").Append(o.GetComponent<UISprite>().spriteName).Append('\n');
		}
		foreach (GUIRecord r in GUI.Records)
		{
			// Records without a key are printed by kind and text only; keyed records are printed
			// as fields.
			if (r.Key == null)
				sb.Append("  gui ").Append(r.Kind).Append(": ").Append(r.Text).Append('\n');
			else
				sb.Append("  gui ").Append(r.Kind).Append(' ').Append(r.Key).Append(" = ").Append(r.Kind == "PasswordField" ? new string('*', (r.Text ?? "").Length) : r.Text).Append('\n');
		}
		// Only the final newline is trimmed, so each entry stays on its own line.
		return sb.ToString().TrimEnd('\n');
	}
}
