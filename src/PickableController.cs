/*
 * Treats a short left-button press as a click and raycasts from the main camera to pick a
 * Pickable.
 */
using UnityEngine;

public class PickableController : MonoBehaviour 
{
	private float lastButtonDownTime = 0;
	
	public float clickMaxDuration = 0.5f;

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			lastButtonDownTime = Time.time;
		}
		
		// With the default 0.5 s, a 0.3 s hold counts as a click and a 0.6 s hold does not.
		if(Input.GetMouseButtonUp(0) && (Time.time - lastButtonDownTime < clickMaxDuration))
		{
			Ray ray= Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, 300f, 1<<12))
			{
				hit.transform.GetComponent<Pickable>().onPick();
			}
		}
	}
}
