/*
 * Adds a walking feel to the camera. While its position changes between frames it bobs in height
 * and pitch. A footstep plays each time the distance covered, scaled by stepSpeed, adds up to one
 * unit. It also plays a shoot sound and, on a miss, briefly shows feedback ahead of the camera and
 * tells enemies to change symbol.
 */
using UnityEngine;

public class WalkCamera : MonoBehaviour {
	
	public static WalkCamera instance;
	
	public AudioClip shootSound;
	public AudioClip failShootSound;
	
	private AudioSource audioSource;
	
	private VisualDraw pencilCam;
		
	public AudioSource walkAudio;
	
	public float speed = 2f;
	public float range = 0.1f; 
	public float rangeRotation = 0.1f;
	public float speedRotation = 2f;
	
	private Vector3 previousPosition;
	
	public AudioClip[] walkSteps;

	private float timeBeforeStep = 1f;
	public float stepSpeed = 1f;
	
	public bool walkAudioEnabled = true;
	
	void Awake() {
		instance = this;
	}
	void Start () {
		audioSource = GetComponent<AudioSource>();
		pencilCam = GameObject.Find("PencilCam").GetComponent<VisualDraw>();

		previousPosition = transform.position;
	}

	void Update() {		
		
		if (previousPosition != transform.position) {
			// PingPong moves local height back and forth between 0 and range, and pitch follows
			// height times speedRotation.
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.PingPong(Time.time * speed, range), transform.localPosition.z);
			transform.localRotation = Quaternion.Euler(new Vector3(transform.localPosition.y * speedRotation, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z));
		}

		// Play Sound Step
		float delta = stepSpeed * Vector3.Distance(previousPosition, transform.position);
		
		// A frame jump above 10 scaled units, as in a teleport, adds nothing to the step timer,
		// and neither does movement while walk audio is off.
		if (delta > 10f || !walkAudioEnabled)
		{
			delta = 0;
		}
		
		timeBeforeStep -= (delta);
		
		// Adding one keeps the leftover, so -0.2 becomes 0.8 and the step rhythm stays tied to
		// distance.
		if (timeBeforeStep < 0f) {
			timeBeforeStep ++;
			walkAudio.clip = walkSteps[Random.Range(0, walkSteps.Length)];
			walkAudio.pitch = Random.Range(0.85f, 1.15f);
			walkAudio.Play();
		}
		
		previousPosition = transform.position;
	}
	
	public void ShootSound(){
		audioSource.clip = shootSound;
		audioSource.Play();
	}
	
	public void MissSound()
	{
		GameObject newTwit = null;					
		// Placed 8 units ahead on the camera's local z by parenting it for a moment, then
		// unparented and destroyed after half a second.
		newTwit  =	(GameObject)Instantiate(	pencilCam.feedback[0], Vector3.zero, Camera.mainCamera.transform.rotation);
		newTwit.transform.parent  = instance.transform;
		newTwit.transform.localPosition = new Vector3(0, 0, 8);
		newTwit.transform.parent = null;
		Destroy(newTwit,0.5f);
        foreach ( Enemy enemy in FightController.mainEnemyList )
        {            
            enemy.ChangeSymbolIfAllowed();
        }
	}
}
