/*
 * Gives the camera head an idle looking-around motion. Each step picks a random local rotation
 * from the active settings and tweens to it, and iTween's oncomplete calls doHeadLook again, so
 * the loop runs until disable clears enabled. play selects which of three settings sets drives the
 * loop.
 */
using UnityEngine;

public class HeadLook : MonoBehaviour {
	
	[System.Serializable]
	public class HeadLookSettings {
		[System.Serializable]
		public class Range {
			public float minimum = 1f;
			public float maximum = 2f;
		}
		[System.Serializable]
		public class OrientationWeight {
			public float horizontalOnly = 3f;
			public float verticalOnly = 1f;
			public float both = 2f;
		}
		
		public Range delay;
		public Range horizontalAngle;
		public Range verticalAngle;
		public OrientationWeight orientationWeights;
		
		public float lookAtDuration = 1f;
		public iTween.EaseType lookAtEaseType;
	}
	
	public HeadLookSettings normalSettings;
	public HeadLookSettings nervousSettings;
	public HeadLookSettings frightenedSettings;
	
	[HideInInspector]
	private HeadLookSettings currentSettings;

	void Start () {}
	
	/// <summary>
	/// Any value other than Frightened or Nervous falls back to the normal settings.
	/// </summary>
	public void play (HeadLookSettingsEnum settings) {
		switch (settings) {
			case HeadLookSettingsEnum.Frightened : 
				currentSettings = frightenedSettings;
				break;
			case HeadLookSettingsEnum.Nervous : 
				currentSettings = nervousSettings;
				break;
			default : 
				currentSettings = normalSettings;
				break;			
		}
		doHeadLook();
	}
	
	private void doHeadLook () {		
		
		// After disable clears enabled, the next oncomplete stops here and the loop ends.
		if (!enabled) { return; }
		
		// Weighted pick. With the defaults the total is 6, so a roll of 2.5 turns sideways, 3.5
		// turns vertically and 5 turns both ways.
		float total = currentSettings.orientationWeights.horizontalOnly + currentSettings.orientationWeights.verticalOnly + currentSettings.orientationWeights.both;
		float result = UnityEngine.Random.Range(0f, total);
		Vector3 newAngle = Vector3.zero;
				
		if (result <= currentSettings.orientationWeights.horizontalOnly) {
			// The magnitude comes from the range and its sign is flipped with even odds, so the
			// head looks either way.
			newAngle = new Vector3(0f, Random.Range(currentSettings.horizontalAngle.minimum, currentSettings.horizontalAngle.maximum) * (Random.value > 0.5f ? 1 : -1), 0f);
		} else if (result <= currentSettings.orientationWeights.horizontalOnly + currentSettings.orientationWeights.verticalOnly) {
			newAngle = new Vector3(Random.Range(currentSettings.verticalAngle.minimum, currentSettings.verticalAngle.maximum) * (Random.value > 0.5f ? 1 : -1), 0f, 0f);
		} else {
			newAngle = new Vector3(Random.Range(currentSettings.verticalAngle.minimum, currentSettings.verticalAngle.maximum) * (Random.value > 0.5f ? 1 : -1), Random.Range(currentSettings.horizontalAngle.minimum, currentSettings.horizontalAngle.maximum) * (Random.value > 0.5f ? 1 : -1), 0f);
		}
		
	    // oncomplete re-enters this method, so each finished turn schedules the next one after a
	    // random delay.
	    iTween.RotateTo(gameObject, iTween.Hash(
			"rotation", newAngle, 
			"delay", UnityEngine.Random.Range(currentSettings.delay.minimum, currentSettings.delay.maximum), 
			"oncomplete", "doHeadLook",
			"islocal", true,
			"time", currentSettings.lookAtDuration, 
			"easeType", currentSettings.lookAtEaseType));
	}
	
	/// <summary>
	/// Stops the loop and eases the head back to its neutral local rotation. currentSettings must
	/// already have been set by play.
	/// </summary>
	public void disable () {
		enabled = false;
		
		iTween.Stop(gameObject);		
	    iTween.RotateTo(gameObject, iTween.Hash(
			"rotation", Vector3.zero, 			
			"islocal", true,
			"time", currentSettings.lookAtDuration,
			"easeType", currentSettings.lookAtEaseType));
	}
	
	void OnDisable () {}
}
