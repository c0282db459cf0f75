/*
 * Plays like any waypoint, then deactivates the boss object and all its children.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaypointHideBoss : Waypoint {
	public Transform boss;
	
	public override void play() {		
		base.play();
		boss.gameObject.SetActiveRecursively(false);
	}
}
