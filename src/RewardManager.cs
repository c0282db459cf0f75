/*
 * Shows reward and popup screens when other code sets one of the static Push flags, which Update
 * checks in a fixed order. A gold or silver reward consumes its flag, hides the button group and
 * fades the background over 4 seconds; no other flag is read during that time. The rating and
 * feedback popups keep their flag and are shown again every frame until something clears it. When
 * no flag is set and a screen was up, everything returns to the button group.
 */
using UnityEngine;

public class RewardManager : MonoBehaviour
{
    public GameObject Background;
    public GameObject GoldenReward;
    public GameObject SilverReward;
    public GameObject BoutonGroup;
    public GameObject FeedbackPopup;
    public GameObject RatingPopup;
    /// <summary>
    /// Set from other code to request a screen. Gold and silver are cleared here; rating and
    /// feedback are not.
    /// </summary>
    public static bool PushGoldReward = false;
    public static bool PushSilverReward = false;
    public static bool PushFeedbackPopup = false;
    public static bool PushRatingPopup = false;

    /// <summary>
    /// Time.time at which the current reward started; the fade is measured from it.
    /// </summary>
    private float TimePlayed;
    private bool isRewarding = false;
    private bool isFeedback = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // For the first 4 seconds after a reward every other branch is blocked, so a flag set then
        // waits. Alpha runs from 0.75 down to 0: at 2 seconds it is (1 - 2/4) * 0.75 = 0.375.
        if (isRewarding && Time.time - TimePlayed < 4)
        {
            float alpha = 1 - (Time.time - TimePlayed) / 4;
            alpha *= 0.75f;
            Background.renderer.material.color = new Color(1, 1, 1, alpha);
        }
        else if (PushGoldReward)
        {
            TimePlayed = Time.time;
            BoutonGroup.SetActive(false);
            Background.SetActive(true);
            GoldenReward.SetActive(true);
            SilverReward.SetActive(false);
            FeedbackPopup.SetActive(false);
			RatingPopup.SetActive(false);
            // Clearing the flag makes the next frames take the fade branch instead of restarting
            // the reward.
            PushGoldReward = false;
            isRewarding = true;
        }
        else if (PushSilverReward)
        {
            TimePlayed = Time.time;
            BoutonGroup.SetActive(false);
            Background.SetActive(true);
            GoldenReward.SetActive(false);
            SilverReward.SetActive(true);
            FeedbackPopup.SetActive(false);
			RatingPopup.SetActive(false);
            PushSilverReward = false;
            isRewarding = true;
        }
        else if (PushRatingPopup)
        {
            // Checked before feedback, so when both flags are set the rating popup wins. Its flag
            // stays set, so this branch runs every frame with the background at 0.75 alpha.
            BoutonGroup.SetActive(false);
            Background.SetActive(true);
            GoldenReward.SetActive(false);
            SilverReward.SetActive(false);
            FeedbackPopup.SetActive(false);
			RatingPopup.SetActive(true);
            Background.renderer.material.color = new Color(1, 1, 1, 0.75f);
            isFeedback = true;
        }
        else if (PushFeedbackPopup)
        {
            BoutonGroup.SetActive(false);
            Background.SetActive(true);
            GoldenReward.SetActive(false);
            SilverReward.SetActive(false);
            FeedbackPopup.SetActive(true);
			RatingPopup.SetActive(false);
            Background.renderer.material.color = new Color(1, 1, 1, 0.75f);
            isFeedback = true;
        }
        else
        {
            // This branch runs once a reward's 4 seconds have passed or a popup flag has been
            // cleared. It restores the buttons and hides every overlay, and does nothing when no
            // screen is up.
            if (isRewarding || isFeedback)
            {
                TimePlayed = 0;
                BoutonGroup.SetActive(true);
                Background.SetActive(false);
                GoldenReward.SetActive(false);
                SilverReward.SetActive(false);
                RatingPopup.SetActive(false);
                FeedbackPopup.SetActive(false);
                isRewarding = false;
                isFeedback = false;
            }
        }
    }
}
