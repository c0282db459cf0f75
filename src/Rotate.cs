using UnityEngine;

public class Rotate : MonoBehaviour {
	
	public Vector3 speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is degrees per second on each axis; deltaTime keeps it frame-rate independent.
		transform.Rotate(speed * Time.deltaTime);
	}
}
