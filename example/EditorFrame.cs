// The `edit` command: one editor frame on the loaded scene, then each MasterCamera's timelines drawn as in its editor window and resized by the host's mouse.
// Prints the objects the frame moved (ground snapping) and each timeline bar as laid out.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class EditorFrame
{
	static bool held;

	static string F(float v)
	{
		return v.ToString("0.##", CultureInfo.InvariantCulture);
	}

	static string R(Rect r)
	{
		return F(r.x) + "," + F(r.y) + "," + F(r.width) + "," + F(r.height);
	}

	public static void Run()
	{
		var before = new Dictionary<GameObject, Vector3>();
		foreach (GameObject go in Host.SceneObjects)
			before[go] = go.transform.position;
		Host.EditFrame();
		foreach (var pair in before)
		{
			Vector3 p = pair.Key.transform.position;
			if (pair.Key && p != pair.Value)
				System.Console.WriteLine("[moved] " + pair.Key.name + " " + F(p.x) + "," + F(p.y) + "," + F(p.z));
		}

		// the mouse as an editor event: the press, drag and release seen since the last editor frame
		Event mouse = Event.current;
		bool now = Input.GetMouseButton(0);
		mouse.type = now && !held ? EventType.MouseDown : !now && held ? EventType.MouseUp : now ? EventType.MouseDrag : EventType.Repaint;
		held = now;
		GUILayout.BeginArea(new Rect(10, 10, 940, 620));
		foreach (MasterCamera master in Object.FindObjectsOfType(typeof(MasterCamera)))
			for (int i = 0; i < master.m_Timelines.Count; i++)
			{
				Timeline t = master.m_Timelines[i];
				t.TimelineGUI();
				t.Resizable(mouse);
				System.Console.WriteLine("[timeline] " + master.name + " " + i + " " + t.Transition + " \"" + t.Title + "\" bar="
					+ F(t.ButtonRect.x) + "," + F(t.ButtonRect.y) + "," + t.Length + "," + F(t.ButtonRect.height)
					+ " handle=" + R(t.ResizeRect) + (t.currentlyResizing ? " resizing" : ""));
			}
		GUILayout.EndArea();
	}
}
