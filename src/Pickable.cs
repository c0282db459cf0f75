/*
 * Base class for pickups tied to waypoints. While enabled it listens to Waypoint.onWaypointPlay:
 * the show waypoint turns the pickup on and the hide waypoint turns it off. For health pickups it
 * also logs whether the pickup was consumed.
 */
using UnityEngine;

public class Pickable : MonoBehaviour 
{	
	public Waypoint showWaypoint;
	public Waypoint hideWaypoint;	
	
	protected bool mConsumed;
	protected bool mIsHealth;
	protected bool mShouldPick;
	
	// Use this for initialization
	void Start () 
	{	
		// Without a show waypoint the pickup is never hidden here and stays usable from the start.
		if(showWaypoint)
		{
			deactivate();
		}
	}
	
	public virtual void onPick()
	{

	}
	
	void activate()
	{
		collider.enabled = true;
		renderer.enabled = true;
				
		foreach(ParticleSystem fx in transform.GetComponentsInChildren<ParticleSystem>())
		{
			fx.enableEmission = true;
		}
	}
	
	void deactivate()
	{
		collider.enabled = false;
		renderer.enabled = false;
				
		foreach(ParticleSystem fx in transform.GetComponentsInChildren<ParticleSystem>())
		{
			fx.enableEmission = false;
		}
	}
	
	private void onWaypointPlay(Waypoint waypoint)
	{	
		if(waypoint == showWaypoint)
		{
			activate();
			
			if(mIsHealth)
			{
				// Only potions shown while life is below MAX_LIFE are tracked, so analytics count
				// only pickups the player could use.
				if(Life.instance.currentLife < Life.MAX_LIFE)
				{
					mShouldPick = true;
				}
			}
		}
		
		if(waypoint == hideWaypoint)
		{
			if(mShouldPick)
			{
				// The logged name comes from the parent object, so a tracked pickup needs a
				// parent.
				string pickableName = transform.parent.gameObject.name;
				
				if(mConsumed)
				{
					GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "HealthPotion_" + pickableName, "Picked", 1);
				}
				else
				{
					GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "HealthPotion_" + pickableName, "NotPicked", 1);
				}		
			}			
		
			deactivate();
		}
	}
		
	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps disabled pickups from reacting.
		Waypoint.onWaypointPlay += onWaypointPlay;
	}
	
		
	void OnDisable()
	{
		Waypoint.onWaypointPlay -= onWaypointPlay;
	}	
}
