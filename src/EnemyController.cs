/*
 * Drives one on-screen enemy through a per-frame state machine and turns the player's drawing
 * score into points. Update calls the handler for currentState. ChangeState runs the exit hook of
 * the old state and the entry hook of the new one, then plays a clip whose name is built from
 * visualPath, visualDifficulty, animationString and hidingPath, so entry hooks must set
 * animationString first. RandomizeInsideContainer picks a symbol index, copies that symbol's
 * tolerance values from Game tables and cuts the symbol out of a shared atlas texture.
 * GiveFeedback grades scoreDrawing against three thresholds, adds the points to Game.m_realScore
 * and may switch the enemy to Death.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyController : MonoBehaviour
{
	/// <summary>
	/// Atlas layout is a grid of 6 columns by 4 rows of 64-pixel cells; 8 pixels are trimmed from
	/// each side of a cell, which leaves a 48-pixel symbol.
	/// </summary>
	private static string ATLAS_TEXTURE_PATH = "Symbol_Atlas";
	private static int ATLAS_COLUMN_COUNT = 6;
	private static int ATLAS_ROW_COUNT = 4;
	private static int ATLAS_SYMBOL_SIZE = 64;
	private static int ATLAS_SYMBOL_MARGIN = 8;
	/// <summary>
	/// Camera shake used when shooting begins. InShoot starts it after a 0.7 s delay, which lines
	/// up with the 0.7 s clip time at which Shoot takes a life.
	/// </summary>
	private static float SHOOT_CAMERA_SHAKE_INTENSITY = 0.2f;
	private static float SHOOT_CAMERA_SHAKE_DURATION = 0.3f;

	private bool shotOnce = false;
	/// <summary>
	/// Feedback prefabs taken in Start from the VisualDraw component on the PencilCam object;
	/// GiveFeedback instantiates index 1, 2 or 3 by grade.
	/// </summary>
	private GameObject[] feedback;

	[HideInInspector]
	public float percentageMultiplier = 1f;
	[HideInInspector]
	public float missImportance = 5;
	[HideInInspector]
	public float overflowImportance = 20;
	[HideInInspector]
	public int addNumber = 0;
	[HideInInspector]
	public int speedTolerenceDecrement = 1;

	[HideInInspector]
	public enum enumDifficulty { VeryEasy, Easy, Medium, Hard };
	[HideInInspector]
	public enum stateMachine { None, Idle, PreAttack, Shoot, Death, Hidden, Hiding, Spawn, Unhide };

	List<Transform> waypoints = new List<Transform>();

	Texture2D texture;
	
	public Texture2D currentTexture;
	
	[HideInInspector]
	public float timer;
	
	
	public bool testWithEditor = false;
	public int priority = 0;

	public int maxScore = 500;
	public float delayBeforeShoot = 2f;
	public float timeInPreAttack = 3f;
	public int perfectNeeded = 90;
	public int goodNeeded = 70;
	public int successNeeded = 40;

	public Color color;
	[HideInInspector]
	public float shootingModeTimerStart;

	private float maxFallSpeed = 20;
	private Transform iTransform;
	private float verticalSpeed;
	
	public float gravity = 10f;
	private float speed;
	
	private Transform childPlane;

	[HideInInspector]
	public Texture2D customTexture;
	
	private Vector3 velocityTransform;
	[HideInInspector]
	public Color initialColor;

	public int scoreLoss = 500;
	
	public float timeBeforeUnhide = 2f;

	public bool activateTargetable = false;
	
	private int currentWaypoint;

	private Quaternion lookAt;
	
	[HideInInspector]
	public bool shootingIsActivated = false;
	
	public GameObject bloodEffect;

	private Vector3 moveDir = Vector3.zero;
	
	public TextMesh label;
	
	[HideInInspector]
	public float scoreDrawing = 0;
	
	protected int visualDifficulty;
	
	public enumDifficulty difficulty;
	
	public bool canHide = false;
	/// <summary>
	/// Index of the atlas symbol in use. RandomizeInsideContainer sets it to 0 or 1, and
	/// initBaseSymbolTexture reads it.
	/// </summary>
	private int randomContainer = 1;
	
	private SymbolFramePicker framePicker;

	public stateMachine currentState;
	
	/// <summary>
	/// Parts of the clip name that ChangeState plays: visualPath_visualDifficulty_animationString,
	/// followed by hidingPath with no separator. They start empty here and are filled in by
	/// subclasses and entry hooks.
	/// </summary>
	protected string visualPath = string.Empty;
	protected string hidingPath = string.Empty;
	protected string animationString = string.Empty;
	
	/// <summary>
	/// Set once Shoot has taken a life during the current Shoot state, so the hit lands only once;
	/// OutShoot clears it.
	/// </summary>
	private bool shootOnce = false;

	/// <summary>
	/// Camera position saved by InShoot before the shake and restored by OutShoot, so the shake
	/// leaves no offset behind.
	/// </summary>
	private Vector3 beforeShakeCameraPosition;

	public virtual void Start()
	{
		// ATLAS is static, so every enemy loads into the same field and they all share the one
		// texture.
		ATLAS = Resources.Load(ATLAS_TEXTURE_PATH, typeof(Texture2D)) as Texture2D;
		iTransform = transform;
		
		shootingModeTimerStart = float.NegativeInfinity;
		
		if (bloodEffect != null)
		{
			bloodEffect.gameObject.active = false;
		}

		//Take the visual feedback from the pencilCam;

		feedback = GameObject.Find("PencilCam").GetComponent<VisualDraw>().feedback;
		
		// The label is optional; when present, ResetCustomTexture resets its text to 0.
		if (transform.FindChild("Label") != null)
		{
			label =  iTransform.FindChild("Label").GetComponent<TextMesh>();
		}
		
		// The symbol plane is used without a null check by Update, Idle and most state hooks, so
		// this child must exist.
		childPlane = transform.FindChild("symbolParent/symbolPlane");
		
		// Outside editor testing, the symbol stays hidden until InIdle or a state handler shows
		// it.
		if (!testWithEditor)
		{
			childPlane.gameObject.active = false;
		}

		framePicker = iTransform.GetComponent<SymbolFramePicker>();

		// Any value set in the Inspector is replaced with 500 here, and again in GiveFeedback.
		maxScore = 500;
	}

	public virtual void Update()
	{
		// None has no case, so an enemy in None does nothing per frame except the texture check
		// below.
		switch (currentState)
		{
		case EnemyController.stateMachine.Idle:
			Idle();
			break;
		case EnemyController.stateMachine.Shoot:
			Shoot();
			break;
		case EnemyController.stateMachine.PreAttack:
			PreAttack();
			break;
		case EnemyController.stateMachine.Death:
			Death();
			break;
		case EnemyController.stateMachine.Spawn:
			Spawn();
			break;
		case EnemyController.stateMachine.Hiding:
			Hiding();
			break;
		case EnemyController.stateMachine.Hidden:
			Hidden();
			break;
		case EnemyController.stateMachine.Unhide:
			Unhide();
			break;
		}
		
		// Applies a newly assigned customTexture to the symbol plane once. A null customTexture
		// leaves the current texture in place.
		if (customTexture != currentTexture && customTexture != null)
		{
			currentTexture = customTexture;
			
			childPlane.renderer.material.mainTexture = currentTexture;
		}
		
		if (testWithEditor)
		{
			iTransform.GetComponent<Drawing>().enabled = true;
		}
	}

	/// <summary>
	/// Order matters. The old state's Out hook runs while currentState still holds the old value,
	/// then the new state's In hook sets animationString before it goes into the clip name.
	/// Changing to the current state runs both its Out and In hooks again.
	/// </summary>
	public virtual void ChangeState(stateMachine state)
	{
		switch (currentState)
		{
		case EnemyController.stateMachine.None:
			OutNone();
			break;
			
		case EnemyController.stateMachine.Idle:
			OutIdle();
			break;

		case EnemyController.stateMachine.PreAttack:
			OutPreAttack();
			break;
			
		case EnemyController.stateMachine.Shoot:
			OutShoot();
			break;
			
		case EnemyController.stateMachine.Death:
			OutDeath();
			break;
			
		case EnemyController.stateMachine.Spawn:
			OutSpawn();
			break;

		case EnemyController.stateMachine.Hiding:
			OutHiding();
			break;

		case EnemyController.stateMachine.Hidden:
			OutHidden();
			break;

		case EnemyController.stateMachine.Unhide:
			OutUnhide();
			break;
		}
		
		switch (state)
		{
		case EnemyController.stateMachine.None:
			InNone();
			break;
			
		case EnemyController.stateMachine.Idle:
			InIdle();
			break;
			
		case EnemyController.stateMachine.PreAttack:
			InPreAttack();
			break;
			
		case EnemyController.stateMachine.Shoot:
			InShoot();
			break;
			
		case EnemyController.stateMachine.Death:
			InDeath();
			break;
			
		case EnemyController.stateMachine.Spawn:
			InSpawn();
			break;

		case EnemyController.stateMachine.Hiding:
			InHiding();
			break;

		case EnemyController.stateMachine.Hidden:
			InHidden();
			break;

		case EnemyController.stateMachine.Unhide:
			InUnhide();
			break;
		}
		
		currentState = state;

		// Example: visualPath Lizard, visualDifficulty 2, animationString Shoot and hidingPath
		// left play the clip Lizard_2_Shootleft.
		animation.Play(visualPath + "_" + visualDifficulty + "_" + animationString + hidingPath);
	}

	public virtual void ToggleGlow()
	{
		childPlane.animation.Play();
	}

	public virtual void ResetColor()
	{
		bloodEffect.active = false;
	}
	
	public virtual void OutIdle()
	{
		
	}
	
	public virtual void InIdle()
	{
		childPlane.gameObject.active = true;
	}
	
	public virtual void InSpawn()
	{				
		animationString = "Spawn";
	}

	/// <summary>
	/// An enemy that can hide and has priority above zero is sent to Hiding first. When the current
	/// clip is no longer playing, a random symbol is picked and currentState is set straight to
	/// Idle, so OutSpawn and InIdle do not run and no Idle clip is started.
	/// </summary>
	public virtual void Spawn()
	{
		if (canHide && priority > 0)
		{
			ChangeState(stateMachine.Hiding);
		}

		if (!animation.isPlaying)
		{

			RandomizeInsideContainer();

			currentState = stateMachine.Idle;
		}
	}

	public virtual void OutSpawn()
	{
		iTransform.GetComponent<Drawing>().enabled = true;
	}
	
	public virtual void OutDeath()
	{
		
	}
	
	public virtual void InDeath()
	{		
		animationString = "Death";
		
		// Puts the shot timer back to its initial value and stops drawing input on this enemy.
		shootingModeTimerStart = float.NegativeInfinity;
		
		iTransform.GetComponent<Drawing>().enabled = false;
	}
	
	public virtual void OutNone()
	{
		
	}
	
	public virtual void InNone()
	{
		
	}
	
	public virtual void Idle()
	{
		childPlane.renderer.enabled = true;
		childPlane.gameObject.active = true;
		iTransform.GetComponent<Drawing>().enabled = true;
	}
	
	public virtual void OutShoot()
	{
		shootOnce = false;
		animationString = "Idle";

		// Removes any remaining shake offset by putting the camera back where InShoot found it.
		Camera.main.transform.position = beforeShakeCameraPosition;
	}
	
	public virtual void InShoot()
	{
		// Stops the glow clip that InPreAttack started on the symbol plane.
		childPlane.animation.Stop();
		
		shootingModeTimerStart = Time.time;
		
		animationString = "Shoot";


		beforeShakeCameraPosition = Camera.main.transform.position;

		iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", Vector3.one * SHOOT_CAMERA_SHAKE_INTENSITY,
		                                                          "time", SHOOT_CAMERA_SHAKE_DURATION,
		                                                         "delay", 0.7f));
	}
	
	/// <summary>
	/// Per-frame handling keyed to the clip's play time. The first frame at 0.7 s or later takes
	/// one life (never below zero), shows the blood effect and plays the enemy's sound. After that,
	/// from 0.8 s, the blood effect is hidden. When the clip stops, the enemy goes to Hiding if it
	/// can hide and otherwise back to Idle.
	/// </summary>
	public virtual void Shoot()
	{
		childPlane.renderer.enabled = true;
		childPlane.gameObject.active = true;
		
		if (!animation.isPlaying)
		{

			if (canHide)
			{
				ChangeState(stateMachine.Hiding);
			}
			else
			{
				ChangeState(stateMachine.Idle);
			}
		}
		else if (!shootOnce && animation[visualPath + "_" + visualDifficulty + "_" + animationString + hidingPath].time >= 0.7f)
		{


			if (Game.lives > 0)
			{
				Game.lives--;
			}
			
			if (bloodEffect != null)
				bloodEffect.active = true;

			iTransform.GetComponent<AudioSource>().Play();


			shootOnce = true;
		}
		else if (animation[visualPath + "_" + visualDifficulty + "_" + animationString + hidingPath].time >= 0.8f)
		{
			if (bloodEffect != null)
				bloodEffect.active = false;
		}
	}
	
	public virtual void OutPreAttack()
	{
		
	}
	
	public virtual void InPreAttack()
	{		
		animationString = "PreAttack";
		
		ToggleGlow();
	}
	
	public virtual void PreAttack()
	{

		childPlane.renderer.enabled = true;
		childPlane.gameObject.active = true;
	}

	public virtual void StartFight()
	{
		ChangeState(stateMachine.Spawn);
	}
	
	public virtual void Death()
	{

	}
	
	public virtual void InHidden()
	{
		childPlane.gameObject.active = false;
		iTransform.GetComponent<Drawing>().enabled = false;
	}
	
	public virtual void Hidden()
	{

	}
	
	public virtual void OutHidden()
	{
		
	}
	
	public virtual void InHiding()
	{		
		animationString = "Hiding";
		
		childPlane.gameObject.active = false;
		
		iTransform.GetComponent<Drawing>().enabled = false;
	}
	
	public virtual void Hiding()
	{
		childPlane.renderer.enabled = true;
		childPlane.gameObject.active = true;

	}
	
	public virtual void OutHiding()
	{
		
	}
	
	public virtual void InUnhide()
	{
		animationString = "Unhiding";

		childPlane.gameObject.active = true;
		
		iTransform.GetComponent<Drawing>().enabled = true;
	}
	
	public virtual void Unhide()
	{
		childPlane.renderer.enabled = true;
		childPlane.gameObject.active = true;
	}
	
	public virtual void OutUnhide()
	{
		
	}

	/// <summary>
	/// Grades scoreDrawing against perfectNeeded, goodNeeded and successNeeded in that order. With
	/// maxScore 500 and integer math, the awards are 450, 375 and 300 points. Below successNeeded
	/// nothing is awarded, no prefab is created and no sound plays. For example, a score of 75 with
	/// the defaults 90, 70 and 40 falls in the second band and adds 375.
	/// </summary>
	public void GiveFeedback()
	{
		GameObject visualResponse = null;
		maxScore = 500;
		float finalScore = 0;

		if (scoreDrawing >= perfectNeeded)
		{
			finalScore = maxScore * 90 / 100;
			Camera.mainCamera.GetComponent<MasterCamera>().ShootSound();
			visualResponse = (GameObject)Instantiate(feedback[3], iTransform.position, Quaternion.identity);
		}
        else if (scoreDrawing < perfectNeeded && scoreDrawing >= goodNeeded)
		{
			finalScore = maxScore * 75 / 100;
            Camera.mainCamera.GetComponent<MasterCamera>().ShootSound();
            visualResponse = (GameObject)Instantiate(feedback[2], iTransform.position, Quaternion.identity);
		}
        else if (scoreDrawing < goodNeeded && scoreDrawing >= successNeeded)
		{
			finalScore = maxScore * 60 / 100;
			Camera.mainCamera.GetComponent<MasterCamera>().ShootSound();
			visualResponse = (GameObject)Instantiate(feedback[1], iTransform.position, Quaternion.identity);
		}

		Game.m_realScore += (int)finalScore;
		// The drawing score is cleared whatever the grade, so the next attempt starts from zero.
		scoreDrawing = 0;

		// Only an enemy with no custom texture dies here; one with a custom texture stays in its
		// current state.
		if (customTexture == null)
			ChangeState(stateMachine.Death);
        // The feedback object is removed after half a second.
        Destroy(visualResponse, 0.5f);
	}

	public void ResetCustomTexture()
	{
		currentTexture = customTexture;
		childPlane.renderer.material.mainTexture = currentTexture;
		
		if (label != null)
		{
			label.text = "0";
		}
	}
	
	static Texture2D ATLAS;
	
	/// <summary>
	/// Cuts the symbol at randomContainer out of the shared atlas into a new 48 by 48 ARGB32
	/// texture without mipmaps. With container 1, col is 1 and row is 3, so the read starts at
	/// pixel (72, 200). ATLAS is loaded in Start, so this relies on Start having run on some enemy.
	/// </summary>
	public Texture2D initBaseSymbolTexture()
	{
		int container = randomContainer;
		
		// Symbols are numbered from the top-left in row-major order, while texture rows count up
		// from the bottom, so the row is flipped. For example, container = 7 gives col 1 and row
		// 4 - 1 - 1 = 2.
		int col = container % ATLAS_COLUMN_COUNT;
		int row = ATLAS_ROW_COUNT - 1 - container / ATLAS_COLUMN_COUNT;
		Texture2D symbolTexture = new Texture2D(
			ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2,
			ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2,
			TextureFormat.ARGB32,
			false);
		symbolTexture.SetPixels(
			ATLAS.GetPixels(
				col * ATLAS_SYMBOL_SIZE + ATLAS_SYMBOL_MARGIN,
				row * ATLAS_SYMBOL_SIZE + ATLAS_SYMBOL_MARGIN,
				ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2,
				ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2));
		
		return symbolTexture;
	}



	public void ResetTolerenceValues()
	{
		currentTexture = initBaseSymbolTexture();
	}



	/// <summary>
	/// Every difficulty draws 0 or 1, because integer Random.Range excludes its upper bound. The
	/// chosen index then selects one entry from each of five Game tables, and the matching symbol
	/// texture is rebuilt.
	/// </summary>
	public void RandomizeInsideContainer()
	{
		switch (difficulty)
		{
		case enumDifficulty.VeryEasy:
			randomContainer = Random.Range(0, 2);
			break;	
			
		case enumDifficulty.Easy:
			randomContainer = Random.Range(0, 2);
			break;	
			
		case enumDifficulty.Medium:
			randomContainer = Random.Range(0, 2);
			break;	
			
		case enumDifficulty.Hard:
			randomContainer = Random.Range(0, 2);
			break;
		}

		// Each of these Game tables needs at least two entries, because the index can be 1.
		missImportance = Game.mainSymbolsOverflowBorne[randomContainer];
		overflowImportance = Game.mainSymbolsLimitBeforeFail[randomContainer];
		speedTolerenceDecrement = Game.mainSymbolsSpeedTolerenceDecrement[randomContainer];
		percentageMultiplier = Game.mainSymbolsPercentageMultiplier[randomContainer];
		addNumber = Game.mainSymbolsAddNumber[randomContainer];

		ResetTolerenceValues();
	}

	/// <summary>
	/// Empty hook for subclasses; EnemyControllerStandard only forwards to it.
	/// </summary>
	public virtual void ChangeSymbolIfAllowed() {}
}
