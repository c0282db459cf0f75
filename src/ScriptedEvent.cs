/*
 * Keeps an object hidden until a delayed play shows it, optionally sends it along an object
 * waypoint, and plays its animation. destroyAfterAnimation removes it when destroyAfterMove is
 * set.
 */
using UnityEngine;

public class ScriptedEvent : MonoBehaviour {
	
	public float delay;
	public ObjectWaypoint moveStartWaypoint;
	
	public bool hideOnStart;
	public bool destroyAfterMove;
	
	void Awake() {
		if (hideOnStart) {
			GetComponentInChildren<Renderer>().enabled = false;
		}
	}
	
	public void play() {
		// Invoke works by method name, so renaming playAfterDelay breaks this call without a
		// compile error.
		Invoke("playAfterDelay", delay);
	}

	private void playAfterDelay() {
		GetComponentInChildren<Renderer>().enabled = true;
		
		if (moveStartWaypoint) {
			moveStartWaypoint.play(transform);
		}
		
		animation.Play();		
	}
	
	private void destroyAfterAnimation() {
		if (destroyAfterMove) {
			Destroy(gameObject);
		}
	}
}
