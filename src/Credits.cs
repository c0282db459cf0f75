/*
 * Builds and plays a scrolling credits screen under an orthographic camera. load or the static
 * setters choose the language and the scene to return to before this scene opens; those values are
 * static, so they survive the scene change. Awake sizes the camera and lays out Section prefabs
 * from a text resource, stacking each one below the previous and then placing the partners and
 * thanks blocks under them. Each frame, automatic scroll, manual drag, bounds clamping and quit
 * checks run in that order between y = 0 and the thanks block.
 */
using UnityEngine;

/**
 * Loads a text asset containing the credits
 */
public class Credits : MonoBehaviour {
	/// <summary>
	/// A static enum field starts at its zero value, so before Awake matches a screen size the
	/// layout is treated as iPod.
	/// </summary>
	private enum ScreenResolution
	{
		iPod		= 0,
		Retina		= 1,
		iPad		= 2,
		iPadRetina	= 3,
	}

	private const string CREDITS_SCENE_NAME = "Credits";

	private const float CAMERA_END_POSITION_DELAY = 1;


	public Camera _camera;

	public Transform endi;
	public Transform partners;
	public Transform thanks;


	private static int languageID;
	private static ScreenResolution screenResolution;
	/// <summary>
	/// World units per second; with one unit per pixel this is also pixels per second.
	/// </summary>
	public float scrollSpeedAutomaticMaximum	= 350;
	/// <summary>
	/// Multiplies the per-frame mouse Y delta while dragging.
	/// </summary>
	public float scrollSpeedManual			= 35;
	public float clickSensitivity			= 0.1f;


	private float scrollSpeedAutomatic;
	/// <summary>
	/// Infinity until the first press is seen.
	/// </summary>
	private float mouseDownTime				= float.PositiveInfinity;
	private float cameraEndPositionY;
	/// <summary>
	/// Zero means the camera is not currently held at the end.
	/// </summary>
	private float cameraEndPositionTime;


	/*===================================================================================
	*	CONFIG
	*==================================================================================*/
	private static string quitSceneName = CREDITS_SCENE_NAME;
	public static void load( SystemLanguage language, string _quitSceneName )
	{
		setLanguage(language);
		quitSceneName = _quitSceneName;
		iTween.Stop();
		Application.LoadLevel( CREDITS_SCENE_NAME );
	}


	public static void setLanguage( SystemLanguage language )
	{
		// languageID picks which "%%%" separated translation of each title is shown, so it must be
		// less than the number of translations in the resource.
		switch(language) {
			// french
			case SystemLanguage.French : {
				languageID = 0;
			} break;
			
			// english
			case SystemLanguage.English : {
				languageID = 1;
			} break;

			// fallback
			default : {
				languageID = 0;
			} break;
		}
	}


	public static void setQuitSceneName( string _quitSceneName )
	{
		quitSceneName = _quitSceneName;
	}


	/*===================================================================================
	*	SYSTEM METHODS
	*==================================================================================*/
	private void Awake()
	{
		// If no size matches, the previous static value is kept.
		switch (Screen.height * Screen.width) {
		    case 153600:
		        screenResolution = ScreenResolution.iPod; //iPod
		        break;
		    case 614400:
		        screenResolution = ScreenResolution.Retina; //iPhone4
		        break;
		    case 786432:
		        screenResolution = ScreenResolution.iPad; //iPad
		        break;
		    case 3145728:
		        screenResolution = ScreenResolution.iPad; //iPad retina too big
		        break;
		}
		if( screenResolution == ScreenResolution.iPod ) {
			scrollSpeedAutomaticMaximum *= 0.75f;
		}
		
		// Half the screen height in world units gives one unit per pixel; Screen.height/2 is
		// integer division.
		_camera.orthographicSize = Screen.height/2;
		loadContent();
	}


	/**
	 * Loads the content required for populating the credits
	 */
	private void loadContent()
	{
		TextAsset textAsset = Resources.Load( "Credits/Credits" ) as TextAsset;
		// The first block holds the sections and the second holds the thanks text translations.
		string[] data = textAsset.text.Split( new string[]{ "$$$\n" }, System.StringSplitOptions.None );

		// titles
		thanks.GetComponent<TextMesh>().text = data[1].Split( new string[]{ "%%%\n" }, System.StringSplitOptions.None )[languageID];

		// roles and names
		string[] sections = data[0].Split( new string[]{ "\n\n" }, System.StringSplitOptions.None );
		// Start just below the bottom edge, e.g. height 480 gives -240 - 24 = -264.
		float lastY = -Screen.height/2 - Screen.height * 0.05f;
		
		for( int i=0; i<sections.Length; i++ ) {

			string[] section = sections[i].Split( new string[]{ "###\n" }, System.StringSplitOptions.None );
			string[] roles = section[0].Split( new string[]{ "%%%\n" }, System.StringSplitOptions.None );
			
			// Each call returns the bottom of the section it created, which becomes the top of the
			// next one.
			lastY = createNames( roles[languageID], section[1], lastY );
		}

		// Treats localScale.y as the block's height, so its top touches the last section.
		partners.position = new Vector3( 0, lastY - Screen.height * 0 - partners.localScale.y/2, 0 );
		thanks.position = new Vector3( 0, partners.position.y - partners.localScale.y/2 - Screen.height/2, 0 );

		// Scrolling ends with the camera centred on the thanks block.
		cameraEndPositionY = thanks.position.y;

		if( screenResolution == ScreenResolution.iPod ) {
			// Scaled after positioning, so the layout above uses their unscaled sizes.
			endi.localScale *= 0.5f;
			thanks.localScale *= 0.5f;
		}
	}


