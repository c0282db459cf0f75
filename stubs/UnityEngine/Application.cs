// Stand-in for Unity's engine API: Application, Time, Screen, AsyncOperation, PlayerPrefs, Resources, TextAsset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath;

		public static bool isPlaying { get { return !Host.editing; } }
		public static string loadedLevelName { get { return Host.loadedLevelName; } }

		public static void LoadLevel(int index) { Host.RequestLoad(index, null); }
		public static void LoadLevel(string name) { Host.RequestLoad(Host.IndexOf(name), null); }
		public static AsyncOperation LoadLevelAsync(int index) { var op = new AsyncOperation(); Host.RequestLoad(index, op); return op; }
		public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(Host.IndexOf(name)); }

		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float time { get { return (float)Host.now; } }
		public static float deltaTime { get { return Host.DeltaTime; } }
		public static float timeSinceLevelLoad { get { return (float)(Host.now - Host.levelLoadTime); } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 in this stub, unlike Unity, where Screen reports the current window
		/// or display size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class PlayerPrefs
	{
		public static string FilePath;
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						if (p[0] == "i") values[p[1]] = int.Parse(p[2], CultureInfo.InvariantCulture);
						else values[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture);
					}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		/// <summary>
		/// Each set rewrites the whole file at once in this stub; Unity keeps changes in memory
		/// until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Values[key] = value; Save(); }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Values)
				lines.Add((kv.Value is int ? "i\t" : "f\t") + kv.Key + "\t" + ((IFormattable)kv.Value).ToString("R", CultureInfo.InvariantCulture));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> files = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (Host.prefabs.TryGetValue(path, out prefab) && type.IsInstanceOfType(prefab)) return prefab;
			foreach (string ext in new[] { ".png", ".txt" })
			{
				Object o = File(Path.Combine(Root, path + ext));
				if (o != null && type.IsInstanceOfType(o)) return o;
			}
			return null;
		}

		public static Object[] LoadAll(string path, Type type)
		{
			var found = new List<Object>();
			string dir = Path.Combine(Root, path);
			if (Directory.Exists(dir))
			{
				string[] names = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(names, StringComparer.Ordinal);
				foreach (string name in names)
				{
					Object o = File(name);
					if (o != null && type.IsInstanceOfType(o)) found.Add(o);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Unloads nothing and is done at once in this stub, unlike Unity, which frees unreferenced
		/// assets over time.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		static Object File(string file)
		{
			Object o;
			if (files.TryGetValue(file, out o)) return o;
			if (!System.IO.File.Exists(file)) return null;
			if (file.EndsWith(".png")) o = Texture2D.ReadPng(file);
			else if (file.EndsWith(".txt")) o = new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = System.IO.File.ReadAllText(file) };
			else return null;
			files[file] = o;
			return o;
		}
	}
}
