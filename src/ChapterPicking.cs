/*
 * Drives the two chapter-screen buttons. EnterGame starts an asynchronous load of scene index 1,
 * either on a short tap detected in Update or through onPick. Back shows the button group again
 * and hides the mission selector. Both EnterGame paths destroy the collider before loading, and
 * the tap test needs a collider, so it fires at most once.
 */
using UnityEngine;
using System.Collections;

public class ChapterPicking : Pickable
{
	public enum CHAPTER_BUTTON_IDS  {  Back = 0, EnterGame,  };
	
	public CHAPTER_BUTTON_IDS ID = CHAPTER_BUTTON_IDS.EnterGame;
	
	public GameObject MissionSelector;
	public GameObject ButtonGroup;
	public GameObject LoadingSymbol;
	  
	private float mHitTime;
	private Vector3 mHitPos;
	
	void Awake()
	{
	}
	
	void Start () 
	{
		
	}
	
	
	void ButtonClickSound()
	{
		GameObject outputSpeaker = GameObject.Find("ButtonClick");
		if( outputSpeaker && outputSpeaker.audio.clip ) 
			outputSpeaker.audio.Play();		
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch( ID )
		{
		
		case CHAPTER_BUTTON_IDS.EnterGame :
			// on Android & iOS detect MouseButtonDown and then check if up
			if (Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)) 
			{
				// mHitPos and mHitTime hold the press position and time here, then are overwritten
				// with the deltas on release. For example, a press at (100,200) at 5.0 s and a
				// release at (110,205) at 5.2 s give a 0.2 s tap of about 11 pixels, which passes
				// both limits.
				mHitPos = Input.mousePosition;
				mHitTime = Time.time;
			}								
			
			if (Input.GetMouseButtonUp(0) && collider && guiTexture.HitTest(Input.mousePosition))
			{
				mHitPos = mHitPos - Input.mousePosition;
				mHitTime = Time.time - mHitTime;
				
				if( mHitTime < 0.3f && mHitPos.magnitude < 25.0f )  
				{
					LoadingSymbol.renderer.enabled = true;
					Destroy(collider);
					StartCoroutine("LoadMainGame");
			
					// Stats
					GoogleAnalyticsHelper.LogEvent( "Progress", "Progress",  "StartGame" ,  "StartGame" ,  0 );
				}
			}
			break;
		}
	}
	
	public override void onPick()
	{
		ButtonClickSound();
		
		switch( ID )
		{
		
		case CHAPTER_BUTTON_IDS.EnterGame :
			Destroy(collider);
			StartCoroutine("LoadMainGame");
			
			// Stats
			GoogleAnalyticsHelper.LogEvent( "Progress", "Progress",  "StartGame" ,  "StartGame" ,  0 );
			break;
		
		case CHAPTER_BUTTON_IDS.Back :
			ButtonGroup.SetActive(true);
			MissionSelector.SetActive(false);
			break;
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
