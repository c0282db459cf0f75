/*
 * One tap zone of the end-game feedback or rating popup, with HitId choosing its behaviour. Start
 * logs a "Show" analytics event for the feedback and rating zones, but not for the background. A
 * pick on the feedback or rating zone logs the click, opens the matching web page, clears the
 * RewardManager flag that shows that popup and saves a Clicked flag. A background tap closes one
 * popup per tap.
 */
using UnityEngine;

public class FeedbackPopup : Pickable {
	public enum FEEDBACK_POPUP_HITZONE
	{
		Facebook,
		Background,
		Rating
	}
	
	public FEEDBACK_POPUP_HITZONE HitId;

	// Use this for initialization
	void Start () {
		if ( HitId == FEEDBACK_POPUP_HITZONE.Facebook )
		{
			GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "EndGameFeedbackPopup", "Show", 1);
		}
		else if ( HitId == FEEDBACK_POPUP_HITZONE.Rating )
		{
			GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "EndGameRatingPopup", "Show", 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void onPick ()
	{
			if ( HitId == FEEDBACK_POPUP_HITZONE.Facebook )
			{
				GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "EndGameFeedbackPopup", "GotoFacebook", 1);
				
				Application.OpenURL("https://www.facebook.com/pages/Draw-Cowboy/FACEBOOK_PAGE_ID");
				RewardManager.PushFeedbackPopup = false;
				// Saved as clicked; ResetSave in CheatResetSave sets it back to 0.
				PlayerPrefs.SetInt("ClickedFeedback", 1 );
				
			}
			else if ( HitId == FEEDBACK_POPUP_HITZONE.Background )
			{
				// When both flags are set, the first tap clears the rating popup and a second tap
				// clears the feedback popup.
				if ( RewardManager.PushRatingPopup == true )
					RewardManager.PushRatingPopup = false;
				
				else if ( RewardManager.PushFeedbackPopup == true )
					RewardManager.PushFeedbackPopup = false;
			}
			else if ( HitId == FEEDBACK_POPUP_HITZONE.Rating )
			{
				GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "EndGameRatingPopup", "GotoRating", 1);
				Application.OpenURL("https://play.google.com/store/apps/details?id=ANDROID_APP_ID");
				RewardManager.PushRatingPopup = false;
				PlayerPrefs.SetInt("ClickedRating", 1 );
			}
	}
}
