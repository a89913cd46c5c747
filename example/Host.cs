// The host: does Unity's part for a player. It registers the scenes, loads the first one, runs frames
// and passes on the player's clicks, drags, taps and touches, then prints what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Host
{
	readonly TextWriter output;
	Dictionary<dfControl, string> shown = new Dictionary<dfControl, string>();
	readonly List<string> loadedScenes = new List<string>();
	Camera lastCamera;
	string lastView;

	public Host(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>Registers every scene and loads the first one, MainMenu, as a device starts the game.</summary>
	public void Start()
	{
		EngineHost.SceneLoaded += name => loadedScenes.Add(name);
		Scenes.Register();
		EngineHost.LoadScene("MainMenu");
		EngineHost.Step();
		Report();
	}

	/// <summary>Runs one command line; false when the program should end.</summary>
	public bool Execute(string line)
	{
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		switch (words[0])
		{
			case "quit":
				return false;
			case "click":
				if (Need(words, 2)) Click(words[1]);
				break;
			case "drag":
				if (Need(words, 3)) Drag(words[1], words[2]);
				break;
			case "tap":
				if (Need(words, 2)) Tap(words[1]);
				break;
			case "swipe":
				float dx, dy;
				if (Need(words, 3) && Number(words[1], out dx) && Number(words[2], out dy))
					Touch(new Vector2(dx, dy), 0f);
				break;
			case "pinch":
				float spread;
				if (Need(words, 2) && Number(words[1], out spread))
					Touch(Vector2.zero, spread);
				break;
			case "wait":
				float seconds;
				if (Need(words, 2) && Number(words[1], out seconds))
					EngineHost.Run(seconds);
				break;
			case "show":
				foreach (var pair in Visible())
					output.WriteLine(pair.Key.gameObject.name + ": " + pair.Value);
				return true;
			case "look":
				foreach (GameObject go in EngineHost.AllObjects.Where(g => g.activeInHierarchy && g.GetComponent<Collider>() != null))
					output.WriteLine(go.name + " @ " + Coord(go.transform.position.x) + "," + Coord(go.transform.position.z));
				return true;
			default:
				output.WriteLine("unknown command: " + words[0]);
				return true;
		}
		EngineHost.Step();
		// A scene that loaded at the end of that frame shows once its scripts have started.
		if (loadedScenes.Count > 0)
			EngineHost.Step();
		Report();
		return true;
	}

	static readonly Dictionary<string, string> usages = new Dictionary<string, string>
	{
		{ "click", " NAME" }, { "tap", " NAME" }, { "drag", " NAME TARGET" }, { "wait", " SECONDS" }, { "swipe", " DX DY" }, { "pinch", " D" }
	};

	bool Need(string[] words, int count)
	{
		if (words.Length >= count)
			return true;
		output.WriteLine("usage: " + words[0] + usages[words[0]]);
		return false;
	}

	bool Number(string word, out float value)
	{
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			return true;
		output.WriteLine("not a number: " + word);
		return false;
	}

	static string Coord(float v)
	{
		return v.ToString("0.#", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The control a player would press under that name: a visible one first. "parent/name" tells
	/// apart controls of the same name by the name of an object above them.
	/// </summary>
	public static dfControl FindControl(string name)
	{
		var all = EngineHost.AllObjects.Where(g => Named(g, name)).Select(g => g.GetComponent<dfControl>()).Where(c => c != null).ToList();
		return all.FirstOrDefault(c => c.IsVisible && c.IsEnabled) ?? all.FirstOrDefault(c => c.IsVisible) ?? all.FirstOrDefault();
	}

	static bool Named(GameObject go, string path)
	{
		string[] names = path.Split('/');
		if (go.name != names[names.Length - 1])
			return false;
		Transform above = go.transform.parent;
		for (int i = names.Length - 2; i >= 0; i--)
		{
			while (above != null && above.name != names[i])
				above = above.parent;
			if (above == null)
				return false;
			above = above.parent;
		}
		return true;
	}

	/// <summary>The world object under that name: an active one with a collider first.</summary>
	public static GameObject FindObject(string name)
	{
		var all = EngineHost.AllObjects.Where(g => Named(g, name) && g.activeInHierarchy).ToList();
		return all.FirstOrDefault(g => g.GetComponent<Collider>() != null) ?? all.FirstOrDefault();
	}

	void Click(string name)
	{
		dfControl control = FindControl(name);
		if (control == null)
			output.WriteLine("no control named " + name);
		else
			dfInput.Click(control);
	}

	void Drag(string name, string target)
	{
		dfControl control = FindControl(name);
		float value;
		if (control is dfSlider && float.TryParse(target, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			dfInput.Slide((dfSlider)control, value);
			return;
		}
		GameObject world = FindObject(target);
		if (control == null)
			output.WriteLine("no control named " + name);
		else if (world == null)
			output.WriteLine("no object named " + target);
		else
			dfInput.Drag(control, Camera.main.WorldToScreenPoint(world.transform.position));
	}

	/// <summary>A tap on the battlefield lands on the full-screen camera control at the object's screen point.</summary>
	void Tap(string target)
	{
		GameObject world = FindObject(target);
		dfControl surface = FindControl("CameraControl");
		if (world == null)
			output.WriteLine("no object named " + target);
		else if (surface == null)
			output.WriteLine("nothing to tap on in this scene");
		else
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(world.transform.position);
			dfInput.MouseDown(surface);
		}
	}

	/// <summary>
	/// Fingers on the battlefield's camera surface, from the middle of the screen, 20 pixels a frame:
	/// one moved by move, or, with a spread, two moving apart by it (together when negative); then lifted.
	/// </summary>
	void Touch(Vector2 move, float spread)
	{
		dfControl surface = FindControl("CameraControl");
		if (surface == null)
		{
			output.WriteLine("nothing to touch in this scene");
			return;
		}
		float x = Screen.width / 2f, y = Screen.height / 2f;
		int frames = Math.Max(2, (int)Math.Ceiling(Math.Max(move.magnitude, Math.Abs(spread)) / 20f));
		// two fingers start far enough apart to come together by the whole spread
		float dx = move.x / frames, dy = move.y / frames, half = spread / 2f / frames, apart = 100f + Math.Max(0f, -spread / 2f);
		Input.mousePosition = new Vector3(x, y, 0f);
		dfInput.Press(surface);
		for (int i = 0; i <= frames; i++)
		{
			TouchPhase phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved;
			if (spread == 0f)
				Input.SetTouches(new[] { new Touch { position = new Vector2(x + dx * i, y + dy * i), deltaPosition = new Vector2(dx, dy), phase = phase } });
			else
				Input.SetTouches(new[]
				{
					new Touch { fingerId = 0, position = new Vector2(x - apart - half * i, y), deltaPosition = new Vector2(-half, 0f), phase = phase },
					new Touch { fingerId = 1, position = new Vector2(x + apart + half * i, y), deltaPosition = new Vector2(half, 0f), phase = phase }
				});
			EngineHost.Step();
		}
		Input.SetTouches(null);
		dfInput.Release(surface);
	}

	/// <summary>Every control with a text that a player sees, in scene order; a partly transparent one is marked.</summary>
	public static List<KeyValuePair<dfControl, string>> Visible()
	{
		var list = new List<KeyValuePair<dfControl, string>>();
		foreach (GameObject go in EngineHost.AllObjects)
		{
			dfControl control = go.GetComponent<dfControl>();
			string text = TextOf(control);
			if (control == null || !control.IsVisible || string.IsNullOrEmpty(text))
				continue;
			float opacity = 1f;
			for (dfControl c = control; c != null; c = c.Parent)
				opacity = Math.Min(opacity, c.Opacity);
			if (opacity > 0f)
				list.Add(new KeyValuePair<dfControl, string>(control, opacity < 1f ? text + " (greyed)" : text));
		}
		return list;
	}

	public static string TextOf(dfControl control)
	{
		return control is TextControl ? ((TextControl)control).Text : null;
	}

	/// <summary>Prints the scenes loaded since the last command and each visible control whose text or visibility changed.</summary>
	void Report()
	{
		foreach (string scene in loadedScenes)
			output.WriteLine("scene: " + scene);
		loadedScenes.Clear();
		var now = new Dictionary<dfControl, string>();
		foreach (var pair in Visible())
		{
			now[pair.Key] = pair.Value;
			string before;
			if (!shown.TryGetValue(pair.Key, out before) || before != pair.Value)
				output.WriteLine(pair.Key.gameObject.name + ": " + pair.Value);
		}
		shown = now;
		Camera camera = Camera.main;
		if (camera == null)
			return;
		string view = "camera @ " + Coord(camera.transform.position.x) + "," + Coord(camera.transform.position.z) + " zoom " + Coord(-camera.transform.localPosition.z);
		if (camera == lastCamera && view != lastView)
			output.WriteLine(view);
		lastCamera = camera;
		lastView = view;
	}
}
