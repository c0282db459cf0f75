/*
 * Shows the integer stored under the EndGame preference, or 0 if none, as the mission rank on
 * start and on every enable.
 */
using UnityEngine;

public class SetMissionRankLevel : MonoBehaviour
{

	void Start()
	{
        int rankLevel = PlayerPrefs.GetInt("EndGame", 0);
        guiText.text = "Mission rank: " + rankLevel;
	}

    void OnEnable()
	{
        int rankLevel = PlayerPrefs.GetInt("EndGame", 0);
        guiText.text = "Mission rank: " + rankLevel;
	}

	void Update()
	{

	}
}
