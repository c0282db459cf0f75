/*
 * Provides helpers for a scripted loading-screen drawing. They toggle pencil trails, move a pencil
 * between PencilHolder and the scene root, and drive the enemy named "Enemy 1", which Start finds
 * once.
 */
using UnityEngine;

public class loadingScreenDrawing : MonoBehaviour
{
	GameObject enemy;

	public void Start()
	{
		DesactivateTrail("Pencil2");
		enemy = GameObject.Find("Enemy 1");
	}
		
	public void ActivateTrail(string name)
	{
		TrailRenderer child = transform.FindChild("PencilHolder/"+name).GetComponent<TrailRenderer>();
		// An infinite trail time keeps every drawn point, while the zero time set in
		// DesactivateTrail clears the trail.
		child.time = Mathf.Infinity;
	}
	
	public void DesactivateTrail(string name)
	{
		TrailRenderer child = transform.FindChild("PencilHolder/"+name).GetComponent<TrailRenderer>();
		child.time = 0;
	}
	
	public void RemoveFromParent(string name)
	{
		Transform child = transform.FindChild("PencilHolder/"+name);
		child.parent = null;
	}
	
	public void RetrieveParent(string name)
	{
		// Finds the pencil by global name, so the name must match a unique scene object, then
		// reattaches it and zeroes its local position.
		GameObject child = GameObject.Find(name);
		child.transform.parent = transform.FindChild("PencilHolder").transform;

		transform.FindChild("PencilHolder/"+name).transform.localPosition = Vector3.zero;
	}

	public void SpawnEnemy()
	{
		enemy.transform.FindChild("Visual").animation.Play("Enemy1_Shoot");
		enemy.transform.FindChild("symbolParent").gameObject.SetActiveRecursively(true);
	}
	
	public void KillEnemy()
	{
		enemy.transform.FindChild("Visual").animation.Play("Enemy1_Death");
		enemy.transform.FindChild("symbolParent").gameObject.SetActiveRecursively(false);
	}
	
	public void HideEnemy()
	{
		// Hides the three part renderers while leaving the enemy active; UnHideEnemy re-enables
		// them.
		enemy.transform.FindChild("Visual/parent_bottom/bottom").renderer.enabled = false;
		enemy.transform.FindChild("Visual/parent_middle/middle").renderer.enabled = false;
		enemy.transform.FindChild("Visual/parent_top/top").renderer.enabled = false;
	}
	
	public void UnHideEnemy()
	{
		enemy.transform.FindChild("Visual/parent_bottom/bottom").renderer.enabled = true;
		enemy.transform.FindChild("Visual/parent_middle/middle").renderer.enabled = true;
		enemy.transform.FindChild("Visual/parent_top/top").renderer.enabled = true;
	}
}
