/*
 * The final waypoint. After the usual play it reveals the end-scene objects and adds the run's
 * time to a stored total. Twelve seconds later it logs completion, sets reward and popup flags
 * from stored counters and reloads scene 0.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaypointEnd : Waypoint {
	public Transform bossCaptured;
    public Transform damsel;
	public GameObject mTwitter;
	
	public override void play() {		
		base.play();
		bossCaptured.gameObject.SetActiveRecursively(true);
        damsel.gameObject.SetActiveRecursively(true);
		
		SaveTime();
		
		Invoke("doEnd", 12f);
		
		mTwitter.SetActive(true);
	}
	
	public void SaveTime()
	{
		float TimeSpent = Time.time - WaypointChapter.mStartTime;
		
		float totalPlayTime = PlayerPrefs.GetFloat("PlayTime",0);
		totalPlayTime += TimeSpent;
		PlayerPrefs.SetFloat("PlayTime",totalPlayTime);
		
		float lastPlayTimeReport = PlayerPrefs.GetFloat("NextPlayTimeReport",0);
		
		// Sends one report for each five-minute mark passed. With a total of 720 s and the next
		// mark at 300, it logs 5 and then 10 minutes and leaves the mark at 900.
		while (lastPlayTimeReport < totalPlayTime)
		{
			int minutes = (int)(lastPlayTimeReport/60); //60 = On send les minutes et pas les secondes
			GoogleAnalyticsHelper.LogEvent("Behavior","Behavior","PlayTime",minutes.ToString(),1);

			lastPlayTimeReport+= 5*60; // toutes les 5 minutes
			PlayerPrefs.SetFloat("NextPlayTimeReport",lastPlayTimeReport);
		}
		// Resetting the start means a later call counts only new time.
		WaypointChapter.mStartTime = Time.time;
	}
	
	private void doEnd() {
		mTwitter.SetActive(false);
		
		// Stops all running tweens before the scene reloads.
		iTween.Stop();
		
		// Log end of game
		int playerFinishedGame = PlayerPrefs.GetInt("EndGame",0);
		playerFinishedGame++;
		GoogleAnalyticsHelper.LogEvent("Progress","Progress","EndGame","EndGame",playerFinishedGame);
		PlayerPrefs.SetInt("EndGame",playerFinishedGame);
		
		//Show Gold Reward
		RewardManager.PushGoldReward = true;
		
		// Push Rating every 3 play unless clicked already
		int clickedRating = PlayerPrefs.GetInt("ClickedRating",0);
		if (clickedRating == 0) {
			int playedGameCount = PlayerPrefs.GetInt("PlayedChapter1",0);
			// The +1 offsets this check from the feedback one: a count of 2 raises the rating
			// popup and a count of 3 the feedback popup.
			if ( (playedGameCount+1) % 3 == 0)
			{
				RewardManager.PushRatingPopup = true;
			}		
		}
		
		// Push Feedback every 3 play unless clicked already
		int feedbackClicked = PlayerPrefs.GetInt("ClickedFeedback",0);
		
		if (feedbackClicked == 0)
		{
			int playedGame = PlayerPrefs.GetInt("PlayedChapter1",0);
			
			if (playedGame % 3 == 0)
			{
				RewardManager.PushFeedbackPopup = true;
			}
		}
		
		//Show Silver Reward
		int totalScore = PlayerPrefs.GetInt("TotalScore",0);
		totalScore += Game.m_realScore;
		PlayerPrefs.SetInt("TotalScore",totalScore);
		
		int nextSilver = PlayerPrefs.GetInt("NextSilver",Game.SILVER_STAR_SCORE);
		
		// The threshold rises by one SILVER_STAR_SCORE per call, so a single call grants at most
		// one silver reward even if several thresholds were passed.
		if (totalScore > nextSilver)
		{
			RewardManager.PushSilverReward = true;
			nextSilver += Game.SILVER_STAR_SCORE;
			PlayerPrefs.SetInt("NextSilver",nextSilver);
		}
		
		Application.LoadLevel(0);
	}
}
