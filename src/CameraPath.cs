/*
 * Runs a linked chain of waypoints. play starts at startWaypoint, each waypoint calls
 * onWaypointEnd to advance to nextWaypoint, and a null waypoint ends the path and starts nextPath
 * if one is set. The static fields hold the waypoint in progress and the player's life count when
 * it began.
 */
using UnityEngine;

public class CameraPath : MonoBehaviour {
	
	public CameraPath nextPath;
	public Waypoint currentWaypoint;
	public static Waypoint mCurrentWayPoint = null;
	public Waypoint startWaypoint;
	
	public static int mCurrentWayPointLife;
	public static bool PostInstruction;
	
	public void play () {
		currentWaypoint = startWaypoint;
		
		mCurrentWayPoint = currentWaypoint;
		mCurrentWayPointLife = Life.instance.currentLife;
		
		playCurrentWaypoint();
			
		// Seconds since loading began, truncated. PostInstruction is static and never reset here,
		// so this is sent only on the first play in the process.
		int loadingTime = (int)(Time.time - loadingManager.StartLoadingTime);
			
		if (!PostInstruction)
		{
			GoogleAnalyticsHelper.LogEvent("Progress","Progress","Instruction","Post",loadingTime);
			PostInstruction = true;
		}
	}
	
	public void onWaypointEnd () {
		currentWaypoint = currentWaypoint.nextWaypoint;
		
		mCurrentWayPoint = currentWaypoint;
		mCurrentWayPointLife = Life.instance.currentLife;
		
		playCurrentWaypoint();
	}
	
	public void playCurrentWaypoint () {	
		if (currentWaypoint) {
			currentWaypoint.play();
		} else {
			onEnd();
		}
	}
	
	public void playCurrentWaypointInstantly () {
		if (currentWaypoint) {
			currentWaypoint.playInstantly();
		} else {
			onEnd();
		}
	}
	
	/// <summary>
	/// With no nextPath the chain simply stops.
	/// </summary>
	public void onEnd () {
		if (nextPath) {
			nextPath.play();
		}
	}
}
