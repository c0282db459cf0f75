/*
 * Shop screen button that picks its role from ItemID in Awake and acts on that role in onPick. ID
 * -1 is the exit button, which counts shop visits and times the stay. ID -2 sets a notice text and
 * hides the popup, -3 closes the popup and shows the main screen again, and -4 opens a web page.
 * Other IDs are items whose price label comes from ItemID crossed with a price tier. The tier is
 * held in the static ItemBase and in PlayerPrefs, so every button and every later visit uses the
 * same tier.
 */
using UnityEngine;

public class BuyButton : Pickable
{
    /// <summary>
    /// Values below zero select the control roles, 1 to 6 are priced items, and any other value
    /// leaves the price label empty.
    /// </summary>
    public int ItemID;
    public string ItemName = "default";
    public int Price = 1;
    /// <summary>
    /// Shared by all buttons; each Awake resets it to 0, and it then holds the final_val of the
    /// first item picked.
    /// </summary>
    private static int Transaction = 0;
    /// <summary>
    /// Price tier 1 to 3 shared by all buttons; 0 means it has not been loaded from PlayerPrefs
    /// yet.
    /// </summary>
    private static int ItemBase = 0;
    /// <summary>
    /// Price rounded up to whole units, for example 2 for "1.99$", and sent as the analytics value
    /// on purchase; an unknown ID or tier keeps the inspector value.
    /// </summary>
    public int final_val=1;

    public GameObject ScoreLabel;
    public GameObject PopupScreen;

    void Start()
    {
    }

    private float timeEnterShop;
    private bool wasAwake = false;
    void Awake()
    {
        // This per-instance guard makes the visit count and label setup run once per button even
        // if Awake is invoked again.
        if (wasAwake)
            return;
        wasAwake = true;

        if (ItemID == -1)
        {
            // The count of shop entries persists across sessions, so the third visit ever logs 3.
            int iVal = PlayerPrefs.GetInt("ShopEnter", 0);
            iVal++;
            PlayerPrefs.SetInt("ShopEnter", iVal);
            GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "Shop", "Enter", iVal);

            // Start time for the stay length that onPick logs when the exit button is picked.
            timeEnterShop = Time.time;
        }
        else if (ItemID == -2)
        {
            transform.parent.parent.FindChild("ScoreShadow").gameObject.guiText.fontSize = 12;
            transform.parent.parent.FindChild("ScoreShadow").gameObject.guiText.text = "Hey y'all! \n As soon as it's ready\nwe'll let you know!";
            PopupScreen.SetActive(false);
        }

        Transaction = 0;
        // Generate Item Base
        if ( (ItemBase < 1) || (ItemBase > 3) )
        {
            // Generate Random Item ID (once)
            int iB = PlayerPrefs.GetInt("Item", 0);
            if ( (iB < 1) || (iB > 3) )
            {
                // With int arguments the upper bound is excluded, so a fresh pick is 1 or 2; a
                // stored 3 still passes the range check above.
                iB = UnityEngine.Random.Range(1, 3);
                PlayerPrefs.SetInt("Item", iB);
            }
            ItemBase = iB;
        }

        // Stays empty unless both ItemID and tier match a case below.
        string valString = string.Empty;
        // Example: ItemID 5 with tier 2 gives "3.99$" and final_val 4; item 3 is the only item
        // whose first two tiers share a price.
        switch (ItemID)
        {
        case 1:
            switch (ItemBase)
            {
                case 1:
                    valString = "0.99$";
                    final_val = 1;
                    break;
                case 2:
                    valString = "1.99$";
                    final_val = 2;
                    break;
                case 3:
                    valString = "2.99$";
                    final_val = 3;
                    break;
                default:
                    break;
            }
            break;
        case 2:                    
            switch (ItemBase)
            {
                case 1:
                    valString = "0.99$";
                    final_val = 1;
                    break;
                case 2:
                    valString = "1.99$";
                    final_val = 2;
                    break;
                case 3:
                    valString = "2.99$";
                    final_val = 3;
                    break;
                default:
                    break;
            }
            break;
        case 3:
            switch (ItemBase)
            {
                case 1:
                    valString = "0.99$";
                    final_val = 1;
                    break;
                case 2:
                    valString = "0.99$";
                    final_val = 1;
                    break;
                case 3:
                    valString = "1.99$";
                    final_val = 2;
                    break;
                default:
                    break;
            }
            break;
        case 4:
            switch (ItemBase)
            {
                case 1:
                    valString = "0.99$";
                    final_val = 1;
                    break;
                case 2:
                    valString = "1.99$";
                    final_val = 2;
                    break;
                case 3:
                    valString = "2.99$";
                    final_val = 3;
                    break;
                default:
                    break;
            }
            break;
        case 5:                    
            switch (ItemBase)
            {
                case 1:
                    valString = "1.99$";
                    final_val = 2;
                    break;
                case 2:
                    valString = "3.99$";
                    final_val = 4;
                    break;
                case 3:
                    valString = "9.99$";
                    final_val = 10;
                    break;
                default:
                    break;
            }
            break;
        case 6:                    
            switch (ItemBase)
            {
                case 1:
                    valString = "1.99$";
                    final_val = 2;
                    break;
                case 2:
                    valString = "3.99$";
                    final_val = 4;
                    break;
                case 3:
                    valString = "5.99$";
                    final_val = 6;
                    break;
                default:
                    break;
            }
            break;
        }

        // Set Text
        if (ItemID > -1)
        {
            // ItemID 0 also passes this check and gets an empty label.
            ScoreLabel.transform.FindChild("Score").gameObject.guiText.text = valString;
            ScoreLabel.transform.FindChild("ScoreShadow").gameObject.guiText.text = valString;

            // Set Position
            Vector3 p = Camera.main.WorldToViewportPoint(this.transform.position);
            // A GUIText reads its position as viewport coordinates, so the button's viewport point
            // is used with the depth dropped.
            p.z = 0;
            ScoreLabel.transform.position = p;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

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
        if (ItemID == -1)
        {
            // Whole seconds since this button's Awake, truncated, so a stay of 95.7 s logs 95.
            int t = (int)(Time.time - timeEnterShop);
            GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "Shop", "Exit", t);

            // Back To Game
            Application.LoadLevel(0);
        }
        else if (ItemID == -3)
        {
            // Back To Game
            PopupScreen.SetActive(false);
            // The main screen is the label's grandparent; this reverses what an item pick hides.
            ScoreLabel.transform.parent.parent.gameObject.SetActive(true);
        }
        else if (ItemID == -4)
        {
            GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "BuyFeedbackPopup", "GotoFacebook", 1);
            Application.OpenURL("https://community.example/draw-game");
        }
        else
        {          
            // Only the first item picked after Awake sets it; later picks keep that value.
            if (Transaction == 0)
                Transaction = final_val;

            float nextPlayTime = PlayerPrefs.GetFloat("NextPlayTimeReport", 0.0f);
            // The stored value is in seconds and becomes whole minutes, so 150 gives 2.
            int nextPlayTimeMin = (int)(nextPlayTime / 60.0f);
            // Report
            GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "Buy_" + PlayerPrefs.GetInt("EndGame",0), ItemName + "_" + ItemBase, final_val);
            GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "BuyTime", "min" + nextPlayTimeMin, nextPlayTimeMin);
            // Show Popup Screen
            PopupScreen.SetActive(true);

            // Hide Main Screen
            ScoreLabel.transform.parent.parent.gameObject.SetActive(false);
        }
    }
    #endregion
}
