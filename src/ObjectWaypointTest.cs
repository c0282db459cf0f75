using UnityEngine;

public class ObjectWaypointTest : MonoBehaviour 
{
	public ObjectWaypoint startWaypoint;
	
	// Use this for initialization
	void Start () 
	{
		// Runs the waypoint on this object at start; startWaypoint must be assigned.
		startWaypoint.play(transform);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
