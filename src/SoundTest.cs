using UnityEngine;

public class SoundTest : MonoBehaviour 
{
	public SoundFX soundFX;

	// Use this for initialization
	void Start () 
	{
		// Plays the sound once at start; soundFX must be assigned.
		soundFX.play();
	}

}
