// Stand-in for Unity's engine API: Gizmos and Debug (lines are counted, logs printed as "[log] ...").
using System;

namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static int LineCount { get; private set; }

		public static void DrawLine(Vector3 from, Vector3 to) { LineCount++; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + (message == null ? "Null" : message.ToString())); }
		public static void LogWarning(object message) { Log(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { Gizmos.DrawLine(start, end); }
	}
}
