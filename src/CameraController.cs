/*
 * Drives the player camera. One transform is moved between waypoints by iTween, and a look-at
 * transform turns toward a target rotation each frame. At Start it picks the opening path,
 * swapping in a chapter path when Game.skipToChapter is 2 or 3, plays it, and logs per-chapter
 * play counts to analytics through PlayerPrefs. Waypoints call moveTo, lookAt and doFight. Fights
 * are handed off through the onFightEnter event, and FightController.onFightExit hands control
 * back to the waypoint.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	
	public static CameraController instance = null;
	
	public Transform cameraMove;
	public Transform cameraLookAt;
	
	public HeadLook headLook;
	
	public AudioClip shootSound;
	public AudioClip failShootSound;
	
	private AudioSource audioSource;
	
	private VisualDraw pencilCam;

	private Vector3 lookAtPosition;
	private Quaternion lookAtRotation;
	private float lookAtSpeed = 1f;
	
	public CameraPath startPath;
	public CameraPath chapter2;
	public CameraPath chapter3;
	public Waypoint chapter2Waypoint;
	public Waypoint chapter3Waypoint;

	public float characterHeight = 1.8f;
	
	public delegate void CombatEnterHandler(Waypoint waypoint, Transform fight);
	public static event CombatEnterHandler onFightEnter;
  
	public static Waypoint mCurrentWayPoint;
	
	void Awake() {
		audioSource = GetComponent<AudioSource>();
		instance = this;
	}
	
	void Start () {
		pencilCam = GameObject.Find("PencilCam").GetComponent<VisualDraw>();
		if (Game.skipToChapter == 2)
		{		
			// Setting the chapter's startWaypoint here also makes the analytics test below count
			// this chapter.
			startPath = chapter2;		
			chapter2.startWaypoint = chapter2Waypoint;
		}
		
		if (Game.skipToChapter == 3)
		{	
			startPath = chapter3;
			chapter3.startWaypoint = chapter3Waypoint;
		}
		
		// skipToChapter counts from 1 and the HUD chapter id from 0, so chapter 3 gives id 2.
		HUD.currentChapterID = Game.skipToChapter - 1;
		
		if (startPath) {
		    // With infinite speeds the first look-at Slerp finishes in a single frame, because its
		    // factor is clamped to 1.
		    startPath.startWaypoint.moveSpeed = Mathf.Infinity;
		    startPath.startWaypoint.lookAtSpeed = Mathf.Infinity;
			startPath.play();
		} else {
			Debug.LogWarning("Camera Controller has no start path to start with");
		}
		
		
		// The chapter for analytics is found by checking whether a chapter path's start waypoint
		// is that chapter's waypoint. Anything else counts as chapter 1.
		if (chapter2Waypoint == chapter2.startWaypoint)
		{
			// Per-chapter play counter: the first play also logs a one-time event, then the count
			// is incremented, logged and stored. A stored 0 becomes 1.
			int playedChapter = PlayerPrefs.GetInt("PlayedChapter2",0);
			
			if (playedChapter < 1)
			{
				PlayerPrefs.SetInt("PlayedChapter2",1);
				GoogleAnalyticsHelper.LogEvent("Progress","Progress","PlayedChapter_2_Once","PlayedChapter_2_Once",PlayerPrefs.GetInt("PlayedChapter1",1));
			}
				playedChapter ++;
				GoogleAnalyticsHelper.LogEvent("Progress","Progress","PlayedChapter","Chapter2",playedChapter);
				PlayerPrefs.SetInt("PlayedChapter2",playedChapter);
		}
		else if (chapter3Waypoint == chapter3.startWaypoint)
		{
			int playedChapter = PlayerPrefs.GetInt("PlayedChapter3",0);
			
			if (playedChapter < 1)
			{
				PlayerPrefs.SetInt("PlayedChapter3",1);
				GoogleAnalyticsHelper.LogEvent("Progress","Progress","PlayedChapter_3_Once","PlayedChapter_3_Once",PlayerPrefs.GetInt("PlayedChapter2",1));
			}			
				
				playedChapter ++;
				GoogleAnalyticsHelper.LogEvent("Progress","Progress","PlayedChapter","Chapter3",playedChapter);
				PlayerPrefs.SetInt("PlayedChapter3",playedChapter);
		}
		else
		{
			int playedChapter = PlayerPrefs.GetInt("PlayedChapter1",0);
			
			if (playedChapter < 1)
			{
				// Unlike chapters 2 and 3, this one-time branch writes no counter itself; the
				// increment below stores it.
				GoogleAnalyticsHelper.LogEvent("Progress","Progress","PlayedChapter_1_Once","PlayedChapter_1_Once",0);
			}	
				playedChapter ++;
				GoogleAnalyticsHelper.LogEvent("Progress","Progress","PlayedChapter","Chapter1",playedChapter);
				PlayerPrefs.SetInt("PlayedChapter1",playedChapter);
		}
	}
	
	public void goTo(Waypoint waypoint) {
	    cameraLookAt.rotation = waypoint.transform.rotation;
	    cameraMove.position = waypoint.transform.position;
	}
	
	/// <summary>
	/// Moves the rig to the target at the waypoint's moveSpeed. When iTween finishes, it calls
	/// callbackFunctionName on the waypoint's GameObject, and the head's idle motion restarts with
	/// the given settings.
	/// </summary>
	public void moveTo(Transform target, Waypoint waypoint, string callbackFunctionName, iTween.EaseType moveEaseType, HeadLookSettingsEnum headLookSettings) {
	    iTween.MoveTo(cameraMove.gameObject, iTween.Hash(
				"position", target.position, 
				"speed", waypoint.moveSpeed, 
				"easetype", moveEaseType,
				"oncompletetarget", waypoint.gameObject,
				"oncomplete", callbackFunctionName
						  ));
		headLook.enabled = true;
		headLook.play(headLookSettings);
		
		mCurrentWayPoint = waypoint;
	}
	
	public void lookAt (Vector3 position, float speed) {
		lookAtSpeed = speed;		
		// Uses a throwaway GameObject at the look-at pivot to work out the rotation facing the
		// position. Update then eases toward that rotation.
		GameObject tempObject = new GameObject();
		tempObject.transform.position = cameraLookAt.position;
		tempObject.transform.rotation = cameraLookAt.rotation;
		tempObject.transform.LookAt(position);
		lookAtRotation = tempObject.transform.rotation;
		Destroy(tempObject);
	}
	
	public void lookAt (Quaternion rotation, float speed) {
		lookAtSpeed = speed;
		lookAtRotation = rotation;
	}
	
	public void doFight(Waypoint waypoint, Transform fight) {		
		// Head motion is stopped and eased back to neutral before subscribers take over the fight.
		headLook.disable();		
		if (onFightEnter != null) 
		{
			onFightEnter(waypoint, fight);
		}
	}
	
	void Update () {
		// Each frame covers a fraction deltaTime*speed of the remaining angle, so the turn slows
		// near its target. At speed 1 and 60 fps, about 1/60 of what remains is covered per frame.
		cameraLookAt.rotation = Quaternion.Slerp(cameraLookAt.rotation, lookAtRotation, Time.deltaTime * lookAtSpeed);
	}
	
	public void onFightExit(Waypoint waypoint, Transform fight) {
		// Continues the waypoint's event list with the next event after the fight.
		waypoint.onEventEnd();
	}
	
	void OnEnable() {
		// Subscribing only while enabled keeps a disabled controller from receiving fight exits.
		FightController.onFightExit += onFightExit;
	}
	
	void OnDisable() {
		FightController.onFightExit -= onFightExit;
	}
}
