/*
 * Runs the drawing fight. When CameraController raises its fight-enter event, every Enemy under
 * the fight transform is started and drawing is enabled. On each frame, Update scans the static
 * mainEnemyList for the best drawing score above an enemy's threshold, gives that enemy feedback,
 * resets every other score, and either removes a regular winner or marks a boss as hit. Removing
 * the last enemy turns drawing off and, after fightEndDelay, raises onFightExit with the waypoint
 * and fight saved on entry. The enemy list, priority group and kill-all flag are static, so they
 * outlive the instance until InitStatic or Awake resets them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FightController : MonoBehaviour
{
	public delegate void CombatExitHandler ( Waypoint waypoint, Transform fight );
	/// <summary>
	/// Raised by callFightExitAfterDelay with the waypoint and fight stored by onFightEnter.
	/// </summary>
	public static event CombatExitHandler onFightExit;

	public static FightController instance;

	private static Transform camera = null;
	/// <summary>
	/// Holds one score per enemy, filled by the validate methods until the count reaches
	/// activeEnemyCount.
	/// </summary>
	private Dictionary<Enemy, float> activeEnemyScores = new Dictionary<Enemy, float>();

	/// <summary>
	/// activateEnemy raises it and deactivateEnemy lowers it; the validate methods compare against
	/// it to know when every score is in.
	/// </summary>
	public static int activeEnemyCount = 0;

    /// <summary>
    /// Enemies still in the fight; KillEnemy scans it every frame and removeEnemy shrinks it.
    /// </summary>
    public static List<Enemy> mainEnemyList = new List<Enemy>();
    public static float timerGroupEnemyStart = 0;
    /// <summary>
    /// The current priority group moves up by one once no enemy of that priority remains, and
    /// timerGroupEnemyStart records when that happened.
    /// </summary>
    public static float priorityGroupEnemy = 0;
    /// <summary>
    /// Once set, Update calls killAllEnemysOnTheScreen again on every frame in which the list still
    /// holds enemies.
    /// </summary>
    public static bool killAllEnemys = false;

	[HideInInspector]
	public bool isFighting;

	[HideInInspector]
	public Waypoint currentWaypoint;
	private Transform currentFight;
    /// <summary>
    /// When true, emptying the list does not call doFightExit, so onFightExit is not raised from
    /// removeEnemy.
    /// </summary>
    public bool stayOnTheSameWayPointForBossFight = false;

	public float enemyHeight = 1f;

	public float fightEndDelay = 2f;
	private VisualDraw visualDraw;

    private int enemyCount;

	public GameObject cameraInstance;
    private BossEnemy bossEnemy;

    /// <summary>
    /// Static fields survive scene loads, so this puts them back to their starting values for a new
    /// run.
    /// </summary>
    public static void InitStatic()
    {
        mainEnemyList = new List<Enemy>();
        timerGroupEnemyStart = 0;
        priorityGroupEnemy = 0;
        killAllEnemys = false;
    }

	void Awake()
	{
		instance = this;
        mainEnemyList = new List<Enemy>();
	}

	void Start()
	{
		cameraInstance = GameObject.Find("Main Camera");
        // Two VisualDraw lookups are made: pencilCam by object name and visualDraw as the first
        // found. Entering a fight enables the first, and exiting disables the second.
        pencilCam = GameObject.Find("PencilCam").GetComponent<VisualDraw>();
        visualDraw = FindObjectOfType(typeof(VisualDraw)) as VisualDraw;
		if (visualDraw)
		{
            visualDraw.drawNow = false;
		}
	}

	public void onFightEnter ( Waypoint waypoint, Transform fight )
	{
		currentWaypoint = waypoint;
		currentFight = fight;
		isFighting = true;
        pencilCam.drawNow = true;
        doFight ();
	}

    private VisualDraw pencilCam;
    void Update()
    {
        // Runs every frame, so a score written by drawing is judged on the next frame.
        KillEnemy();

        if (killAllEnemys && mainEnemyList.Count > 0)
            killAllEnemysOnTheScreen();
    }

	/// <summary>
	/// Sets scoreDrawing to 100 on every living enemy in the fight, so the next KillEnemy scan
	/// picks one of them as long as 100 is above its successNeeded.
	/// </summary>
	private void cheatFight()
	{
		float fightEndDelayCached = fightEndDelay;
		fightEndDelay = 0f;
		Enemy[] enemies = currentFight.GetComponentsInChildren<Enemy>();
		foreach (Enemy e in enemies)
		{
			if (e.currentState != Enemy.stateMachine.Death)
            	e.scoreDrawing = 100f;
		}
		fightEndDelay = fightEndDelayCached;
	}

	/// <summary>
	/// Counts and starts each active Enemy below the fight transform.
	/// </summary>
	private void doFight ()
	{
		enemyCount = 0;
		Enemy[] enemies = currentFight.GetComponentsInChildren<Enemy> ();
		foreach ( Enemy enemy in enemies )
		{
			enemyCount++;
			enemy.StartFight ();
		}
	}

	private void doFightExit ()
	{
		isFighting = false;
		visualDraw.drawNow = false;
		// Invoke calls the method by name after fightEndDelay seconds, so renaming
		// callFightExitAfterDelay would stop the exit silently.
		Invoke ( "callFightExitAfterDelay", fightEndDelay );
	}

	private void callFightExitAfterDelay ()
	{
		if (onFightExit != null)
		{
			onFightExit ( currentWaypoint, currentFight );
		}
	}

	/// <summary>
	/// Only the first score from each enemy is kept; the batch is judged when the count equals
	/// activeEnemyCount.
	/// </summary>
	private void onValidateDrawing ( Enemy enemy, float score )
	{
		if (activeEnemyScores.ContainsKey(enemy))
		{
			return;
		}
		activeEnemyScores.Add ( enemy, score );

		if (activeEnemyScores.Count == activeEnemyCount)
		{
			onValidatedAllDrawing();
		}
	}

	private void onValidatedAllDrawing()
	{
		// Drops enemies that are shooting, hidden or dead, then orders the rest by score, highest
		// first. ElementAt(0) is the best candidate, and it wins only if its score is at least its
		// own successNeeded, for example 0.8 against 0.75.
		activeEnemyScores =
		(from entry in activeEnemyScores where entry.Key.currentState != Enemy.stateMachine.Shoot &&
			entry.Key.currentState != Enemy.stateMachine.Hidden && entry.Key.currentState != Enemy.stateMachine.Death  orderby entry.Value descending select entry).ToDictionary(pair => pair.Key,
		               pair => pair.Value);

		// With no entry left after the filter there is nothing to judge.
		if (activeEnemyScores.Count > 0 && activeEnemyScores.ElementAt(0).Value >= activeEnemyScores.ElementAt(0).Key.successNeeded)
		{
			doEnemyFeedBack( activeEnemyScores.ElementAt ( 0 ).Key, activeEnemyScores.ElementAt ( 0 ).Value );
		}

		// Emptying the map lets the next round collect fresh scores.
		activeEnemyScores.Clear();
	}

	/// <summary>
	/// Collects scores the same way as onValidateDrawing, but the full batch is judged without a
	/// threshold.
	/// </summary>
	private void onForceValidateDrawing ( Enemy enemy, float score )
	{
		if (activeEnemyScores.ContainsKey(enemy))
		{
			return;
		}
		activeEnemyScores.Add ( enemy, score );

		if (activeEnemyScores.Count == activeEnemyCount)
		{
			onForceValidateAllDrawing();
		}
	}

	private void onForceValidateAllDrawing()
	{
		activeEnemyScores =
		(from entry in activeEnemyScores where entry.Key.currentState != Enemy.stateMachine.Shoot &&
			entry.Key.currentState != Enemy.stateMachine.Hidden && entry.Key.currentState != Enemy.stateMachine.Death orderby entry.Value descending select entry).ToDictionary(pair => pair.Key,
		                               pair => pair.Value);

		// The top remaining enemy gets feedback whatever its score, and then all drawing is wiped.
		if (activeEnemyScores.Count > 0)
			doEnemyFeedBack( activeEnemyScores.ElementAt ( 0 ).Key, activeEnemyScores.ElementAt ( 0 ).Value );
		visualDraw.ClearAllDraw();
	}

	private void doEnemyFeedBack ( Enemy enemy, float score )
	{
	}

	public void activateEnemy(Enemy enemy)
	{
		// The first enemy to become active switches drawing on.
		if (activeEnemyCount == 0)
		{
			visualDraw.drawNow = true;
		}
		activeEnemyCount++;
	}

	public void deactivateEnemy(Enemy enemy)
	{
		activeEnemyCount--;
	}

	void OnEnable()
	{
		CameraController.onFightEnter += onFightEnter;
	}

	void OnDisable()
	{
		CameraController.onFightEnter -= onFightEnter;
	}

    /// <summary>
    /// Picks at most one winner per frame across all enemies: the highest score strictly above that
    /// enemy's successNeeded. Any positive score marks that a shape was drawn, so a drawing that no
    /// enemy accepts counts as a miss.
    /// </summary>
    private void KillEnemy()
	{
        bool shapeDrawn = false;
        bool killIT = false;
        Enemy winnerEnemy = null;
        float bestScore = float.NegativeInfinity;

        int winnerSlot = -1;
        int cpt = 0;

        foreach (Enemy e in mainEnemyList)
        {
            // Type 3 is handled as a boss, whose scores sit in per-phase slot lists instead of
            // scoreDrawing.
            if (e.GetEnemyType() != 3)
            {
                if (e.scoreDrawing > e.successNeeded)
                {
                    // Example: with thresholds of 0.5 and scores of 0.7 and 0.9, the 0.9 enemy
                    // wins and the 0.7 score is reset. If only 0.3 was drawn, there is no winner
                    // and the miss branch runs.
                    if (e.scoreDrawing > bestScore)
                    {
                        winnerEnemy = e;
                        bestScore = e.scoreDrawing;
                    }
                    shapeDrawn = true;
                }
                if (e.scoreDrawing > 0)
                    shapeDrawn = true;
            }
            else
            {
                bossEnemy = e.GetComponent<BossEnemy>();
                cpt = 0;
                if (bossEnemy.currentPhase == 1)
                {
                    // phase 1
                    foreach (float score in bossEnemy.scorePhase1)
                    {
                        // A slot holding -1 is skipped; cpt follows the foreach position, so the
                        // index matches score.
                        if (bossEnemy.scorePhase1[cpt] != -1)
                        {
                            if (score > e.successNeeded)
                            {
                                if (score > bestScore)
                                {
                                    winnerEnemy = e;
                                    bestScore = score;
                                    // The winning slot is kept in winnerSlot, but nothing below
                                    // reads it.
                                    winnerSlot = cpt;
                                }
                                shapeDrawn = true;
                            }
                            if (score > 0)
                                shapeDrawn = true;
                        }
                        cpt++;
                    }
                }
                if (bossEnemy.currentPhase == 2)
                {
                    // phase 2
                    foreach (float score in bossEnemy.scorePhase2)
                    {
                        if (bossEnemy.scorePhase2[cpt] != -1)
                        {
                            if (score > e.successNeeded)
                            {
                                if (score > bestScore)
                                {
                                    winnerEnemy = e;
                                    bestScore = score;
                                    winnerSlot = cpt;
                                }
                                shapeDrawn = true;
                            }
                            if (score > 0)
                                shapeDrawn = true;
                        }
                        cpt++;
                    }
                }
                if (bossEnemy.currentPhase == 3)
                {
                    // phase 3
                    foreach (float score in bossEnemy.scorePhase3)
                    {
                        if (bossEnemy.scorePhase3[cpt] != -1)
                        {
                            if (score > e.successNeeded)
                            {
                                if (score > bestScore)
                                {
                                    winnerEnemy = e;
                                    bestScore = score;
                                    winnerSlot = cpt;
                                }
                                shapeDrawn = true;
                            }
                            if (score > 0)
                                shapeDrawn = true;
                        }
                        cpt++;
                    }
                }
                        
            }
        }

        if (winnerEnemy != null && shapeDrawn)
        {
            if (winnerEnemy.GetEnemyType() == 3)
            {
                // A boss winner stays in the list with getHit set, and every other enemy's scores
                // are cleared.
                foreach (Enemy e in mainEnemyList)
                {
                    if (winnerEnemy != e)
                    {
                        ResetScores(e);
                    }
                    else
                    {
                        e.GiveFeedback();
                        winnerEnemy.GetComponent<BossEnemy>().getHit = true;
                    }
                }

            }
            else
            {
                // Removal waits until after this loop, because removing from mainEnemyList while
                // enumerating it would throw.
                foreach (Enemy e in mainEnemyList)
                {
                    if (winnerEnemy != e)
                    {
                        ResetScores(e);
                    }
                    else
                    {
                        e.GiveFeedback();
                        killIT = true;
                    }
                }

                if (killIT)
                {
                    removeEnemy(winnerEnemy);
                    // Example: with priorities 0, 0 and 1 and the group at 0, killing the second 0
                    // leaves none of that priority, so the group becomes 1 and its timer restarts.
                    if (winnerEnemy.priority == priorityGroupEnemy && !mainEnemyList.Exists(e => e.priority == priorityGroupEnemy))
                    {
                        priorityGroupEnemy++;
                        timerGroupEnemyStart = Time.time;
                    }
                }
            }
        }
        // On a miss, the code shows feedback, plays a sound and logs an event labelled with the
        // waypoint's parent name plus its own name. It then clears every score so the same drawing
        // is not judged again.
        if(shapeDrawn && winnerEnemy == null)
        {
            MissFeedback();
            FXManager.instance.playDrawMiss(Camera.main.transform);
            string label = CameraPath.mCurrentWayPoint.transform.parent.gameObject.name + CameraPath.mCurrentWayPoint.name;
            GoogleAnalyticsHelper.LogEvent("Behavior", "Behavior", "PatternMiss", label, 1);
            foreach (Enemy e in mainEnemyList)
            {
                ResetScores(e);
            }
        }
        // Moves the shown score one step per frame toward the real score.
        if (Game.m_score != Game.m_realScore)
            AdjustScore();
    }

    public void ResetScores(Enemy enemy)
    {
        int cptTab = 0;
        // Clears scoreDrawing for every enemy, and for a boss also every enabled phase slot; slots
        // holding -1 stay -1.
        enemy.scoreDrawing = 0;
        if (enemy.GetEnemyType() == 3)
        {
            BossEnemy bossEnemy = enemy.GetComponent<BossEnemy>();
            cptTab = 0;
            // Iterates over a copy so that writing to the slots does not disturb the enumeration.
            foreach (float score in bossEnemy.scorePhase1.ToArray())
            {
                if (bossEnemy.scorePhase1[cptTab] != -1)
                {
                    bossEnemy.scorePhase1[cptTab] = 0;
                }
                cptTab++;
            }
            cptTab = 0;
            foreach (float score in bossEnemy.scorePhase2.ToArray())
            {
                if (bossEnemy.scorePhase2[cptTab] != -1)
                {
                    bossEnemy.scorePhase2[cptTab] = 0;
                }
                cptTab++;
            }
            cptTab = 0;
            foreach (float score in bossEnemy.scorePhase3.ToArray())
            {
                if (bossEnemy.scorePhase3[cptTab] != -1)
                {
                    bossEnemy.scorePhase3[cptTab] = 0;
                }
                cptTab++;
            }
        }
    }

    public void removeEnemy(Enemy enemy)
    {
        mainEnemyList.Remove(enemy);
        // Ends the fight when the list empties, unless a boss fight holds the waypoint.
        if (mainEnemyList.Count == 0 && !stayOnTheSameWayPointForBossFight)
            doFightExit();
    }

    public void killAllEnemysOnTheScreen()
    {
        killAllEnemys = true;
        // The list is copied because removeEnemy changes mainEnemyList while the loop runs.
        List<Enemy> enemyList = new List<Enemy>();
        enemyList = new List<Enemy>();
        for (int cpt = 0; cpt < mainEnemyList.Count; cpt++)
        {
            enemyList.Add(mainEnemyList[cpt]);
        }
        for (int cpt = 0; cpt < enemyList.Count; cpt++)
        {
            enemyList[cpt].ChangeState(Enemy.stateMachine.Death);
            removeEnemy(enemyList[cpt]);
        }
        // removeEnemy has already run doFightExit on the last enemy unless the boss fight holds the
        // waypoint or the list was empty.
        if (enemyList.Count == 0 || stayOnTheSameWayPointForBossFight)
            doFightExit();
    }

    private void GiveFeedBackToAll()
    {
        foreach (Enemy e in mainEnemyList)
        {
            if (e.scoreDrawing > e.successNeeded)
            {
                e.GiveFeedback();
            }
        }
    }

    /// <summary>
    /// Steps m_score toward m_realScore. A gap over 20 closes by a tenth of itself, using integer
    /// division; a smaller gap closes by one. Example: going from 100 to 150 the gap is 50, so the
    /// score moves 5 this frame; at a gap of 15 it moves 1.
    /// </summary>
    public void AdjustScore()
    {
        int dist;
        if (Game.m_score < Game.m_realScore)
        {
            dist = Game.m_realScore - Game.m_score;
            if(dist >20)
                Game.m_score += (dist / 10);
            else
                Game.m_score ++;
        }
        else if (Game.m_score > Game.m_realScore)
        {
            dist = Game.m_score - Game.m_realScore;
            if (dist > 20)
                Game.m_score -= dist/10;
            else
                Game.m_score--;
        }
    }

    public static void SortByType()
    {
        // Sorts ascending by enemy type, so type 3 bosses come after lower types.
        mainEnemyList.Sort((Enemy t1, Enemy t2) => { return t1.GetEnemyType().CompareTo(t2.GetEnemyType()); });
    }

    public static void SortByDelayOfShoot()
    {
        // Sorts by time elapsed since tryShootStartTime, longest first. With starts at 2 s and 5 s
        // and the time now 10 s, the elapsed times are 8 and 5, so the enemy that began at 2 s
        // sorts first.
        mainEnemyList.Sort((Enemy t1, Enemy t2) => { return (Time.time - t2.tryShootStartTime).CompareTo(Time.time - t1.tryShootStartTime); });
    }

    public void MissFeedback()
    {
        GameObject feedbackGO = null;
        Vector3 startPos = new Vector3(0, 0, -5);

        // Spawns the first feedback prefab and places it 8 units along the main camera's local
        // forward axis. It then detaches the object so it stays where it is, and destroys it after
        // half a second.
        feedbackGO = (GameObject)Instantiate(pencilCam.feedback[0], Camera.mainCamera.transform.position + startPos, Quaternion.identity);
        feedbackGO.transform.parent = Camera.mainCamera.transform;
        feedbackGO.transform.localPosition = new Vector3(0, 0, 8);
        feedbackGO.transform.parent = null;
        Destroy(feedbackGO, 0.5f);

        // After a miss, each enemy may swap its symbol.
        foreach (Enemy e in mainEnemyList)
            e.ChangeSymbolIfAllowed();
        
    }
}
