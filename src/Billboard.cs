using UnityEngine;

public class Billboard : MonoBehaviour {

	private Transform iTransform;
	/// <summary>
	/// This field hides Behaviour.enabled, so turning it off skips rotation but Update still runs.
	/// </summary>
	public bool enabled = true;
	// Use this for initialization
	void Start () 
	{
		iTransform = transform;
		enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(enabled){
			iTransform.rotation = Camera.mainCamera.transform.rotation;
			// After copying the camera rotation, a 180° turn about up points the front at the
			// camera.
			iTransform.Rotate(Vector3.up * 180);
		}
	}
	
	public void TurnOff()
	{
		enabled = false;
	}
	
	public void TurnOn()
	{
		enabled = true;
	}
}
