// Stand-in for Unity's engine API: AudioSource and AudioClip (no sound: a line "[audio] <object> <clip>" when a clip starts).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public const int frequency = 44100;
		public float length { get; private set; }
		public int samples { get { return (int)(length * frequency); } }

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		// sources not yet awake (playOnAwake) or with a delayed start not yet announced; see Tick
		static readonly List<AudioSource> waiting = new List<AudioSource>();

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool awake, playing, announced;
		float startTime;

		public AudioSource() { waiting.Add(this); }

		internal override void OnHostCopy() { awake = playing = false; waiting.Add(this); }

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time < startTime + clip.length); }
		}

		public void Play() { Play(0UL); }

		// delay in samples at 44100 Hz, as Unity's
		public void Play(ulong delay)
		{
			if (clip == null) return;
			awake = playing = true;
			announced = false;
			startTime = Time.time + delay / (float)AudioClip.frequency;
			if (delay == 0) Announce();
			else if (!waiting.Contains(this)) waiting.Add(this);
		}

		public void Stop()
		{
			if (isPlaying) Console.WriteLine("[audio] " + gameObject.name + " stop");
			playing = false;
		}

		void Announce()
		{
			announced = true;
			Console.WriteLine("[audio] " + gameObject.name + " " + clip.name);
		}

		// once a frame, by the host: play-on-awake for new live sources, and the start of delayed clips
		internal static void Tick()
		{
			foreach (AudioSource s in waiting.ToArray())
			{
				if (s.destroyed || (object)s.gameObject == null || s.gameObject.isAsset) { waiting.Remove(s); continue; }
				if (!s.awake && s.enabled && s.gameObject.activeInHierarchy)
				{
					s.awake = true;
					if (s.playOnAwake) s.Play();
				}
				if (s.playing && !s.announced && s.clip != null && Time.time >= s.startTime) s.Announce();
				if (s.awake && (s.announced || !s.playing)) waiting.Remove(s);
			}
		}
	}
}
