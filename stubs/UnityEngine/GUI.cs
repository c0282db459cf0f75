// Stand-in for Unity's engine API: immediate-mode GUI (top-left origin) read from the host's mouse and typed text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7 }

	public class Event
	{
		public EventType type;
		public Vector2 mousePosition;

		/// <summary>
		/// Unlike Unity, where this is the event being handled inside OnGUI, each read here builds
		/// a new Event from this frame's mouse state, so a type set on it is seen by nothing else.
		/// </summary>
		public static Event current
		{
			get
			{
				EventType t = Input.GetMouseButtonDown(0) ? EventType.MouseDown : Input.GetMouseButtonUp(0) ? EventType.MouseUp
					: Input.GetMouseButton(0) ? EventType.MouseDrag : EventType.Repaint;
				return new Event { type = t, mousePosition = GUI.Mouse() };
			}
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		static Rect? focused;
		static string typed;

		// host side: text typed into the focused text field at its next OnGUI
		public static void Type(string text) { if (focused.HasValue) typed += text; }

		internal static Vector2 Mouse() { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }

		static Vector2 pressedAt;

		// a click is a press and a release both inside the control
		internal static bool Clicked(Rect position)
		{
			if (Input.GetMouseButtonDown(0)) pressedAt = Mouse();
			return Input.GetMouseButtonUp(0) && position.Contains(Mouse()) && position.Contains(pressedAt);
		}

		// host side: what the OnGUI pass of the last frame drew (kind and text, rect)
		static readonly List<KeyValuePair<string, Rect>> drawn = new List<KeyValuePair<string, Rect>>();
		static float drawnAt = float.NaN;
		public static List<KeyValuePair<string, Rect>> Drawn { get { if (drawnAt != Time.time) drawn.Clear(); return drawn; } }

		internal static void Draw(string kind, string text, Rect position)
		{
			Drawn.Add(new KeyValuePair<string, Rect>(kind + " \"" + text + "\"", position));
			drawnAt = Time.time;
		}

		public static bool Button(Rect position, string text) { Draw("button", text, position); return Clicked(position); }
		public static void Label(Rect position, string text) { Draw("label", text, position); }
		public static void Box(Rect position, string text) { Draw("box", text, position); }
		/// <summary>
		/// In this stub a text area is a text field, unlike Unity, where it takes several lines.
		/// </summary>
		public static string TextArea(Rect position, string text) { return TextField(position, text); }

		static bool Focused(Rect position) { return focused.HasValue && focused.Value.Equals(position); }

		public static string TextField(Rect position, string text)
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (position.Contains(Mouse())) focused = position;
				else if (Focused(position)) focused = null;
			}
			if (Focused(position) && typed != null)
			{
				text += typed;
				typed = null;
			}
			if (Focused(position) && Input.GetKeyDown(KeyCode.Backspace) && text.Length > 0)
				text = text.Substring(0, text.Length - 1);
			Draw("textfield", text, position);
			return text;
		}
	}

	public class GUILayoutOption
	{
		internal float width = -1, height = -1;
	}

	// a plain vertical layout from the top-left of the screen (or of BeginArea), restarted each frame
	public static class GUILayout
	{
		static Vector2 cursor;
		static float stamp = float.NaN;
		internal static Rect last;

		public static void BeginArea(Rect area) { cursor = new Vector2(area.x, area.y); stamp = Time.time; }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which ends the area that BeginArea opened.
		/// </summary>
		public static void EndArea() { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }

		public static bool Button(string text, string style, params GUILayoutOption[] options)
		{
			if (stamp != Time.time) { cursor = Vector2.zero; stamp = Time.time; }
			float w = 100, h = 20;
			foreach (GUILayoutOption o in options)
			{
				if (o.width >= 0) w = o.width;
				if (o.height >= 0) h = o.height;
			}
			last = new Rect(cursor.x, cursor.y, w, h);
			cursor.y += h;
			GUI.Draw("button", text, last);
			return GUI.Clicked(last);
		}
	}

	public static class GUILayoutUtility
	{
		public static Rect GetLastRect() { return GUILayout.last; }
	}
}
