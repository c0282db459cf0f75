using UnityEngine;

/// <summary>
/// Plays the clip on a scene object named RewardSound.
/// </summary>
public class EvenRewardPlaySound : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayRewardSound()
	{
		// Does nothing when that object or its clip is absent.
		GameObject rewardAudio = GameObject.Find("RewardSound");
				//do the play sound only if there is an object with the component audio and the sound is assigned to it		
				if (rewardAudio && rewardAudio.audio.clip)
				{
						//tell the audio to play
						rewardAudio.audio.Play();
				}
	}	
}
