// Stand-in for Unity's engine API: Gizmos and Debug (lines are recorded, logs printed as "[log] ...").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static readonly List<Vector3[]> Lines = new List<Vector3[]>();
		public static int LineCount { get { return Lines.Count; } }

		public static void DrawLine(Vector3 from, Vector3 to) { Lines.Add(new[] { from, to }); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + (message == null ? "Null" : message.ToString())); }
		public static void LogWarning(object message) { Log(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { Gizmos.Lines.Add(new[] { start, end }); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { DrawLine(start, end); }
	}
}
