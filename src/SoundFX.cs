using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays its clip at a target after its delay, on an AudioSource borrowed from AudioSourceFactory
/// and given back once the clip has ended.
/// </summary>
public class SoundFX : FX {

	public AudioClip clip;

	// Every play waits the same delay, so the Invokes come due in the order the targets were queued.
	private Queue<Transform> waitingTargets = new Queue<Transform>();
	private List<AudioSource> playingSources = new List<AudioSource>();

	public override void play() {
		play(target);
	}

	public void play(Transform target) {
		waitingTargets.Enqueue(target);
		Invoke("playAfterDelay", delay);
	}

	private void playAfterDelay() {
		Transform at = waitingTargets.Dequeue();

		AudioSource source = AudioSourceFactory.instance.getItem();
		source.transform.position = (at != null) ? at.position : transform.position;
		source.clip = clip;
		source.Play();

		playingSources.Add(source);
	}

	void Update() {
		for (int i = playingSources.Count - 1; i >= 0; i--) {
			if (!playingSources[i].isPlaying) {
				AudioSourceFactory.instance.returnItem(playingSources[i]);
				playingSources.RemoveAt(i);
			}
		}
	}
}
