/*
 * Health pickup that restores life, plays an effect and destroys itself.
 */
using UnityEngine;

public class HealthPickable : Pickable 
{
	void Awake()
	{
		mIsHealth = true;
	}
	
	public override void onPick()
	{
		Life.instance.regenerate();
		
		FXManager.instance.playPickableHealth(transform);
		
		Destroy(gameObject);
		
		mConsumed = true;
	}
}
