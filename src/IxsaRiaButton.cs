/*
 * Menu buttons keyed by ButtonID. When the -1 exit button starts, it resets a shared click
 * counter; when picked, it logs the count and loads scene 0. IDs 1 to 3 open store pages or a web
 * page, each logging the running count.
 */
using UnityEngine;

public class IxsaRiaButton : Pickable
{
    public int ButtonID;
    /// <summary>
    /// Static, so picks on every button add up to one count per visit.
    /// </summary>
    private static int mClicked = 0;



    #region Start/Update routine
    // Start is called once
    void Start ()
    {
        if (ButtonID == -1)
        {
            mClicked = 0;
            GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "IxsaRia", "Enter", 1);
        }
    }
    #endregion

    void ButtonClickSound()
    {
        GameObject clickButtonSound = GameObject.Find("ButtonClick");
        if (clickButtonSound && clickButtonSound.audio.clip)
        {
            clickButtonSound.audio.Play();
        }
    }

    #region Pickable

    public override void onPick()
    {
        ButtonClickSound();
        if (ButtonID != -1)
        {
            // Any ID other than -1 counts, even one with no action.
            mClicked++;

            if (ButtonID == 1)
            {
                GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "IxsaRia", "NunClicked", mClicked);
                // Go See AppStore - NUN
                Application.OpenURL("market://details?id=com.example.NunAttack");
            }
            else if (ButtonID == 2)
            {
                GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "IxsaRia", "SpaceShooterClicked", mClicked);
                // Go See AppStore - Space Shooter
                Application.OpenURL("market://details?id=com.example.android.SpaceShooter");
            }
            else if (ButtonID == 3)
            {
                GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "IxsaRia", "GotoFacebook", mClicked);
                Application.OpenURL("https://community.example/draw-game");
            }
        }
        else
        {
            GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "IxsaRia", "Exit", mClicked);
            // Back To Game
            Application.LoadLevel(0);
        }
    }
    #endregion
}
