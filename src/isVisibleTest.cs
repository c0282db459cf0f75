using UnityEngine;

public class isVisibleTest : MonoBehaviour {
	public bool isVisible;
	
	// Update is called once per frame
	void Update () {
		// Copied each frame so renderer visibility can be watched in the inspector.
		isVisible = renderer.isVisible;
	}
}
