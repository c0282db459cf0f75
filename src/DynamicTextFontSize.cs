using UnityEngine;

public class DynamicTextFontSize : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
			// Scales the font set for a 480-pixel-tall screen, e.g. 20 becomes 40 at 960 pixels.
			guiText.fontSize = (int)(guiText.fontSize/480.0f * Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
