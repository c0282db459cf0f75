// The example: the host's part. Registers the scenes, starts at level 0 and plays the typed commands from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Last pointer state sent to Input, reused by tap, move, release and draw.
	/// </summary>
	static float mouseX, mouseY;
	static bool held;

	public static int Main(string[] args)
	{
		PlayerPrefs.FilePath = "game.prefs";
		Application.dataPath = System.IO.Directory.GetCurrentDirectory();
		// Options come in pairs; an odd last argument is ignored.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") PlayerPrefs.FilePath = args[i + 1];
			else if (args[i] == "--data") Application.dataPath = args[i + 1];
		}
		MenuScenes.Register();
		MergedScene.Register();
		TestBenchScene.Register();
		Host.LoadNow(0);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			try
			{
				// A failing command prints one [error] line and reading goes on with the next one;
				// Main still returns 0.
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("[error] " + line + ": " + e.GetType().Name + " " + e.Message);
			}
		}
		return 0;
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Host.Frame();
	}

	/// <summary>
	/// Each call is exactly one frame, so a tap is two frames, or three when the press first has to
	/// move the pointer.
	/// </summary>
	static void Mouse(float x, float y, bool down)
	{
		// a press elsewhere first moves the pointer there, so the jump does not count as a drag
		if (down && !held && (x != mouseX || y != mouseY))
			Mouse(x, y, false);
		mouseX = x;
		mouseY = y;
		held = down;
		Input.SetMouse(x, y, down);
		Host.Frame();
	}

	static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "load":
				int index;
				// A number loads by index, anything else by name: "load 6" and "load TestBench"
				// reach the same scene.
				if (int.TryParse(rest, out index)) Host.LoadNow(index);
				else Host.LoadNow(rest);
				break;
			// Seconds to frames: with a DeltaTime of 1/60, "wait 0.5" runs 30 frames.
			case "wait": Frames((int)Math.Round(F(w[1]) / Host.DeltaTime)); break;
			case "frames": Frames(int.Parse(w[1])); break;
			case "tap":
				Mouse(F(w[1]), F(w[2]), true);
				Mouse(mouseX, mouseY, false);
				break;
			case "press": Mouse(F(w[1]), F(w[2]), true); break;
			// move keeps the button as it is: after press it drags, otherwise it only moves the
			// pointer.
			case "move": Mouse(F(w[1]), F(w[2]), held); break;
			case "release": Mouse(mouseX, mouseY, false); break;
			// Points are written x,y, e.g. "draw 100,100 200,100"; one without a comma throws.
			case "draw": Draw(w.Skip(1).Select(p => p.Split(',')).Select(p => new Vector2(F(p[0]), F(p[1]))).ToList()); break;
			case "key":
				// The key is named as a KeyCode member, ignoring case, so "key escape" works; an
				// unknown name throws.
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				Host.Frame();
				break;
			case "type":
				GUI.Type(rest);
				Host.Frame();
				break;
			case "event": SendEvent(w); break;
			case "screen": ShowScreen(); break;
			case "edit": EditorFrame.Run(); break;
			default: Console.WriteLine("[error] unknown command " + line); break;
		}
	}

	// One stroke through the points, about 9 pixels per frame, released at the end plus a frame.
	static void Draw(List<Vector2> points)
	{
		// An empty list throws; a single point presses and releases in place.
		Mouse(points[0].x, points[0].y, true);
		for (int i = 1; i < points.Count; i++)
		{
			Vector2 a = points[i - 1], b = points[i];
			// At most 9 pixels per step: a 20-pixel segment gives ceil(20/9) = 3 steps, and a
			// zero-length one still gets one.
			int steps = Math.Max(1, (int)Math.Ceiling(Vector2.Distance(a, b) / 9f));
			for (int s = 1; s <= steps; s++)
			{
				Vector2 p = Vector2.Lerp(a, b, s / (float)steps);
				Mouse(p.x, p.y, true);
			}
		}
		Mouse(mouseX, mouseY, false);
		Host.Frame();
	}

	static GameObject FindPath(string path)
	{
		// Only the first name is matched, against root objects; the rest goes to FindChild whole,
		// and the first same-named root with that child wins.
		string[] names = path.Split('/', 2);
		foreach (GameObject go in Host.SceneObjects)
		{
			if (go.transform.parent != null || go.name != names[0])
				continue;
			if (names.Length == 1)
				return go;
			Transform child = go.transform.FindChild(names[1]);
			if (child != null)
				return child.gameObject;
		}
		throw new ArgumentException("no object " + path);
	}

	static void SendEvent(string[] w)
	{
		GameObject go = FindPath(w[1]);
		if (w.Length < 4)
		{
			go.SendMessage(w[2]);
			return;
		}
		// The argument is everything after the message name, tried as int, then float, then text:
		// "3" sends an int, "2.5" a float, "on off" a string.
		string arg = string.Join(" ", w.Skip(3));
		int i;
		float f;
		if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) go.SendMessage(w[2], i);
		else if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) go.SendMessage(w[2], f);
		else go.SendMessage(w[2], arg);
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static string Point(Vector3 viewport)
	{
		// Viewport scaled by screen size: (0.5, 0.25) on 960 by 640 prints tap=480,160.
		return "tap=" + Mathf.RoundToInt(viewport.x * Screen.width) + "," + Mathf.RoundToInt(viewport.y * Screen.height);
	}

	// the world rotation in Euler degrees, where it isn't none
	static string Rotation(Transform t)
	{
		Vector3 e = t.rotation.eulerAngles;
		// Identity prints nothing; % 360 turns an angle that rounds to 360 into 0.
		return t.rotation == Quaternion.identity ? "" : " rot=" + Mathf.RoundToInt(e.x) % 360 + "," + Mathf.RoundToInt(e.y) % 360 + "," + Mathf.RoundToInt(e.z) % 360;
	}

	static string Number(float f)
	{
		return f.ToString("0.00", CultureInfo.InvariantCulture);
	}

	static string Text(string s)
	{
		// Newlines become \n so each object stays on one line; null prints as empty quotes.
		return " \"" + (s ?? "").Replace("\n", "\\n") + "\"";
	}

	// One line per active object that shows something: enabled cameras, visible renderers, GUI elements.
	static void ShowScreen()
	{
		Camera main = Camera.main;
		foreach (GameObject go in Host.SceneObjects.ToList())
		{
			if (!go.activeInHierarchy)
				continue;
			string s = "";
			Camera cam = go.GetComponent<Camera>();
			if (cam != null && cam.enabled)
				s += " camera pos=" + Mathf.RoundToInt(go.transform.position.x) + "," + Mathf.RoundToInt(go.transform.position.y) + "," + Mathf.RoundToInt(go.transform.position.z) + Rotation(go.transform);
			Renderer r = go.GetComponent<Renderer>();
			// visible also gates the textmesh part below.
			bool visible = r != null && r.enabled && r.isVisible;
			if (visible)
			{
				Material m = r.sharedMaterial;
				s += " renderer";
				if (r is TrailRenderer)
					s += ((TrailRenderer)r).time > 0 ? " trail=on" : " trail=off";
				if (m != null)
					s += " mat=" + m.name + (m.mainTexture != null ? " tex=" + m.mainTexture.name : "") + (m.color.a < 1 ? " alpha=" + Number(m.color.a) : "");
				Collider c = go.GetComponent<Collider>();
				// A tap point only for layer 12 objects with an enabled collider, and only when a
				// main camera exists to project the position.
				if (go.layer == 12 && c != null && c.enabled && main != null)
					s += " " + Point(main.WorldToViewportPoint(go.transform.position));
				MeshFilter filter = go.GetComponent<MeshFilter>();
				if (filter != null && filter.mesh != null)
					s += " mesh=" + filter.mesh.name;
				if (m != null && m.mainTextureOffset != Vector2.zero)
					s += " uv=" + Number(m.mainTextureOffset.x) + "," + Number(m.mainTextureOffset.y);
				s += Rotation(go.transform);
			}
			GUITexture gt = go.GetComponent<GUITexture>();
			if (gt != null && gt.enabled)
				s += " guitexture tex=" + (gt.texture != null ? gt.texture.name : "none") + " " + Point(go.transform.position);
			if (gt != null && gt.enabled && gt.color.a != 0.5f)
				s += " alpha=" + Number(gt.color.a);
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled)
				s += " guitext" + Text(text.text) + " size=" + text.fontSize + (text.color.a < 1 ? " alpha=" + Number(text.color.a) : "");
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null && visible)
				s += " textmesh" + Text(mesh.text);
			if (s.Length > 0)
				Console.WriteLine("screen: " + PathOf(go.transform) + s);
		}
		foreach (var d in GUI.Drawn)
			Console.WriteLine("screen: gui " + d.Key + " tap=" + Mathf.RoundToInt(d.Value.center.x) + "," + Mathf.RoundToInt(Screen.height - d.Value.center.y));
	}
}
