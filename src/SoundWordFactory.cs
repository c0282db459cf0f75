using UnityEngine;

public partial class SoundWordFactory : MonoBehaviour {
	
	public SoundWord itemSoundWordIsNeeded;
	
	// Update is called once per frame
	void Update () {
	
	}
}
