/*
 * Acts as a loading and menu button whose PickerID selects the action. PickerID 1 starts loading
 * levelName on its own shortly after Awake, and 2 and 3 load scene indexes 4 and 3 when picked.
 * PickerID 4 resets saved progress, and 6 opens a prefilled Twitter post. The loading branches
 * swap in loadingTexture, remove the collider and set isLoading, which makes Update spin the
 * object about its z axis at speed degrees per second.
 */
using UnityEngine;
using System.Collections;

public class loadingManager : Pickable
{
	public static bool IsFirstLoad = true;

	public bool isLoading;
	public Texture2D loadingTexture;
	public int speed = 100;
	
	public int PickerID;
	/// <summary>
	/// Static, so its value survives the scene change; only the PickerID 3 and 1 paths set it.
	/// </summary>
	public static float StartLoadingTime;
	
	public string levelName = "Merged";
	
	public override void onPick()
	{
		if(PickerID == 3)
		{
			renderer.material.mainTexture = loadingTexture;
			renderer.enabled = true;
        	Destroy(collider);
			isLoading = true;
			ButtonClickSound();
    		StartCoroutine("LoadShop");
   			StartLoadingTime = Time.time;
			
			// Stats
			GoogleAnalyticsHelper.LogEvent( "Progress", "Progress",  "Instruction" ,  "LoadShop" ,  0 );
		}
		else if(PickerID == 2)
		{
			ButtonClickSound();
			renderer.material.mainTexture = loadingTexture;
			renderer.enabled = true;
        	Destroy(collider);
			
			isLoading = true;
			StartCoroutine("LoadIxsaRia");
			
			// Stats
			GoogleAnalyticsHelper.LogEvent( "Progress", "Progress",  "Instruction" ,  "LoadIxsaRia" ,  0 );
		}
		else if(PickerID == 4)
		{
			ButtonClickSound();
			renderer.enabled = false;
			
			// Resets saved progress to starting values without loading a scene. DeathCount and
			// Item restart at -1 rather than 0.
			PlayerPrefs.SetInt( "LaunchCount", 0 );
			PlayerPrefs.SetInt( "DeathCount", -1 );
			PlayerPrefs.SetInt( "EndGame", 0 );
			PlayerPrefs.SetInt( "TotalScore", 0 );
			PlayerPrefs.SetInt ("NextSilver", Game.SILVER_STAR_SCORE);
			PlayerPrefs.SetInt ("ClickedFeedback", 0);
			PlayerPrefs.SetInt ("PlayedChapter1", 0);
			PlayerPrefs.SetInt ("PlayedChapter2", 0);
			PlayerPrefs.SetInt ("PlayedChapter3", 0);
			PlayerPrefs.SetFloat ("PlayTime", 0);
			PlayerPrefs.SetFloat ("NextPlayTimeReport", 0);
			PlayerPrefs.SetInt ("ClickedRating", 0);
			
			Life.DieCount = 0;
			
			//Reset Boss Loot
			PlayerPrefs.SetInt("Item",-1);
		}    
		else if(PickerID == 6)
		{
			ButtonClickSound();
			//Stats
			GoogleAnalyticsHelper.LogEvent( "Behavior", "Behavior",  "Twitter" ,  "Click" ,  1 );
			
			//PostOnTwitter
			int randomFrase = Random.Range(0,4);
			string[] frases = {"Hey mates, take a look at that new cool mobile game #DrawCowboy " +
			"http://short.example/game", 
			"Having a blast playing #DrawCowboy you guys should give it a try " +
			"http://short.example/game", 
			"Just played #DrawCowboy It's one clever Shoot'em up game ! " +
			"http://short.example/game", 
			"Yeeee Haa! #DrawCowboy " + 
			"http://short.example/game"};
			
			// Random.Range with int bounds excludes the upper bound, so 0..3 covers the four
			// phrases. The replacements percent-encode spaces, '#' and apostrophes for the URL
			// query, so "a b#c" becomes "a%20b%23c".
			string fraseToPost = frases[randomFrase];
			while(fraseToPost.Contains(" "))fraseToPost = fraseToPost.Replace(" ", "%20");	
			while(fraseToPost.Contains("#"))fraseToPost = fraseToPost.Replace("#", "%23");
			while(fraseToPost.Contains("'"))fraseToPost = fraseToPost.Replace("'", "%27");

			Application.OpenURL("http://twitter.com/home?status=" + fraseToPost);	
		}
	}
	
	void ButtonClickSound()
	{
		GameObject outputSpeaker = GameObject.Find("ButtonClick");
		if( outputSpeaker && outputSpeaker.audio.clip ) outputSpeaker.audio.Play();		
	}
	
	void Awake()
	{
		if(PickerID == 1)
		{
			// Invoke defers the load by 0.1 s, and the renderer stays hidden until StartLoading
			// shows the loading texture.
			Invoke("StartLoading",0.1f);
			renderer.enabled = false;
		}
	}
	
	void StartLoading()
	{
		renderer.material.mainTexture = loadingTexture;
		renderer.enabled = true;
    	Destroy(collider);
		isLoading = true;
    	StartCoroutine("LoadMainLevel");
   		StartLoadingTime = Time.time;
   		CameraPath.PostInstruction = false;
		
		// Stats
		GoogleAnalyticsHelper.LogEvent( "Progress", "Progress",  "Instruction" ,  "Pre" ,  0 );
	}

	void Update()
	{
		if (isLoading)
		{
	        transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
		}
	}
    
	IEnumerator LoadShop()
	{
		iTween.Stop();
		AsyncOperation async = Application.LoadLevelAsync(3);
		
		// Yielding the AsyncOperation resumes this coroutine only after the load completes.
		yield return async;
	}
	
	IEnumerator LoadIxsaRia()
	{
		iTween.Stop();
		AsyncOperation async = Application.LoadLevelAsync(4);
		
		yield return async;
	}
	
	IEnumerator LoadMainLevel()
	{
		iTween.Stop();
		AsyncOperation async = Application.LoadLevelAsync(levelName);

		yield return async;
	}
}
