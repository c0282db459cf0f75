/*
 * Slides a top and a bottom bar in and out of view with iTween and scales both bars up on request.
 * Waypoints reach it through the static instance set in Awake, and the hidden flag records which
 * way the last hide or show moved them.
 */
using UnityEngine;

public class BlackBars : MonoBehaviour {
	
	public static BlackBars instance;
	
	private float blackBarOffset;
	
	public Transform blackBarTop;
	public Transform blackBarBottom;
	
	public bool hidden = false;
	
	private void Awake() {
		instance = this;
		
		// Half the top bar's height, assumed to match the bottom bar. Hide puts each bar's centre
		// this far outside the 0 and 1 edges, and show puts it this far inside them.
		blackBarOffset = blackBarTop.localScale.y / 2f;
	}
	
	public void hide() {
		hidden = true;
		// Stopping running tweens first keeps an unfinished show or hide from fighting this move.
		iTween.Stop(blackBarTop.gameObject);
		iTween.Stop(blackBarBottom.gameObject);
		iTween.MoveTo(blackBarTop.gameObject, iTween.Hash("position", new Vector3(0.5f, 1f + blackBarOffset, 0f), "delay", 0.01f));
		iTween.MoveTo(blackBarBottom.gameObject, iTween.Hash("position", new Vector3(0.5f, 0f - blackBarOffset, 0f), "delay", 0.01f));
	}
	
	public void show() {
		hidden = false;
		iTween.Stop(blackBarTop.gameObject);
		iTween.Stop(blackBarBottom.gameObject);
		iTween.MoveTo(blackBarTop.gameObject, iTween.Hash("position", new Vector3(0.5f, 1f - blackBarOffset, 0f), "delay", 0.01f));
		iTween.MoveTo(blackBarBottom.gameObject, iTween.Hash("position", new Vector3(0.5f, 0f + blackBarOffset, 0f), "delay", 0.01f));
	}
	
	public void fullScreen() {
			 // Doubles both bars' height over three seconds after a 1.5 second delay. It leaves
			 // hidden unchanged and does not stop other tweens.
			 iTween.ScaleTo(blackBarBottom.gameObject, iTween.Hash("scale", new Vector3(1, 2 , 1), "delay", 1.5f, "time", 3));
			 iTween.ScaleTo(blackBarTop.gameObject, iTween.Hash("scale", new Vector3(1, 2 , 1), "delay", 1.5f, "time", 3));
	}
}
