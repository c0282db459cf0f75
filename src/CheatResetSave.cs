/*
 * Hidden cheat button: each pick increments a counter that this instance never resets, and the
 * action chosen by OptionType fires once, when the counter exactly hits its threshold. A ResetSave
 * instance wipes saved progress on the fifteenth pick, and an AdvanceLevel instance records one
 * more finished game and restarts at scene 0 on the twenty-fifth.
 */
using UnityEngine;

public class CheatResetSave : Pickable {

	public enum CHEAT_TYPE
	{
		AdvanceLevel,
		ResetSave,
	}

	public CHEAT_TYPE OptionType;
	private int mPickCount = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void onPick ()
	{
		mPickCount++;
		if (mPickCount == 15)
		{
			if (OptionType == CHEAT_TYPE.ResetSave)
				ResetSave();
		}
		
		if (mPickCount == 25)
		{
			if (OptionType == CHEAT_TYPE.AdvanceLevel)
				AdvanceLevel();
		}
	}

	private void AdvanceLevel()
	{
		// Hiding the renderer is the only visible sign that the cheat fired.
		renderer.enabled = false;

		RewardManager.PushGoldReward = true;

		int endGames = PlayerPrefs.GetInt("EndGame", 0);
		endGames++;
		PlayerPrefs.SetInt("EndGame", endGames);

		Application.LoadLevel(0);
	}

	private void ResetSave()
	{
		renderer.enabled = false;

		PlayerPrefs.SetInt("LaunchCount", 0);
		// Starts at -1 rather than 0.
		PlayerPrefs.SetInt("DeathCount", -1);
		PlayerPrefs.SetInt("EndGame", 0);

		PlayerPrefs.SetInt("TotalScore", 0);

		// The next silver threshold restarts from the base star score, not from zero.
		PlayerPrefs.SetInt("NextSilver", Game.SILVER_STAR_SCORE);

		PlayerPrefs.SetInt("ClickedFeedback", 0);
		PlayerPrefs.SetInt("PlayedChapter1", 0);
		PlayerPrefs.SetInt("PlayedChapter2", 0);
		PlayerPrefs.SetInt("PlayedChapter3", 0);

		PlayerPrefs.SetFloat("PlayTime", 0);
		PlayerPrefs.SetFloat("NextPlayTimeReport", 0);

		PlayerPrefs.SetInt("ClickedRating", 0);

		Life.DieCount = 0;

		PlayerPrefs.SetInt("Item", -1);
	}
}
