/*
 * Sets up the title screen and its chapter button. Awake resets Game.skipToChapter to 1, and Start
 * configures analytics and enables the start or shop camera from the static IsStarting flag. A
 * pick swaps the button group for the mission selector. The static flags keep their values across
 * scene loads within a run.
 */
using UnityEngine;
using System.Collections;

public class TitleScreen : Pickable
{
	public static bool IsStarting = true;
	public static bool IsFirstLoad = true;
	
	public Camera CamStart;
	public Camera CamShop;
	
	public bool isLoading;
	public Texture2D loadingTexture;
	public int speed = 100;
	
	public static bool IsChoosingChapters;
	public GameObject MissionSelector;
	public GameObject ButtonGroup;
	
	void Awake()
	{
		Game.skipToChapter = 1;
	}
	
	void Start () 
	{
		if( IsStarting )
		{
    		GoogleAnalyticsHelper.Settings("UA-XXXXXXXX-X", "http://proto_ip.analytics.example");
			
			// Clearing IsFirstLoad here means the page view and the LaunchCount increment happen
			// once per run. The stored count plus one is saved and logged, so 4 becomes 5.
			if( IsFirstLoad )
			{
    			GoogleAnalyticsHelper.LogPage("TitleScreen");
				
				IsFirstLoad = false;
	   			int launchCount = PlayerPrefs.GetInt( "LaunchCount", 0 );
				launchCount++;
				PlayerPrefs.SetInt( "LaunchCount", launchCount );
    			GoogleAnalyticsHelper.LogEvent("Progress" ,  "Progress" ,  "Launch" ,  "TitleScreen" ,  launchCount );
			}
		}
		
		if( CamStart ) 
			CamStart.enabled = IsStarting;

		if( CamShop ) 
			CamShop.enabled = !IsStarting;
	}
	
	void ButtonClickSound()
	{
		GameObject outputSpeaker = GameObject.Find("ButtonClick");
		if( outputSpeaker && outputSpeaker.audio.clip ) 
			outputSpeaker.audio.Play();		
	}
 	
	public override void onPick()
	{
		ButtonClickSound();
		MissionSelector.SetActive(true);
		ButtonGroup.SetActive(false);
	}
		
	// Update is called once per frame
	void Update () 
	{
   		if (isLoading)
		{
	        transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
		}
	}
    
	IEnumerator LoadMainGame()
	{
		iTween.Stop();
		AsyncOperation async = Application.LoadLevelAsync(1);				    	
		while (!async.isDone) 
		{
			yield return 0;
		}
	}
}
