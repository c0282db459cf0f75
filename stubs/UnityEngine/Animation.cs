// Stand-in for Unity's engine API: Animation, AnimationState, AnimationClip (clips are missing art: any name plays as a blank 1 s clip).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object { }

	public class AnimationState
	{
		public float length = 1f;
		internal bool enabled;
		float baseTime, syncTime, m_speed = 1f;

		void Sync() { baseTime = time; syncTime = Time.time; }

		public float speed { get { return m_speed; } set { Sync(); m_speed = value; } }

		public float time
		{
			get
			{
				if (!enabled) return baseTime;
				float t = baseTime + (Time.time - syncTime) * m_speed;
				if (t >= length || t < 0)
				{
					enabled = false;
					baseTime = 0;
					return 0;
				}
				return t;
			}
			set { baseTime = value; syncTime = Time.time; }
		}

		internal bool playing { get { float t = time; return enabled; } }

		internal void Start() { enabled = true; time = 0; }
		internal void Stop() { enabled = false; baseTime = 0; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> states;

		internal override void OnHostCopy() { states = null; }

		public AnimationState this[string name]
		{
			get
			{
				if (states == null) states = new Dictionary<string, AnimationState>();
				AnimationState s;
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (states != null) foreach (AnimationState s in states.Values) if (s.playing) return true;
				return false;
			}
		}

		public bool Play() { return Play(clip != null ? clip.name : "default"); }

		/// <summary>
		/// Any name makes a state here, so Play always returns true; Unity returns false when no
		/// clip by that name can be played.
		/// </summary>
		public bool Play(string name)
		{
			Stop();
			this[name].Start();
			Console.WriteLine("[anim] " + gameObject.name + " " + name);
			return true;
		}

		public void Stop()
		{
			if (states != null) foreach (AnimationState s in states.Values) s.Stop();
		}
	}
}
