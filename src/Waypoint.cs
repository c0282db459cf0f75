/*
 * A camera stop on a path. play turns and moves the camera here, and when the move completes
 * iTween calls playCurrentEvent, which runs the events in order. A fight event hands off to
 * CameraController and resumes through onEventEnd when the fight exits; other events schedule
 * onEventEnd after their duration. After the last event the waypoint waits its own duration and
 * tells the parent CameraPath to advance, so each waypoint must be a child of a CameraPath.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Waypoint : MonoBehaviour {	

	[System.Serializable]
	public class WaypointEvent {
		public Transform lookAtTarget;
		public float lookAtSpeed = 1f;
		public float duration;
		public Transform fight;
		public ScriptedEvent scriptedEvent;
		public bool hideBlackBars;
		public EnemyChameleon CameleonToActivate;
		
		public void play(Waypoint waypoint) {
			
			if (hideBlackBars && !BlackBars.instance.hidden)
			{
				BlackBars.instance.hide();
			}
			
			if (CameleonToActivate != null)
				CameleonToActivate.alwaysShown =true;
			
			if (fight) {
				CameraController.instance.doFight(waypoint, fight);
			} else {
				if (scriptedEvent) {
					scriptedEvent.play();
				}
				// Non-fight events advance after duration seconds, so any scripted event runs
				// during that wait.
				waypoint.Invoke("onEventEnd", duration);
			}
		}
	}
	
	public Waypoint nextWaypoint;
	public Transform lookAtTarget;
	public float moveSpeed = 1f;
	public float lookAtSpeed = 1f;
	public iTween.EaseType moveEaseType = iTween.EaseType.easeInOutSine;
	public float duration;
	public HeadLookSettingsEnum headLookSettings;
	public bool hideBlackBars;
	public bool lockToCharacterHeight;
	
	public WaypointEvent[] events;
	
	public bool walkAudioEnabled = true;
	
	private int currentEventIndex;
	
	private Waypoint previousWaypoint;
	
	// Event Handler's lists
	public delegate void WaypointPlay(Waypoint waypoint);
	public static event WaypointPlay onWaypointPlay;
	
	void Awake() {
		if (nextWaypoint) {
			nextWaypoint.previousWaypoint = this;
		}
	}
	
	void Update() {
		// Runs only in the editor because of ExecuteInEditMode, snapping the waypoint to ground
		// height plus character height while it is placed.
		if (!Application.isPlaying && lockToCharacterHeight && Game.LOCK_ENABLED) {
			lockYPosition();
		}
	}
	
	private void lockYPosition() {
		RaycastHit hit;
		// Casting down from 100 units above finds the ground even when the waypoint sits below it.
		if (Physics.Raycast(transform.position + Vector3.up * 100, -Vector3.up, out hit)) {
			CameraController cameraController = FindObjectOfType(typeof(CameraController)) as CameraController;
			transform.position = new Vector3(transform.position.x, hit.point.y + cameraController.characterHeight, transform.position.z);
		}
	}
	
	private void lockEnemyLookAt() {
		// Marked enemies face this waypoint with pitch zeroed, so they turn only around the
		// vertical axis.
		foreach (Enemy enemy in events[currentEventIndex].fight.GetComponentsInChildren<Enemy>()) {
			if (enemy.lockLookAtWaypoint) {
				enemy.transform.LookAt(transform);
				Vector3 rotation = enemy.transform.rotation.eulerAngles;
				enemy.transform.rotation = Quaternion.Euler(0f, rotation.y, rotation.z);
			}
		}
	}
	
	public void playCurrentEvent() {        
	    // An index past the end means every event has run. An empty list goes straight to onEnd.
	    if (currentEventIndex < events.Length) {
			if (events[currentEventIndex].fight) {
				lockEnemyLookAt();
			}
			events[currentEventIndex].play(this);

			if (events[currentEventIndex].lookAtTarget) {
			    CameraController.instance.lookAt(events[currentEventIndex].lookAtTarget.position, events[currentEventIndex].lookAtSpeed);
			}
	    } else {
	       onEnd();
	    }
	}
	
	public virtual void play() {	
		
		if (hideBlackBars && !BlackBars.instance.hidden)
		{
			BlackBars.instance.hide();
		}
			    
		currentEventIndex = 0;
	    
	    if (lookAtTarget) {
     		CameraController.instance.lookAt(lookAtTarget.position, lookAtSpeed);
	    } else {
			CameraController.instance.lookAt(transform.rotation, lookAtSpeed);
	    }

		// playCurrentEvent is named as the iTween completion callback, so the events start only
		// after the move arrives.
		CameraController.instance.moveTo(this.transform, this, "playCurrentEvent", moveEaseType, headLookSettings);
		FXManager.instance.playCustom(this.transform);
		
		if (walkAudioEnabled != WalkCamera.instance.walkAudioEnabled) {
			WalkCamera.instance.walkAudioEnabled = walkAudioEnabled;
		}
		
	    if (onWaypointPlay != null) {
	        onWaypointPlay(this);
	    }
	}
	
	public void playInstantly() {
		CameraController.instance.goTo(this);
		// Snaps the camera here at once and runs the normal play two seconds later.
		Invoke("play", 2f);
	}
	
	public void onEventEnd() {
    	// The bounds check guards a call arriving after the last event. Bars hidden by this event
    	// come back only if they are still hidden.
    	if (currentEventIndex < events.Length && events[currentEventIndex].hideBlackBars && BlackBars.instance.hidden) {
    		BlackBars.instance.show();
    	}
		
		currentEventIndex++;
		playCurrentEvent();
	}
	
	private void onEnd() {    
		// Waits this waypoint's duration before the parent path moves on.
		Invoke("onEndWithDelay", duration);
	}
	
	private void onEndWithDelay() {
    	if (hideBlackBars && BlackBars.instance.hidden) {
    		BlackBars.instance.show();
    	}
		
	    transform.parent.GetComponent<CameraPath>().onWaypointEnd();
	}

	void OnDrawGizmos() {        
		if (nextWaypoint) {
	        // Next waypoint
	        Gizmos.color = Color.blue;
			Utils.drawLineArrow(transform.position, nextWaypoint.transform.position);

			// next waypoint -> look at
	        if (nextWaypoint.lookAtTarget) {
		        Gizmos.color = Color.green;
		        Gizmos.DrawLine(transform.position + (nextWaypoint.transform.position - transform.position) * 0.5f, nextWaypoint.lookAtTarget.position);
	        }
		}
	
		for (int i = 0; i < events.Length; i += 1) {
			if (events[i].lookAtTarget) {
		        Gizmos.color = events[i].fight ? Color.red : Color.green;
		        Gizmos.DrawLine(transform.position, events[i].lookAtTarget.position);
		    }
	    }
	}
}
