using UnityEngine;

/// <summary>
/// Base for effects that FXManager.playCustom finds by the target they are bound to.
/// </summary>
public class FX : MonoBehaviour {
	
	public Transform target;
	public float delay = 0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public virtual void play() {
		
	}
	
	
}