	private float createNames( string _title, string _names, float positionY  )
	{
		GameObject newSection = Instantiate( Resources.Load( "Credits/Section" ) ) as GameObject;
		newSection.transform.parent = this.transform;
		Vector3 newPos = newSection.transform.position;
		// Offsets relative to wherever the prefab is placed.
		newPos.y += positionY;
		newPos.x = Screen.width * 0.035f;
		newSection.transform.position = newPos;
		
		if( screenResolution == ScreenResolution.iPod ) {
			newSection.transform.localScale *= 0.5f;
		}
		
		Section instance = newSection.GetComponent<Section>();
		// The two trailing newlines extend the text bounds, leaving a gap before the next section.
		instance.names.text = _names +"\n\n";
		instance.title.text = _title;
		
		return instance.names.renderer.bounds.min.y;
	}
	
	
	private void Update()
	{
		doAutomaticScroll();
		doManualScroll();
		doLimits();
		tryQuit();
	}
	

	private void doLimits()
	{
		// Keeps the camera between the top of the credits (y = 0) and the thanks block.
		if( _camera.transform.position.y > 0 ) {
			Vector3 newPos = _camera.transform.position;
			newPos.y = 0;
			_camera.transform.position = newPos;
		}
		
		if( _camera.transform.position.y < cameraEndPositionY ) {
			Vector3 newPos = _camera.transform.position;
			newPos.y = cameraEndPositionY;
			_camera.transform.position = newPos;
			
			// Auto scroll keeps a minimum speed, so it pushes the camera below the end every frame
			// and this timer keeps running; holding the button stops it and resets the timer.
			if( cameraEndPositionTime == 0 ) {
				cameraEndPositionTime = Time.time;
			}
			
			if( Time.time - cameraEndPositionTime > CAMERA_END_POSITION_DELAY ) {
				quit();
			}
		} else {
			cameraEndPositionTime = 0;
		}
	}
	
	
	/**
	 * Automatic scroll mode
	 * 	scrollSpeedAutomaticMaximum is used to configure the maximum speed
	 */
	private void doAutomaticScroll()
	{
		// Waits one second after load and pauses while the button is held.
		if( Time.timeSinceLevelLoad < 1 || Input.GetMouseButton(0) ) {
			return;
		}
		
		scrollSpeedAutomatic = scrollSpeedAutomaticMaximum;
		
		if( _camera.transform.position.y > -100 ) {
			// Eases in at the top: with a maximum of 350, y = -50 gives 175 and y = 0 gives 0,
			// clamped up to 43.75.
			scrollSpeedAutomatic = -_camera.transform.position.y/100 * scrollSpeedAutomaticMaximum;
			scrollSpeedAutomatic = Mathf.Clamp( scrollSpeedAutomatic, scrollSpeedAutomaticMaximum/8, scrollSpeedAutomaticMaximum );
		}
		
		if( _camera.transform.position.y < cameraEndPositionY + 100 ) {
			// Eases out over the last 100 units, e.g. 20 above the end gives 70; this check runs
			// last, so it wins when both zones overlap.
			scrollSpeedAutomatic = (_camera.transform.position.y - cameraEndPositionY)/100 * scrollSpeedAutomaticMaximum;
			scrollSpeedAutomatic = Mathf.Clamp( scrollSpeedAutomatic, scrollSpeedAutomaticMaximum/8, scrollSpeedAutomaticMaximum );
		}
		
		_camera.transform.Translate( 0, -scrollSpeedAutomatic * Time.deltaTime, 0  );
	}
	
	
	/**
	 * Manual scroll mode
	 */
	private void doManualScroll()
	{
		if( Input.GetMouseButtonDown(0) ) {
			// Recorded so tryQuit can tell a short tap from a drag.
			mouseDownTime = Time.time;
		}
		
		if( Input.GetMouseButton(0) ) {
			float dragAmount = 0;

			// retreive the current drag amount
			// based on the current input method
			dragAmount = Input.GetAxis( "Mouse Y" );
			
			// apply the drag amount directly to the camera position
			// cant go either over the first credit title, or after the team name
			float newY = Mathf.Clamp( _camera.transform.position.y - dragAmount * scrollSpeedManual, cameraEndPositionY, 0 );
			_camera.transform.position = new Vector3(_camera.transform.position.x, newY, _camera.transform.position.z);
		}
	}


	/**
	 * Attempts to quit before credits finish
	 */
	private void tryQuit()
	{
		// Input during the first second is ignored.
		if( Time.timeSinceLevelLoad > 1 ) {
			// A left release within clickSensitivity seconds of the press, or any right release,
			// leaves the credits.
			if( (Input.GetMouseButtonUp(0) && (Time.time-mouseDownTime < clickSensitivity) ) || Input.GetMouseButtonUp(1) ) {
				quit();
			}
		}
	}


	private void quit()
	{
		iTween.Stop();
		Application.LoadLevel( quitSceneName );
	}
}
