/*
 * Drives one enemy through a state machine. Update runs the per-frame handler for currentState,
 * and ChangeState runs the Out handler of the old state, then the In handler of the new one, then
 * plays the clip named visualPath + "_" + animationString. StartFight either schedules
 * spawnWithDelay after spawnDelay or waits until each enemy in enemiesDeathBeforeSpawn has raised
 * the static onEnemyDie event. On spawn a symbol index is chosen, its tolerance values are copied
 * from Game's per-symbol arrays and its texture is cut from a shared atlas. GiveFeedback turns
 * scoreDrawing into score and moves the enemy to Death.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start and Update also run in the editor; both test Application.isPlaying, so outside play mode
/// Update does nothing but the optional ground snap.
/// </summary>
[ExecuteInEditMode]
public class Enemy : MonoBehaviour
{
    public enum enumDeathType
    {
        Default,
        Stunned,
        Death_Toad_Left,
        Death_Toad_Right,
        Death_Barrel,
        Death_Top,
    };

    [HideInInspector]
    public enum enumDifficulty
    {
        VeryEasy,
        Easy,
        Medium,
        Hard,
    }

    [HideInInspector]
    public enum stateMachine
    {
        None,
        Idle,
        PreAttack,
        Shoot,
        Death,
        Hidden,
        Hiding,
        Spawn,
        Unhide,
        Hit,
    }


    /// <summary>
    /// ChangeState assigns this after the Out and In handlers run, so inside those handlers it
    /// still holds the previous state.
    /// </summary>
    public stateMachine currentState = stateMachine.None;
    public bool despawnWhenOutOfCameraView;
    /// <summary>
    /// The atlas is a grid of 6 columns by 4 rows of 64-pixel cells; initBaseSymbolTexture trims 8
    /// pixels from each side, giving 48x48 symbol textures.
    /// </summary>
    protected static string ATLAS_TEXTURE_PATH = "Symbol_Atlas";
    protected static int ATLAS_COLUMN_COUNT = 6;
    protected static int ATLAS_ROW_COUNT = 4;
    protected static int ATLAS_SYMBOL_SIZE = 64;
    protected static int ATLAS_SYMBOL_MARGIN = 8;
    protected static float SHOOT_CAMERA_SHAKE_INTENSITY = 0.2f;
    protected static float SHOOT_CAMERA_SHAKE_DURATION = 0.3f;

    [HideInInspector]
    public int addNumber = 0;
    [HideInInspector]
    public Texture2D currentTexture = null;
    /// <summary>
    /// Prefabs taken from the VisualDraw on "PencilCam"; GiveFeedback uses index 3 for perfect, 2
    /// for good and 1 for success.
    /// </summary>
    protected GameObject[] feedback;
    [HideInInspector]
    public float timer = 0.0f;
    public bool hidden;
    public bool overWriteAttackTimers;

    public GameObject cameraInstance = null;
    List<Transform> waypoints = null;
    protected Transform iTransform;
    float verticalSpeed;
    float speed;
    protected Transform childPlane;
    Vector3 velocityTransform;
    protected GameObject visualContainer;
    int currentWaypoint = 0;
    Transform visualChild;
    Quaternion lookAt;
    protected int visualDifficulty;
    SymbolFramePicker framePicker = null;
    protected UvsAnimator animator = null;
    protected bool shootOnce;
    /// <summary>
    /// Shared by all enemies and reloaded from Resources in each Start.
    /// </summary>
    protected static Texture2D ATLAS;
    /// <summary>
    /// Recorded in Shoot2 before the shake and written back to the camera by afterShake.
    /// </summary>
    protected Vector3 beforeShakeCameraPosition;
    /// <summary>
    /// Set when the enemy spawns and again on leaving Shoot.
    /// </summary>
    public float tryShootStartTime;
    public float spawnDelay = 0.0f;
    protected Animation anim;
    protected Animation symbolAnim;

    [HideInInspector]
    public bool testWithEditor = false;
    [HideInInspector]
    public int priority = 0;
    [HideInInspector]
    public Color color;
    [HideInInspector]
    public float shootingModeTimerStart;
    [HideInInspector]
    public float percentageMultiplier = 1.0f;
    [HideInInspector]
    public Texture2D customTexture = null;

    [HideInInspector]
    public Color initialColor;
    /// <summary>
    /// This and the tolerance fields below it are overwritten from Game's per-symbol arrays
    /// whenever RandomizeInsideContainer runs.
    /// </summary>
    [HideInInspector]
    public float missImportance = 5.0f;
    [HideInInspector]
    public float overflowImportance = 20.0f;
    [HideInInspector]
    public int speedTolerenceDecrement = 1;
    [HideInInspector]
    public float missRatioTolerence = 1.0f;

    [HideInInspector]
    public float maximumPixelBeforePenalty = 200;
    [HideInInspector]
    public int numberOfStrokesMax = 3;
    /// <summary>
    /// Forced to 500 in Start and again in GiveFeedback, so an inspector value has no effect.
    /// </summary>
    [HideInInspector]
    public int maxScore = 500;
    /// <summary>
    /// Start replaces these three thresholds with 85, 65 and 50 before any scoring happens.
    /// </summary>
    [HideInInspector]
    public int perfectNeeded = 90;
    [HideInInspector]
    public int goodNeeded = 70;
    [HideInInspector]
    public int successNeeded = 60;

    [HideInInspector]
    public bool activateTargetable = false;
    [HideInInspector]
    public bool shootingIsActivated = false;
    [HideInInspector]
    public TextMesh label = null;
    /// <summary>
    /// Compared against the thresholds in GiveFeedback, which then resets it to 0.
    /// </summary>
    [HideInInspector]
    public float scoreDrawing = 0.0f;
    [HideInInspector]
    public enumDifficulty difficulty;
    public float delayBeforeShoot = 2.0f;
    public float timeInPreAttack = 3.0f;
    float maxFallSpeed = 20.0f;
    [HideInInspector]
    public float gravity = 10.0f;
    [HideInInspector]
    public int scoreLoss = 500;
    [HideInInspector]
    public float timeBeforeUnhide = 2.0f;

    /// <summary>
    /// When set, Update keeps the symbol plane's parent 1.8 units above the Visual container.
    /// </summary>
    public bool canHide;
    private bool shotOnce = false;


    public enum SpawnAnimations
    {
        normal,
        left,
        right,
        down,
        top,
        left2,
        right2,
    }
    public enum PickSymbols
    {
        Randomize,
        HorizontalLane, VerticalLane, DiagonalLaneRight,
        DiagonalLaneLeft, Cross, X, LessThan,
        MoreThan, Check, Triangle, Square,
        Diamond, Circle, N, Z, M
    };

    public enum HideAnimations
    {
        HideDown,
        HideLeft,
        HideRight,
    };

    public delegate void EnemyDieHandler(Enemy enemy);
    /// <summary>
    /// Static, so every enabled enemy hears every other enemy's death through onOtherEnemyDie.
    /// </summary>
    public static event EnemyDieHandler onEnemyDie;
    public delegate void EnemyShootHandler();
    public static event EnemyShootHandler onEnemyShoot;

    public SpawnAnimations spawnAnimation;
    public PickSymbols pickSymbol;
    public HideAnimations hideAnimation;
    public enumDeathType DeathAnim;

    public bool lockToEnemyHeight;
    public bool lockLookAtWaypoint;

    Vector3 moveDir = Vector3.zero;
    /// <summary>
    /// Zero-based symbol index; the frame picker takes it plus one, and the Game arrays and atlas
    /// cell use it directly.
    /// </summary>
    int randomContainer = 1;
    protected string visualPath = string.Empty;
    protected string hidingPath = string.Empty;
    /// <summary>
    /// Chosen by the In handlers; ChangeState plays visualPath + "_" + animationString, e.g.
    /// "X_Idle" for visualPath "X".
    /// </summary>
    protected string animationString = string.Empty;
    /// <summary>
    /// Static across all enemies; each InDeath increments it before passing it to the HUD.
    /// </summary>
    protected static int enemyKillCount = 0;

    /// <summary>
    /// When set, the enemy plays Running, shows its legs and has its iTween movement resumed on
    /// spawn and idle.
    /// </summary>
    public ObjectWaypoint moveStartWaypoint;
    public bool removeEnemyAfterMove;

    GameObject legs;

    /// <summary>
    /// Enemies that must die before this one spawns; onOtherEnemyDie removes them one by one.
    /// </summary>
    public List<Enemy> enemiesDeathBeforeSpawn = new List<Enemy>();

    public virtual void Start()
    {
        cameraInstance = GameObject.Find("Main Camera");
        // These thresholds replace any serialized values, so grading uses 85/65/50.
        successNeeded = 50;
        goodNeeded = 65;
        perfectNeeded = 85;

        if (Application.isPlaying)
        {
            visualContainer = transform.FindChild("Visual").gameObject;
            // Deactivates every child of Visual but keeps Visual itself active so its Animation
            // can still play; InSpawn reactivates the children.
            visualContainer.SetActiveRecursively(false);
            visualContainer.active = true;
            GameObject fx = transform.FindChild("Visual/FX").gameObject;
            anim = transform.FindChild("Visual").GetComponent<Animation>();

            if (fx)
            {
                fx.SetActiveRecursively(false);
            }

            ATLAS = Resources.Load(ATLAS_TEXTURE_PATH, typeof(Texture2D)) as Texture2D;
            iTransform = transform;

            iTransform.FindChild("Visual").GetComponent<Drawing2>().enabled = false;

            shootingModeTimerStart = float.NegativeInfinity;

            feedback = GameObject.Find("PencilCam").GetComponent<VisualDraw>().feedback;

            if (transform.FindChild("Label") != null)
            {
                label = iTransform.FindChild("Label").GetComponent<TextMesh>();
            }
            childPlane = transform.FindChild("symbolParent/symbolPlane");
            Transform legsHolder = transform.FindChild("Visual/Legs");

            if (legsHolder)
            {
                legs = legsHolder.gameObject;
            }

            // Keeps the symbol hidden until spawn unless testWithEditor is set.
            if (!testWithEditor)
            {
                childPlane.gameObject.active = false;
            }

            symbolAnim = childPlane.GetComponent<Animation>();
            framePicker = iTransform.FindChild("symbolParent/symbolPlane").GetComponent<SymbolFramePicker>();
            animator = iTransform.FindChild("Visual").GetComponent<UvsAnimator>();
            animator.VisibleAllChilds(0);

            maxScore = 500;
            iTransform.GetComponentInChildren<Drawing2>().enabled = false;
        }
    }

    /// <summary>
    /// Casts a ray straight down from 100 units above the enemy and sets its height to the hit
    /// point plus FightController.enemyHeight, e.g. ground at 2 and enemyHeight 1.5 gives y = 3.5;
    /// on no hit the position is left unchanged.
    /// </summary>
    void lockYPosition()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position + Vector3.up * 100.0f, -Vector3.up, out hit))
        {
            FightController fightController = FindObjectOfType(typeof(FightController)) as FightController;
            transform.position = new Vector3(transform.position.x, hit.point.y + fightController.enemyHeight, transform.position.z);
        }
    }

    public virtual void Update()
    {
        if (!Application.isPlaying)
        {
            if (lockToEnemyHeight && Game.LOCK_ENABLED)
            {
                lockYPosition();
            }
        }

        if (Application.isPlaying)
        {
            switch (currentState)
            {
                case stateMachine.None:
                    None();
                    break;

                case stateMachine.Idle:
                    Idle();
                    break;

                case stateMachine.Shoot:
                    Shoot();
                    break;

                case stateMachine.PreAttack:
                    PreAttack();
                    break;

                case stateMachine.Death:
                    Death();
                    break;

                case stateMachine.Spawn:
                    Spawn();
                    break;

                case stateMachine.Hiding:
                    Hiding();
                    break;

                case stateMachine.Hidden:
                    Hidden();
                    break;

                case stateMachine.Unhide:
                    Unhide();
                    break;

                case stateMachine.Hit:
                    Hit();
                    break;


            }

            // Makes the symbol follow the visual while it hides: a Visual container at y 0.5 puts
            // the symbol parent at y 2.3.
            if (canHide && visualContainer != null && childPlane != null)
            {
                Vector3 childPlaneNewPosition = new Vector3(visualContainer.transform.position.x, visualContainer.transform.position.y, visualContainer.transform.position.z);
                childPlaneNewPosition.y = childPlaneNewPosition.y + 1.8f;
                childPlane.parent.position = childPlaneNewPosition;

            }
        }
    }

    /// <summary>
    /// Order matters: the old state's Out handler runs first, then the new state's In handler,
    /// which may set animationString; transition FX are skipped for Spawn; currentState is
    /// assigned; then the clip is played at speed 3 for Hiding and Unhide and at speed 1 otherwise.
    /// The speed change is skipped when GetEnemyType returns 3. An In handler that leaves
    /// animationString alone replays the previous state's clip.
    /// </summary>
    public virtual void ChangeState(stateMachine state)
    {
        switch (currentState)
        {
            case stateMachine.None:
                OutNone();
                break;
            case stateMachine.Idle:
                OutIdle();
                break;
            case stateMachine.PreAttack:
                OutPreAttack();
                break;
            case stateMachine.Shoot:
                OutShoot();
                break;
            case stateMachine.Death:
                OutDeath();
                break;
            case stateMachine.Spawn:
                OutSpawn();
                break;
            case stateMachine.Hiding:
                OutHiding();
                break;
            case stateMachine.Hidden:
                OutHidden();
                break;
            case stateMachine.Unhide:
                OutUnhide();
                break;
            case stateMachine.Hit:
                OutHit();
                break;

            default:
                break;
        }

        switch (state)
        {
            case stateMachine.None:
                InNone();
                break;
            case stateMachine.Idle:
                InIdle();
                break;
            case stateMachine.PreAttack:
                InPreAttack();
                break;
            case stateMachine.Shoot:
                InShoot();
                break;
            case stateMachine.Death:
                InDeath();
                break;
            case stateMachine.Spawn:
                InSpawn();
                break;
            case stateMachine.Hiding:
                InHiding();
                break;
            case stateMachine.Hidden:
                InHidden();
                break;
            case stateMachine.Unhide:
                InUnhide();
                break;
            case stateMachine.Hit:
                InHit();
                break;

            default:
                break;
        }

        if (state != stateMachine.Spawn)
        {
            FXManager.instance.playEnemyTransition(transform);
        }

        currentState = state;

        if (GetEnemyType() != 3)
        {
            if (currentState == stateMachine.Hiding || currentState == stateMachine.Unhide)
            {
                anim[visualPath + "_" + animationString].speed = 3;
            }
            else
            {
                anim[visualPath + "_" + animationString].speed = 1;
            }
        }

        anim.Play(visualPath + "_" + animationString);
    }

    public virtual void ToggleGlow()
    {
        symbolAnim.Play("Symbol_warning_1");
    }

    public virtual void ResetColor()
    {
        HUD.instance.hitFx.active = false;
    }

    public virtual void OutIdle()
    {

    }

    public virtual void InIdle()
    {
        // Without a waypoint the enemy just idles; with one it runs, and iTween is resumed after
        // PreAttack paused it.
        if (moveStartWaypoint == null)
        {
            animationString = "Idle";
        }
        else
        {
            animationString = "Running";

            if (legs)
                legs.SetActiveRecursively(true);
            iTween.Resume(this.gameObject);
        }
    }

    /// <summary>
    /// Shows the visual, chooses the spawn clip, picks the symbol and its texture, enables drawing,
    /// and starts waypoint movement if a waypoint is set.
    /// </summary>
    public virtual void InSpawn()
    {
        // currentState still holds the previous state here, so an enemy that was dying skips all
        // spawn setup.
        if (currentState == stateMachine.Death)
        {
            return;
        }

        GameObject visual = transform.FindChild("Visual").gameObject;
        visual.SetActiveRecursively(true);
        if (moveStartWaypoint == null)
        {
            if (GetEnemyType() != 3)
            {
                if (legs)
                    legs.SetActiveRecursively(false);
            }

            switch (this.spawnAnimation)
            {
                case SpawnAnimations.down:
                    animationString = "Spawn_down";
                    break;
                case SpawnAnimations.top:
                    animationString = "Spawn_top";
                    break;
                case SpawnAnimations.left:
                    animationString = "Spawn_left";
                    break;
                case SpawnAnimations.right:
                    animationString = "Spawn_right";
                    break;
                // left2 and right2 reuse the Hide clips for spawning.
                case SpawnAnimations.left2:
                    animationString = "Hide_left";
                    break;
                case SpawnAnimations.right2:
                    animationString = "Hide_right";
                    break;
                default:
                    animationString = "Spawn";
                    break;
            }
        }
        else
        {
            animationString = "Running";
            if (legs)
                legs.SetActiveRecursively(true);
            iTween.Resume(this.gameObject);
        }
        // Picks the symbol and builds its texture before the symbol plane is shown.
        RandomizeInsideContainer();
        childPlane.gameObject.active = true;
        iTransform.GetComponentInChildren<Drawing2>().enabled = true;

        GameObject fx = transform.FindChild("Visual/FX").gameObject;
        if (fx)
        {
            fx.SetActiveRecursively(false);
        }

        if (moveStartWaypoint)
        {
            moveStartWaypoint.play(transform);
        }

        FXManager.instance.playEnemySpawn(transform);
    }

    /// <summary>
    /// Once the spawn clip stops, the state is written straight to Idle without ChangeState, so
    /// OutSpawn and InIdle do not run and no new clip starts.
    /// </summary>
    public virtual void Spawn()
    {
        if (!anim.isPlaying)
        {
            currentState = stateMachine.Idle;
        }
    }

    public virtual void None()
    {

    }

    public virtual void OutSpawn()
    {
        iTransform.GetComponentInChildren<Drawing2>().enabled = true;
        if (!testWithEditor)
        {

        }
    }

    public virtual void OutDeath()
    {

    }

    /// <summary>
    /// Picks the death clip, clears the shooting timer, hands the enemy back to FightController,
    /// hides the symbol and drawing, counts the kill, then raises onEnemyDie so waiting enemies can
    /// spawn.
    /// </summary>
    public virtual void InDeath()
    {
        if (legs)
            legs.SetActiveRecursively(false);

        switch (DeathAnim)
        {
            case enumDeathType.Default:
                animationString = "Death";
                break;

            case enumDeathType.Stunned:
                animationString = "Death_stunned";
                break;

            case enumDeathType.Death_Toad_Left:
                animationString = "Death_toad_left";
                break;

            case enumDeathType.Death_Toad_Right:
                animationString = "Death_toad_right";
                break;

            case enumDeathType.Death_Barrel:
                animationString = "Death_barrel";
                break;

            case enumDeathType.Death_Top:
                animationString = "Death_top";
                break;

            default:
                animationString = "Death";
                break;
        }

        shootingModeTimerStart = float.NegativeInfinity;
        FightController.instance.deactivateEnemy(this);
        iTransform.GetComponentInChildren<Drawing2>().enabled = false;
        childPlane.gameObject.active = false;
        HUD.instance.updateEnemyKill(++Enemy.enemyKillCount);

        if (Enemy.onEnemyDie != null)
        {
            // This also reaches this enemy's own onOtherEnemyDie; List.Remove returns false there
            // unless the enemy is in its own list.
            Enemy.onEnemyDie(this);
        }

        FXManager.instance.playEnemyDeath(transform);
        FXManager.instance.playCustom(transform);
    }

    public virtual void OutNone()
    {

    }

    public virtual void InNone()
    {

    }

    public virtual void Idle()
    {

    }

    /// <summary>
    /// Restarts tryShootStartTime at the moment the enemy leaves Shoot.
    /// </summary>
    public virtual void OutShoot()
    {
        shootOnce = false;
        tryShootStartTime = Time.time;
    }

    public virtual void InShoot()
    {
        childPlane.animation.Stop();
        shootingModeTimerStart = Time.time;
        animationString = "Shoot";
        // Shoot2 is called by name 0.7 seconds after the Shoot state begins.
        Invoke("Shoot2", 0.7f);
    }

    /// <summary>
    /// Skipped if the enemy died during the delay; otherwise shakes the main camera and raises
    /// onEnemyShoot.
    /// </summary>
    protected virtual void Shoot2()
    {
        if (currentState != stateMachine.Death)
        {
            beforeShakeCameraPosition = Camera.main.transform.position;
            iTween.ShakePosition(Camera.main.gameObject, iTween.Hash( "amount", Vector3.one * SHOOT_CAMERA_SHAKE_INTENSITY, 
                                                                        "time", SHOOT_CAMERA_SHAKE_DURATION,
                                                                            "oncomplete", "afterShake", "oncompletetarget", gameObject)); 
            
            if (Enemy.onEnemyShoot != null)
            {
                Enemy.onEnemyShoot();
            }
        }
    }

    /// <summary>
    /// Called by name through iTween's oncomplete; puts the camera back at the position recorded
    /// before the shake.
    /// </summary>
    void afterShake()
    {
        Debug.Log("Allo");
        Camera.main.transform.position = beforeShakeCameraPosition;
    }

    public virtual void Shoot()
    {

    }

    public virtual void OutPreAttack()
    {

    }

    public virtual void InPreAttack()
    {
        animationString = "PreAttack";
        ToggleGlow();
    }

    /// <summary>
    /// Runs each frame in PreAttack and keeps the symbol visible. Once the PreAttack clip reaches
    /// 0.5 seconds, the legs are hidden and iTween is paused so the enemy stops on its path; InIdle
    /// or InSpawn resumes it.
    /// </summary>
    public virtual void PreAttack()
    {
        childPlane.renderer.enabled = true;
        childPlane.gameObject.active = true;

        if (anim[visualPath + "_" + animationString].time >= 0.5)
        {
            if (legs)
                legs.SetActiveRecursively(false);
            iTween.Pause(this.gameObject);
        }
    }

    public virtual void InHit()
    {

    }

    public virtual void Hit()
    {

    }

    public virtual void OutHit()
    {

    }

    /// <summary>
    /// With no prerequisite enemies the spawn is scheduled now; otherwise onOtherEnemyDie schedules
    /// it when the list empties. Registration and sorting happen in both cases.
    /// </summary>
    public virtual void StartFight()
    {
        if (enemiesDeathBeforeSpawn.Count == 0)
        {
            Invoke("spawnWithDelay", this.spawnDelay);
        }
        FightController.mainEnemyList.Add(this);
        FightController.SortByType();
    }

    /// <summary>
    /// Called by name through Invoke.
    /// </summary>
    public virtual void spawnWithDelay()
    {
        tryShootStartTime = Time.time;
        ChangeState(stateMachine.Spawn);
        FightController.instance.activateEnemy(this);
    }

    /// <summary>
    /// Destroys the enemy when despawnWhenOutOfCameraView is set, the middle renderer is off-screen
    /// and the death clip has finished.
    /// </summary>
    public virtual void Death()
    {
        if (!iTransform.FindChild("Visual/parent_middle/middle").renderer.isVisible && despawnWhenOutOfCameraView)
            if (!anim.isPlaying)
                Destroy(iTransform.gameObject);
    }

    public virtual void InHidden()
    {
        childPlane.gameObject.active = false;
        iTransform.GetComponentInChildren<Drawing2>().enabled = false;
    }

    public virtual void Hidden()
    {

    }

    public virtual void OutHidden()
    {
    }
    public virtual void InHiding()
    {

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
        childPlane.gameObject.active = true;
    }

    public virtual void Unhide()
    {

    }

    public virtual void OutUnhide()
    {

    }

    /// <summary>
    /// Grades scoreDrawing against the thresholds, e.g. 70 with 85/65/50 is "good" and adds 500 *
    /// 75 / 100 = 375. Perfect gives 450 and success gives 300. Below the success threshold it adds
    /// 0, plays no FX and spawns no blink. The enemy moves to Death in every case.
    /// </summary>
    public virtual void GiveFeedback()
    {
        GameObject feedbackBlink = null;

        maxScore = 500;
        float finalScore = 0;

        if (scoreDrawing >= perfectNeeded)
        {
            finalScore = maxScore * 90 / 100;
            FXManager.instance.playPlayerShoot(transform);
            FXManager.instance.playDrawPerfect(transform);
            feedbackBlink = (GameObject)Instantiate(feedback[3], childPlane.position, Camera.mainCamera.transform.rotation);
        }
        else if (scoreDrawing < perfectNeeded && scoreDrawing >= goodNeeded)
        {
            finalScore = maxScore * 75 / 100;
            FXManager.instance.playPlayerShoot(transform);
            FXManager.instance.playDrawGood(transform);
            feedbackBlink = (GameObject)Instantiate(feedback[2], childPlane.position, Camera.mainCamera.transform.rotation);
        }
        else if (scoreDrawing < goodNeeded && scoreDrawing >= successNeeded)
        {
            finalScore = maxScore * 60 / 100;
            FXManager.instance.playPlayerShoot(transform);
            FXManager.instance.playDrawSuccess(transform);
            feedbackBlink = (GameObject)Instantiate(feedback[1], childPlane.position, Camera.mainCamera.transform.rotation);
        }

        Game.m_realScore += (int)finalScore;
        scoreDrawing = 0;

        ChangeState(stateMachine.Death);

        GameObject.Destroy(feedbackBlink, 0.5f);
    }

    /// <summary>
    /// Shows customTexture on the symbol plane and resets the label to "0".
    /// </summary>
    public void ResetCustomTexture()
    {
        currentTexture = customTexture;
        childPlane.renderer.material.mainTexture = currentTexture;
        if (label != null)
        {
            label.text = "0";
        }
    }

    /// <summary>
    /// Copies one atlas cell without its margin. Rows count from the top while texture pixels start
    /// at the bottom. Container 7, for example, gives column 7 % 6 = 1, row 4 - 1 - 1 = 2, and
    /// reads 48x48 pixels at (72, 136). Indices 0 to 23 map to cells, and the atlas must be
    /// readable for GetPixels.
    /// </summary>
    public virtual Texture2D initBaseSymbolTexture()
    {
        int container = randomContainer;

        int columnIndex = container % ATLAS_COLUMN_COUNT;
        int rowIndex = ATLAS_ROW_COUNT - container / ATLAS_COLUMN_COUNT - 1;

        Texture2D atlasCopy = new Texture2D(ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2, ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2, TextureFormat.ARGB32, false);

        atlasCopy.SetPixels(ATLAS.GetPixels(columnIndex * ATLAS_SYMBOL_SIZE + ATLAS_SYMBOL_MARGIN, rowIndex * ATLAS_SYMBOL_SIZE + ATLAS_SYMBOL_MARGIN, ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2, ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2));
        return atlasCopy;
    }

    public virtual void ResetTolerenceValues()
    {
        currentTexture = initBaseSymbolTexture();
    }

    /// <summary>
    /// Random.Range with equal integer bounds returns that bound, so Randomize gives 6 on VeryEasy
    /// and 7 otherwise. A fixed pick is shifted down by one because Randomize is 0, e.g.
    /// HorizontalLane (1) gives 0 and M (16) gives 15. The index then drives the frame, the copied
    /// tolerances and the texture.
    /// </summary>
    public virtual void RandomizeInsideContainer()
    {
        if (pickSymbol == PickSymbols.Randomize)
        {
            switch (difficulty)
            {
                case enumDifficulty.VeryEasy: randomContainer = UnityEngine.Random.Range(6, 6); break;
                case enumDifficulty.Easy: randomContainer = UnityEngine.Random.Range(7, 7); break;
                case enumDifficulty.Medium: randomContainer = UnityEngine.Random.Range(7, 7); break;
                case enumDifficulty.Hard: randomContainer = UnityEngine.Random.Range(7, 7); break;

            }
        }
        else
        {
            randomContainer = ((int)pickSymbol - 1);
        }

        framePicker.GoToFrameAndStop2(randomContainer + 1);

        missImportance = Game.mainSymbolsOverflowBorne[randomContainer];
        overflowImportance = Game.mainSymbolsLimitBeforeFail[randomContainer];
        speedTolerenceDecrement = Game.mainSymbolsSpeedTolerenceDecrement[randomContainer];
        percentageMultiplier = Game.mainSymbolsPercentageMultiplier[randomContainer];
        maximumPixelBeforePenalty = Game.mainSymbolsMaximumPixelBeforePenalty[randomContainer];
        addNumber = Game.mainSymbolsAddNumber[randomContainer];
        missRatioTolerence = Game.mainSymbolsMissRatioTolerence[randomContainer];
        numberOfStrokesMax = Game.mainSymbolsNumberOfStrokesMax[randomContainer];

        ResetTolerenceValues();

    }


    public virtual void ChangeSymbolIfAllowed()
    {
    }

    /// <summary>
    /// 0 here; ChangeState leaves clip speed untouched for type 3.
    /// </summary>
    public virtual int GetEnemyType()
    {
        return 0;
    }

    /// <summary>
    /// Removes the dying enemy from the prerequisites and schedules this enemy's spawn once the
    /// last one has died.
    /// </summary>
    void onOtherEnemyDie(Enemy enemy)
    {
        if (enemiesDeathBeforeSpawn.Remove(enemy))
        {
            if (enemiesDeathBeforeSpawn.Count == 0)
            {
                Invoke("spawnWithDelay", this.spawnDelay);
            }
        }
    }

    /// <summary>
    /// The subscription follows the component's enabled state, so a disabled enemy does not see
    /// deaths.
    /// </summary>
    void OnEnable()
    {
        Enemy.onEnemyDie += onOtherEnemyDie;
    }

    void OnDisable()
    {
        Enemy.onEnemyDie -= onOtherEnemyDie;
    }

    /// <summary>
    /// In the editor, draws a yellow arrow toward the start waypoint.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (moveStartWaypoint)
        {
            Gizmos.color = Color.yellow;
            Utils.drawLineArrow(transform.position, moveStartWaypoint.transform.position);
        }
    }
}
