/*
 * Runs a three-phase boss fight. Each phase shows a set of symbols that the player must draw, then
 * hides the boss and moves it along a waypoint path between phases. Start finds each phase's
 * symbol planes among the children, and SetSymbols fills the per-phase lists in parallel with them
 * from the Game tables. GiveFeedback grades each symbol's score and marks it done. Update and Hit
 * then turn a finished set into armor falling off, Hiding, the next ChangePhase, or Death. The
 * shared flags changeNextPhase and getHit, together with tryShootStartTime and timerHit, set the
 * order of state changes from frame to frame.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BossEnemy : Enemy
{
	#region Variables

	/// <summary>
	/// Scratch index shared by SetSymbols and initBaseSymbolTexture. SetSymbols must assign it
	/// before calling initBaseSymbolTexture, which reads it to pick the atlas cell.
	/// </summary>
	private int symbolIndex;

	/// <summary>
	/// Phase 0 is before the fight starts. Phases 1 to 3 each have their own symbol set, and
	/// ChangePhase(4) removes the boss from the fight and raises onEnemyDie.
	/// </summary>
	public int currentPhase;

	/// <summary>
	/// Holds the state the boss was in before it was hit. Update does not overwrite it while the
	/// boss is already in Hit, so repeated hits keep the original state.
	/// </summary>
	public stateMachine previousState;

	/// <summary>
	/// Read by Spawn, Hiding and Unhide, which clear it, so each true value advances the phase
	/// logic at most once.
	/// </summary>
	public bool changeNextPhase;

	/// <summary>
	/// Stops Hit from adding a Rigidbody and MeshCollider to the same armor piece on every frame.
	/// It is cleared again when the boss starts hiding.
	/// </summary>
	private bool addedFallComponents;

	/// <summary>
	/// GiveFeedback raises this flag and the next Update consumes it, so the switch to the Hit
	/// state happens in Update rather than inside the feedback call.
	/// </summary>
	public bool getHit;

	public static event EnemyDieHandler onEnemyDie;

	/// <summary>
	/// These timers start at negative infinity, so any difference Time.time minus the timer is
	/// infinite until the timer is stamped.
	/// </summary>
	private float timerDesactivateDrawing = float.NegativeInfinity;

	/// <summary>
	/// Once true, Update no longer disables Drawing2 on its half-second startup timer.
	/// </summary>
	public bool firstUpdate;

	private float timerDesactivateDrawingStart = float.NegativeInfinity;

	private float timerTestStart = float.NegativeInfinity;

	private float timerHit = float.NegativeInfinity;

	protected VisualDraw pencilCam;

	public delegate void EnemyDieHandler(Enemy enemy);

	public Transform firstEnemyWave;

	public Transform secondEnemyWave;

	public Transform thirdEnemyWave;

	public ObjectBossWaypoint moveBossStartWaypoint;

	public GameObject chestToSlideDown;

	public GameObject headToSlideDown;

	/// <summary>
	/// The per-phase lists below run in parallel: entry i in each list belongs to symbolsPhaseN[i].
	/// SetSymbols appends to them in the same order that Start discovered the symbols.
	/// </summary>
	[HideInInspector]
	public List<Transform> symbolsPhase1 = new List<Transform>();

	[HideInInspector]
	public List<Transform> symbolsPhase2 = new List<Transform>();

	[HideInInspector]
	public List<Transform> symbolsPhase3 = new List<Transform>();

	/// <summary>
	/// Inspector-chosen symbol per slot. SetSymbols casts each entry to int and subtracts one to
	/// get a zero-based index into the Game symbol tables, so each list needs at least as many
	/// entries as its phase has symbols.
	/// </summary>
	public List<PickSymbols> symbolPickPhase1 = new List<PickSymbols>();

	public List<PickSymbols> symbolPickPhase2 = new List<PickSymbols>();

	public List<PickSymbols> symbolPickPhase3 = new List<PickSymbols>();

	[HideInInspector]
	public List<Texture2D> symbolTexturesPhase1 = new List<Texture2D>();

	[HideInInspector]
	public List<Texture2D> symbolTexturesPhase2 = new List<Texture2D>();

	[HideInInspector]
	public List<Texture2D> symbolTexturesPhase3 = new List<Texture2D>();

	[HideInInspector]
	public List<float> symbolOverFlowBornePhase1 = new List<float>();

	[HideInInspector]
	public List<float> symbolOverFlowBornePhase2 = new List<float>();

	[HideInInspector]
	public List<float> symbolOverFlowBornePhase3 = new List<float>();

	[HideInInspector]
	public List<float> symbolLimitBeforeFailPhase1 = new List<float>();

	[HideInInspector]
	public List<float> symbolLimitBeforeFailPhase2 = new List<float>();

	[HideInInspector]
	public List<float> symbolLimitBeforeFailPhase3 = new List<float>();

	[HideInInspector]
	public List<float> percentageMultiplierPhase1 = new List<float>();

	[HideInInspector]
	public List<float> percentageMultiplierPhase2 = new List<float>();

	[HideInInspector]
	public List<float> percentageMultiplierPhase3 = new List<float>();

	[HideInInspector]
	public List<float> maximumPixelBeforePenaltyPhase1 = new List<float>();

	[HideInInspector]
	public List<float> maximumPixelBeforePenaltyPhase2 = new List<float>();

	[HideInInspector]
	public List<float> maximumPixelBeforePenaltyPhase3 = new List<float>();

	[HideInInspector]
	public List<int> minimumPixelBeforeFailPhase1 = new List<int>();

	[HideInInspector]
	public List<int> minimumPixelBeforeFailPhase2 = new List<int>();

	[HideInInspector]
	public List<int> minimumPixelBeforeFailPhase3 = new List<int>();

	[HideInInspector]
	public List<int> numberOfStrokesMaxPhase1 = new List<int>();

	[HideInInspector]
	public List<int> numberOfStrokesMaxPhase2 = new List<int>();

	[HideInInspector]
	public List<int> numberOfStrokesMaxPhase3 = new List<int>();

	[HideInInspector]
	public List<float> missRatioTolerencePhase1 = new List<float>();

	[HideInInspector]
	public List<float> missRatioTolerencePhase2 = new List<float>();

	[HideInInspector]
	public List<float> missRatioTolerencePhase3 = new List<float>();

	/// <summary>
	/// A score of -1 marks a symbol as already graded. Hit treats a phase as finished only when
	/// every entry in that phase's list equals -1.
	/// </summary>
	[HideInInspector]
	public List<float> scorePhase1 = new List<float>();

	[HideInInspector]
	public List<float> scorePhase2 = new List<float>();

	[HideInInspector]
	public List<float> scorePhase3 = new List<float>();

	#endregion

	#region Functions

	private static FightController fightController = null;

	public void Awake()
	{

		// These lists are public and serialized, and the class also runs in edit mode, so they are
		// emptied when play begins. That lets SetSymbols append from index 0, in step with the
		// symbol transforms.
		if (Application.isPlaying)
		{
			symbolTexturesPhase1 = new List<Texture2D>();
			symbolTexturesPhase2 = new List<Texture2D>();
			symbolTexturesPhase3 = new List<Texture2D>();
			symbolOverFlowBornePhase1 = new List<float>();
			symbolOverFlowBornePhase2 = new List<float>();
			symbolOverFlowBornePhase3 = new List<float>();
			symbolLimitBeforeFailPhase1 = new List<float>();
			symbolLimitBeforeFailPhase2 = new List<float>();
			symbolLimitBeforeFailPhase3 = new List<float>();
			percentageMultiplierPhase1 = new List<float>();
			percentageMultiplierPhase2 = new List<float>();
			percentageMultiplierPhase3 = new List<float>();
			maximumPixelBeforePenaltyPhase1 = new List<float>();
			maximumPixelBeforePenaltyPhase2 = new List<float>();
			maximumPixelBeforePenaltyPhase3 = new List<float>();
			minimumPixelBeforeFailPhase1 = new List<int>();
			minimumPixelBeforeFailPhase2 = new List<int>();
			minimumPixelBeforeFailPhase3 = new List<int>();
			numberOfStrokesMaxPhase1 = new List<int>();
			numberOfStrokesMaxPhase2 = new List<int>();
			numberOfStrokesMaxPhase3 = new List<int>();
			missRatioTolerencePhase1 = new List<float>();
			missRatioTolerencePhase2 = new List<float>();
			missRatioTolerencePhase3 = new List<float>();
			scorePhase1 = new List<float>();
			scorePhase2 = new List<float>();
			scorePhase3 = new List<float>();
		}
	}

	/// <summary>
	/// Runs only in play mode. It fetches scene singletons by object name, so an object named
	/// PencilCam and one named Fight Controller must exist or GetComponent fails.
	/// </summary>
	public override void Start()
	{

		if (Application.isPlaying)
		{
			Transform symbol = null;

			int i = 1;

			pencilCam = GameObject.Find("PencilCam").GetComponent<VisualDraw>();

			fightController = GameObject.Find("Fight Controller").GetComponent<FightController>();

			canHide = true;

			// Grade thresholds that GiveFeedback compares scores against: 50 for success, 65 for
			// good and 85 for perfect.
			successNeeded = 50;

			goodNeeded = 65;

			perfectNeeded = 85;

			currentPhase = 0;

			base.Start();

			// Drawing2 is turned on here and switched off by Update about half a second later.
			transform.GetComponentInChildren<Drawing2>().enabled = true;


			timerDesactivateDrawingStart = Time.time;

			// The i == 1 test lets the loop start even while symbol is still null. The loop then
			// walks symbolParent1, symbolParent2 and so on until the first missing one. For
			// example, with parents 1 to 3 present, lookups run for i = 1 to 4 and three symbols
			// are added. A gap at 2 would stop the search, and parent 3 would never be found.
			while (symbol != null || i == 1)
			{
				symbol = transform.FindChild("symbolListPhase1/symbolParent" + i + "/symbolPlane");

				if (symbol != null)
				{
					symbolsPhase1.Add(symbol);
				}

				i++;
			}

			// Each earlier loop ends with symbol null, so the i == 1 clause is again what lets the
			// next phase's loop start.
			i = 1;

			while (symbol != null || i == 1)
			{
				symbol = transform.FindChild("symbolListPhase2/symbolParent" + i + "/symbolPlane");

				if (symbol != null)
				{
					symbolsPhase2.Add(symbol);
				}

				i++;
			}

			i = 1;

			while (symbol != null || i == 1)
			{
				symbol = transform.FindChild("symbolListPhase3/symbolParent" + i + "/symbolPlane");

				if (symbol != null)
				{
					symbolsPhase3.Add(symbol);
				}

				i++;
			}

			// Must run after all three discovery loops, because it iterates the symbol lists that
			// they build.
			SetSymbols();

			animator.Activate("parent_bottom/bottom");

			visualPath = "Boss";

			transform.FindChild("Visual/parent_top/top").gameObject.active = false;

			transform.FindChild("Visual/parent_middle/middle").gameObject.active = false;

			visualContainer.SetActiveRecursively(true);
			GameObject fx = transform.FindChild("Visual/FX").gameObject;
			if (fx)
			{
				fx.SetActiveRecursively(false);
			}

			// With these values Update enters PreAttack 1.5 seconds after tryShootStartTime (3.5
			// minus 2.0) and Shoot at 3.5 seconds.
			timeInPreAttack = 2.0f;
			delayBeforeShoot = 3.5f;
		}
	}

	public override void Update()
	{
		base.Update();
		if (Application.isPlaying)
		{
			timerDesactivateDrawing = Time.time;
			// Fires once, on the first play-mode frame that comes more than 0.5 seconds after
			// Start stamped timerDesactivateDrawingStart.
			if (timerDesactivateDrawing - timerDesactivateDrawingStart > 0.5f && !firstUpdate)
			{
				transform.GetComponentInChildren<Drawing2>().enabled = false;
				firstUpdate = true;
			}

			if (getHit == true)
			{
				getHit = false;

				// Setting timerHit to negative infinity makes Time.time - timerHit infinite, so
				// Hit's delay checks pass until InHit stamps the real hit time.
				timerHit = float.NegativeInfinity;

				if (currentState != stateMachine.Hit)
				{
					previousState = currentState;
				}

				ChangeState(stateMachine.Hit);
			}

			// The attack cycle is off during Spawn. Idle moves to PreAttack, and PreAttack moves
			// to Shoot, measured from the same tryShootStartTime. InHit pushes that start time
			// back by one second, which delays the next attack.
			if (currentState != stateMachine.Spawn)
			{
				if (Time.time - tryShootStartTime > delayBeforeShoot - timeInPreAttack && currentState == stateMachine.Idle)
				{
					ChangeState(stateMachine.PreAttack);
				}

				if (Time.time - tryShootStartTime > delayBeforeShoot && currentState == stateMachine.PreAttack)
				{
					ChangeState(stateMachine.Shoot);
				}
			}
		}
	}

	public override void None()
	{
		iTransform.GetComponentInChildren<Drawing2>().enabled = false;
	}

	/// <summary>
	/// Shakes the main camera slightly less than a shot does (intensity minus 0.1) for the shot
	/// duration. iTween calls afterShake when the shake ends.
	/// </summary>
	public void ShakeCameraOnFootStomping()
	{
		iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("amount", Vector3.one * (SHOOT_CAMERA_SHAKE_INTENSITY - 0.1f),"time",SHOOT_CAMERA_SHAKE_DURATION, "oncomplete", "afterShake"));
	}

	/// <summary>
	/// Phases 1 to 3 turn drawing back on and reveal that phase's symbols, which SetSymbols hid,
	/// with their spawn animation. Phase 4 removes the boss from the fight controller, hides its
	/// attack plane, counts the kill on the HUD and notifies onEnemyDie subscribers if there are
	/// any.
	/// </summary>
	public void ChangePhase(int phase)
	{
		currentPhase = phase;

		if (phase == 1)
		{

			transform.GetComponentInChildren<Drawing2>().enabled = true;

			foreach (Transform symbol in symbolsPhase1)
			{
				symbol.gameObject.renderer.enabled = true;

				symbol.animation.Play("Symbol_spawning");
			}
		}

		if (phase == 2)
		{
			transform.GetComponentInChildren<Drawing2>().enabled = true;

			foreach (Transform symbol in symbolsPhase2)
			{
				symbol.gameObject.renderer.enabled = true;

				symbol.animation.Play("Symbol_spawning");
			}
		}

		if (phase == 3)
		{
			transform.GetComponentInChildren<Drawing2>().enabled = true;

			foreach (Transform symbol in symbolsPhase3)
			{
				symbol.gameObject.renderer.enabled = true;

				symbol.animation.Play("Symbol_spawning");
			}
		}

		if (phase == 4)
		{
			fightController.stayOnTheSameWayPointForBossFight = false;

			FightController.instance.deactivateEnemy (this);
			FightController.instance.removeEnemy (this);

			iTransform.GetComponentInChildren<Drawing2>().enabled = false;

			childPlane.gameObject.active = false;

			HUD.instance.updateEnemyKill(++Enemy.enemyKillCount);

			Debug.Log(visualPath + "_" + animationString);

			if (BossEnemy.onEnemyDie != null) 
			{
				BossEnemy.onEnemyDie(this);
			}
		}
	}

	/// <summary>
	/// Sets the playback speed after base.ChangeState has run: walking plays at 1.5, Death at 0.4,
	/// and every other clip at 1.0. The clip name is visualPath, an underscore and animationString,
	/// and a missing clip is skipped.
	/// </summary>
	public override void ChangeState(stateMachine state)
	{
		base.ChangeState(state);

		if(anim[visualPath + "_" + animationString] != null)
		{
			if(visualPath == "Boss" && animationString == "walking")
			{
				anim[visualPath + "_" + animationString].speed = 1.5f;
			}
			else if(visualPath == "Boss" && animationString == "Death")
			{
				anim[visualPath + "_" + animationString].speed = 0.4f;
			}
			else
			{
				anim[visualPath + "_" + animationString].speed = 1.0f;
			}
		}
	}

	public override void ToggleGlow()
	{
	}

	public override void ResetColor()
	{
	}

	#endregion

	#region In/Out Functions

	/// <summary>
	/// Keeps the fight controller on the current waypoint and resumes the iTween path when a start
	/// waypoint is set, so the boss walks in.
	/// </summary>
	public override void InSpawn()
	{
		transform.GetComponentInChildren<Drawing2>().enabled = true;

		fightController.stayOnTheSameWayPointForBossFight = true;
		animationString = "walking";

		if(moveBossStartWaypoint != null)
		{
			iTween.Resume(gameObject);

			moveBossStartWaypoint.play(this.transform);
		}
	}

	/// <summary>
	/// Waits until changeNextPhase is raised. It then moves from the current phase to the next,
	/// which is phase 1 on the first spawn, goes Idle and pauses the path.
	/// </summary>
	public override void Spawn()
	{
		if(moveBossStartWaypoint != null && changeNextPhase == true)
		{
			changeNextPhase = false;

			ChangePhase(currentPhase + 1);

			ChangeState (stateMachine.Idle);

			iTween.Pause(gameObject);
		}
	}

	public override void spawnWithDelay()
	{
		base.spawnWithDelay ();
	}

	public override void OutSpawn()
	{
		tryShootStartTime = Time.time;
	}

	/// <summary>
	/// Resets shootOnce so Shoot can take one life during this attack. Shoot2 is scheduled 0.7
	/// seconds after entering the state.
	/// </summary>
	public override void InShoot()
	{
		visualPath = "Boss";
		animationString = "Shoot";
		shootOnce = false;
		Invoke("Shoot2", 0.7f);
	}

	protected override void Shoot2()
	{
		base.Shoot2();
	}

	/// <summary>
	/// Driven by the clip's normalized time. At 0.5 or later it removes one life, never going below
	/// zero, and shows the hit FX once per attack, guarded by shootOnce. At 0.8 or later it hides
	/// the FX. When the clip stops playing, the boss returns to Idle.
	/// </summary>
	public override void Shoot()
	{
		childPlane.renderer.enabled = true;
		childPlane.gameObject.active = true;

		if(anim.isPlaying == false)
		{
			ChangeState(stateMachine.Idle);
		}
		else
		{
			if(shootOnce == false
			   && anim[visualPath + "_" + animationString].time >= 0.5f
			   && currentState != stateMachine.Death)
			{
				if(Game.lives > 0)
				{
					Game.lives--;
				}
				HUD.instance.hitFx.active = true;
				FXManager.instance.playPlayerHit(transform);
				shootOnce = true;
			}
			else if(anim[visualPath + "_" + animationString].time >= 0.8f)
			{
				HUD.instance.hitFx.active = false;
			}
		}
	}

	public override void OutShoot()
	{
		base.OutShoot();
	}

	public override void InPreAttack()
	{
		visualPath = "Boss";

		animationString = "PreAttack";
	}

	public override void PreAttack()
	{

	}

	public override void OutPreAttack()
	{
	}

	public override void InIdle()
	{
		visualPath = "Boss";
		
		animationString = "Idle";
	}

	public override void Idle()
	{
	}

	public override void OutIdle()
	{
	}

	public override void InDeath()
	{
		visualPath = "Boss";
		
		animationString = "Death";

		// Sets the death clip's speed to 0.3.
		anim[visualPath + "_" + animationString].speed = 0.3f;

		// Clears the other enemies when the boss starts dying.
		fightController.killAllEnemysOnTheScreen();
	}
	
	public override void OutDeath()
	{
	}

	public override void InHidden()
	{
		visualPath = "Boss";
		
		animationString = "hit1";
	}

	public override void Hidden()
	{
	}
	
	public override void OutHidden()
	{
	}

	/// <summary>
	/// Takes the boss out of the fight controller's enemy handling and stops drawing while it
	/// retreats along its path.
	/// </summary>
	public override void InHiding()
	{
		transform.GetComponentInChildren<Drawing2>().enabled = false;

		fightController.stayOnTheSameWayPointForBossFight = true;

		fightController.removeEnemy(this);
	}
	
	/// <summary>
	/// Runs once changeNextPhase is raised. After phase 1 it sends in firstEnemyWave, and after
	/// phase 2 secondEnemyWave; each one lets the fight controller leave the waypoint. The boss
	/// then sits Hidden.
	/// </summary>
	public override void Hiding()
	{
		if(moveBossStartWaypoint != null && changeNextPhase == true)
		{
			iTween.Pause(gameObject);
	
			if(currentPhase == 1)
			{
				fightController.onFightEnter(fightController.currentWaypoint, firstEnemyWave);
				fightController.stayOnTheSameWayPointForBossFight = false;
			}

			if(currentPhase == 2)
			{
				fightController.onFightEnter(fightController.currentWaypoint, secondEnemyWave);
				fightController.stayOnTheSameWayPointForBossFight = false;
			}

			changeNextPhase = false;

			ChangeState(stateMachine.Hidden);
		}
	}
	
	public override void OutHiding()
	{
	}
	
	public override void InUnhide()
	{
		visualPath = "Boss";
		
		animationString = "walking";
	}
	
	/// <summary>
	/// Advances the phase and restarts the attack timer. Phase 3 also brings in thirdEnemyWave. The
	/// boss is added back to mainEnemyList only if it is absent, and the list is then re-sorted.
	/// </summary>
	public override void Unhide()
	{
		if(moveBossStartWaypoint != null && changeNextPhase == true)
		{
			changeNextPhase = false;

			iTween.Pause(gameObject);

			ChangePhase(currentPhase + 1);

			tryShootStartTime = Time.time;

			if(currentPhase == 3)
			{
				fightController.onFightEnter(fightController.currentWaypoint, thirdEnemyWave);
			}

			transform.GetComponentInChildren<Drawing2>().enabled = true;

			ChangeState (stateMachine.Idle);

			if (!FightController.mainEnemyList.Contains(this))
				FightController.mainEnemyList.Add(this);
			
			FightController.SortByType();

		}
	}
	
	public override void OutUnhide()
	{
	}

	/// <summary>
	/// Records when the hit started for Hit's 0.05 s and 0.65 s checks, and pushes the next attack
	/// back by one second.
	/// </summary>
	public override void InHit()
	{
		timerHit = Time.time;

		tryShootStartTime = tryShootStartTime + 1.0f;

		visualPath = "Boss";

		animationString = "hit1";
	}

	/// <summary>
	/// The phase counts as finished only when every score in the current phase equals -1. Phase 0
	/// and phases above 3 never count as finished. About 0.05 s into the hit, a finished phase 1
	/// drops the head piece and a finished phase 2 drops the chest plate.
	/// </summary>
	public override void Hit()
	{
		int index = 0;

		bool allSymbolsDrawned = true;

		if(currentPhase == 0 || currentPhase > 3)
		{
			allSymbolsDrawned = false;
		}

		if(currentPhase == 1)
		{
			foreach (Transform symbol in symbolsPhase1)
			{
				if(scorePhase1[index] != -1.0f)
				{
					allSymbolsDrawned = false;
				}

				index++;
			}
		}

		index = 0;

		if(currentPhase == 2)
		{
			foreach (Transform symbol in symbolsPhase2)
			{
				if(scorePhase2[index] != -1.0f)
				{
					allSymbolsDrawned = false;
				}

				index++;
			}
		}

		index = 0;

		if(currentPhase == 3)
		{
			foreach (Transform symbol in symbolsPhase3)
			{
				if(scorePhase3[index] != -1.0f)
				{
					allSymbolsDrawned = false;
				}

				index++;
			}
		}

		if(Time.time - timerHit > 0.05f &&  allSymbolsDrawned == true && addedFallComponents == false)
		{
			if(currentPhase == 1 && transform.FindChild("Visual/Armor/Head/HeadPiece") != null)
			{
				headToSlideDown = transform.FindChild("Visual/Armor/Head/HeadPiece").gameObject;

				if(headToSlideDown != null)
				{
					// A Rigidbody plus a torque makes the piece tumble. Unparenting it lets it
					// fall free of the boss's moving transform. StartFight later removes the
					// MeshCollider added here.
					Rigidbody tmpRigidbody = headToSlideDown.AddComponent<Rigidbody>();

					tmpRigidbody.AddTorque(new Vector3(100.0f, -100.0f, 0.0f));
					
					headToSlideDown.AddComponent<MeshCollider>();

					addedFallComponents = true;

					headToSlideDown.transform.parent = null;
				}
			}

			if(currentPhase == 2 && transform.FindChild("Visual/Armor/Chest/ChestPlate") != null)
			{
				chestToSlideDown = transform.FindChild("Visual/Armor/Chest/ChestPlate").gameObject;
				
				if(chestToSlideDown != null)
				{
					Rigidbody tmpRigidbody = chestToSlideDown.AddComponent<Rigidbody>();

					tmpRigidbody.AddTorque(new Vector3(200.0f, -80.0f, 0.0f));
					
					chestToSlideDown.AddComponent<MeshCollider>();

					addedFallComponents = true;

					chestToSlideDown.transform.parent = null;
				}
			}
		}


		// After 0.65 s, a finished phase sends the boss to Hiding, which resumes its path in
		// phases 1 and 2, or to Death in phase 3. Otherwise the boss goes back to Idle with a
		// fresh attack timer.
		if(Time.time - timerHit > 0.65f)
		{
			// These excluded states keep a late hit from restarting the retreat or death sequence
			// once it is under way.
			if(allSymbolsDrawned == true 
			   && currentState != stateMachine.Hiding 
			   && currentState != stateMachine.Hidden 
			   && currentState != stateMachine.Unhide 
			   && currentState != stateMachine.Death)
			{
				addedFallComponents = false;

				visualPath = "Boss";
				
				animationString = "walking";
				
				ChangeState(stateMachine.Hiding);
					
				fightController.removeEnemy(this);
				
				if(currentPhase == 1)
				{
					transform.GetComponentInChildren<Drawing2>().enabled = false;

					iTween.Resume(gameObject);
				}
				
				if(currentPhase == 2)
				{
					transform.GetComponentInChildren<Drawing2>().enabled = false;
					
					iTween.Resume(gameObject);
				}


				if(currentPhase == 3)
				{
					transform.GetComponentInChildren<Drawing2>().enabled = false;

					ChangeState (stateMachine.Death);
				}
			}
			else
			{
				ChangeState (stateMachine.Idle);

				tryShootStartTime = Time.time;
			}
		}
	}

	public override void OutHit()
	{
	}

	#endregion

	#region Binding

	public override void ChangeSymbolIfAllowed()
	{
	}

	public override void RandomizeInsideContainer()
	{
	}

	/// <summary>
	/// Fills every per-phase list for each symbol in discovery order. Each symbol starts with score
	/// 0, its own atlas texture and its Game tuning values. Its frame picker is set to the
	/// one-based symbol frame, and its renderer is hidden until ChangePhase shows it. For example,
	/// pick value 3 gives symbolIndex 2 and frame 3.
	/// </summary>
	public void SetSymbols()
	{
		int index = 0;

		foreach (Transform symbol in symbolsPhase1)
		{
			symbolIndex = (int)symbolPickPhase1[index] - 1;

			scorePhase1.Add (0.0f);

			symbolTexturesPhase1.Add(initBaseSymbolTexture());

			symbolOverFlowBornePhase1.Add(Game.mainSymbolsOverflowBorne[symbolIndex]);

			symbolLimitBeforeFailPhase1.Add(Game.mainSymbolsLimitBeforeFail[symbolIndex]);

			percentageMultiplierPhase1.Add (Game.mainSymbolsPercentageMultiplier [symbolIndex]);

			maximumPixelBeforePenaltyPhase1.Add (Game.mainSymbolsMaximumPixelBeforePenalty [symbolIndex]);

			minimumPixelBeforeFailPhase1.Add (Game.mainSymbolsAddNumber [symbolIndex]);

			numberOfStrokesMaxPhase1.Add (Game.mainSymbolsNumberOfStrokesMax [symbolIndex]);

			missRatioTolerencePhase1.Add (Game.mainSymbolsMissRatioTolerence [symbolIndex]);

			symbol.GetComponent<SymbolFramePicker>().GoToFrameAndStop2(symbolIndex + 1);

			symbol.gameObject.renderer.enabled = false;

			index++;
		}

		index = 0;

		foreach (Transform symbol in symbolsPhase2)
		{
			symbolIndex = (int)symbolPickPhase2[index] - 1;

			scorePhase2.Add (0.0f);

			symbolTexturesPhase2.Add(initBaseSymbolTexture());

			symbolOverFlowBornePhase2.Add(Game.mainSymbolsOverflowBorne[symbolIndex]);

			symbolLimitBeforeFailPhase2.Add(Game.mainSymbolsLimitBeforeFail[symbolIndex]);

			percentageMultiplierPhase2.Add (Game.mainSymbolsPercentageMultiplier [symbolIndex]);

			maximumPixelBeforePenaltyPhase2.Add (Game.mainSymbolsMaximumPixelBeforePenalty [symbolIndex]);

			minimumPixelBeforeFailPhase2.Add (Game.mainSymbolsAddNumber [symbolIndex]);

			numberOfStrokesMaxPhase2.Add (Game.mainSymbolsNumberOfStrokesMax [symbolIndex]);

			missRatioTolerencePhase2.Add (Game.mainSymbolsMissRatioTolerence [symbolIndex]);

			symbol.GetComponent<SymbolFramePicker>().GoToFrameAndStop2(symbolIndex + 1);

			symbol.gameObject.renderer.enabled = false;

			index++;
		}

		index = 0;

		foreach (Transform symbol in symbolsPhase3)
		{
			symbolIndex = (int)symbolPickPhase3[index] - 1;

			scorePhase3.Add (0.0f);
		
			symbolTexturesPhase3.Add(initBaseSymbolTexture());

			symbolOverFlowBornePhase3.Add(Game.mainSymbolsOverflowBorne[symbolIndex]);

			symbolLimitBeforeFailPhase3.Add(Game.mainSymbolsLimitBeforeFail[symbolIndex]);

			percentageMultiplierPhase3.Add (Game.mainSymbolsPercentageMultiplier [symbolIndex]);

			maximumPixelBeforePenaltyPhase3.Add (Game.mainSymbolsMaximumPixelBeforePenalty [symbolIndex]);

			minimumPixelBeforeFailPhase3.Add (Game.mainSymbolsAddNumber [symbolIndex]);

			numberOfStrokesMaxPhase3.Add (Game.mainSymbolsNumberOfStrokesMax [symbolIndex]);

			missRatioTolerencePhase3.Add (Game.mainSymbolsMissRatioTolerence [symbolIndex]);

			symbol.GetComponent<SymbolFramePicker>().GoToFrameAndStop2(symbolIndex + 1);

			symbol.gameObject.renderer.enabled = false;

			index++;
		}
	}

	/// <summary>
	/// Copies one cell of the symbol atlas, chosen by symbolIndex, into a new texture, with the
	/// margin trimmed from every side. The y term counts rows from the top, because Unity's pixel y
	/// starts at the bottom. For instance, with 4 columns and 4 rows, index 5 gives x = 1 and y = 4
	/// - 1 - 1 = 2. With a cell of 128 and a margin of 4, the texture is 120 by 120.
	/// </summary>
	public override Texture2D initBaseSymbolTexture()
	{
		int cellIndex = symbolIndex;

		int x = cellIndex % ATLAS_COLUMN_COUNT;

		int y = ATLAS_ROW_COUNT - cellIndex / ATLAS_COLUMN_COUNT - 1;

		Texture2D texture = new Texture2D(ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2, ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2, TextureFormat.ARGB32, false);

		texture.SetPixels(ATLAS.GetPixels(
			x * ATLAS_SYMBOL_SIZE + ATLAS_SYMBOL_MARGIN, 
			y * ATLAS_SYMBOL_SIZE + ATLAS_SYMBOL_MARGIN, 
			ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2, 
			ATLAS_SYMBOL_SIZE - ATLAS_SYMBOL_MARGIN * 2));
	
		return texture;
	}

	public override void ResetTolerenceValues()
	{
	}

	/// <summary>
	/// Fixed type number that this enemy reports to callers.
	/// </summary>
	public override int GetEnemyType()
	{
		return 3;
	}

	/// <summary>
	/// Grades every not-yet-graded symbol of the current phase. A score above 85 is perfect and
	/// adds 450 points (90 percent of 500). A score from 65 to 85 is good and adds 375. A score
	/// from 50 up to but not including 65 is success and adds 300. Each graded symbol gets sound,
	/// FX and a feedback prefab, is hidden, and has its score set to -1. For example, 70 and 40 add
	/// 375, and the 40 remains for a later attempt.
	/// </summary>
	public override void GiveFeedback()
	{
		GameObject feedbackToSpawn = null;

		maxScore = 500;

		float scoreToAdd = 0.0f;

		int index = 0;

		if (currentPhase == 1)
		{
			foreach (Transform symbol in symbolsPhase1)
			{
				if(scorePhase1[index] > perfectNeeded)
				{
					getHit = true;
					scoreToAdd += (maxScore * 90) / 100;
					cameraInstance.GetComponent<WalkCamera>().ShootSound();
					feedbackToSpawn = (GameObject)Instantiate(feedback[3], symbol.position, Camera.mainCamera.transform.rotation);			
					symbol.gameObject.renderer.enabled = false;

					FXManager.instance.playPlayerShoot(transform);
					FXManager.instance.playDrawPerfect(transform);

					scorePhase1[index] = -1.0f;
				}
				else if(scorePhase1[index] <= perfectNeeded && scorePhase1[index] >= goodNeeded)
				{
					getHit = true;
					scoreToAdd += (maxScore * 75) / 100;
					cameraInstance.GetComponent<WalkCamera>().ShootSound();
					feedbackToSpawn = (GameObject)Instantiate(feedback[2], symbol.position, Camera.mainCamera.transform.rotation);
					FXManager.instance.playPlayerShoot(transform);
					FXManager.instance.playDrawGood(transform);
					symbol.gameObject.renderer.enabled = false;
				
					scorePhase1[index] = -1.0f;
				}

				// A symbol just graded in the branches above now scores -1, which is below
				// successNeeded, so this test cannot grade it a second time.
				if(scorePhase1[index] < goodNeeded && scorePhase1[index] >= successNeeded)
				{
					getHit = true;
					scoreToAdd += (maxScore * 60) / 100;
					cameraInstance.GetComponent<WalkCamera>().ShootSound();
					feedbackToSpawn = (GameObject)Instantiate(feedback[1], symbol.position, Camera.mainCamera.transform.rotation);
					FXManager.instance.playPlayerShoot(transform);
					FXManager.instance.playDrawSuccess(transform);
					symbol.gameObject.renderer.enabled = false;
					
					scorePhase1[index] = -1.0f;
				}

				index++;
			}
		}

		index = 0;

		if (currentPhase == 2) 
		{
			foreach(Transform symbol in symbolsPhase2)
			{
				if(scorePhase2[index] > perfectNeeded)
				{
					scoreToAdd += (maxScore * 90) / 100;
					cameraInstance.GetComponent<WalkCamera>().ShootSound();
					feedbackToSpawn = (GameObject)Instantiate(feedback[3], symbol.position, Camera.mainCamera.transform.rotation);
					FXManager.instance.playPlayerShoot(transform);
					FXManager.instance.playDrawPerfect(transform);
					symbol.gameObject.renderer.enabled = false;
					
					scorePhase2[index] = -1.0f;
				}
				else if(scorePhase2[index] <= perfectNeeded && scorePhase2[index] >= goodNeeded)
				{
					scoreToAdd += (maxScore * 75) / 100;
					cameraInstance.GetComponent<WalkCamera>().ShootSound();
					feedbackToSpawn = (GameObject)Instantiate(feedback[2], symbol.position, Camera.mainCamera.transform.rotation);
					FXManager.instance.playPlayerShoot(transform);
					FXManager.instance.playDrawGood(transform);
					symbol.gameObject.renderer.enabled = false;
					
					scorePhase2[index] = -1.0f;
				}
				
				if(scorePhase2[index] < goodNeeded && scorePhase2[index] >= successNeeded)
				{
					scoreToAdd += (maxScore * 60) / 100;
					cameraInstance.GetComponent<WalkCamera>().ShootSound();
					feedbackToSpawn = (GameObject)Instantiate(feedback[1], symbol.position, Camera.mainCamera.transform.rotation);
					FXManager.instance.playPlayerShoot(transform);
					FXManager.instance.playDrawSuccess(transform);
					symbol.gameObject.renderer.enabled = false;
					
					scorePhase2[index] = -1.0f;
				}
				
				index++;
			}
		}

		index = 0;

		if (currentPhase == 3) 
		{
			foreach(Transform symbol in symbolsPhase3)
			{
				if(scorePhase3[index] > perfectNeeded)
				{
					scoreToAdd += (maxScore * 90) / 100;
					cameraInstance.GetComponent<WalkCamera>().ShootSound();
					feedbackToSpawn = (GameObject)Instantiate(feedback[3], symbol.position, Camera.mainCamera.transform.rotation);
					FXManager.instance.playPlayerShoot(transform);
					FXManager.instance.playDrawPerfect(transform);
					symbol.gameObject.renderer.enabled = false;
					
					scorePhase3[index] = -1.0f;
				}
				else if(scorePhase3[index] <= perfectNeeded && scorePhase3[index] >= goodNeeded)
				{
					scoreToAdd += (maxScore * 75) / 100;
					cameraInstance.GetComponent<WalkCamera>().ShootSound();
					feedbackToSpawn = (GameObject)Instantiate(feedback[2], symbol.position, Camera.mainCamera.transform.rotation);
					FXManager.instance.playPlayerShoot(transform);
					FXManager.instance.playDrawGood(transform);
					symbol.gameObject.renderer.enabled = false;
					
					scorePhase3[index] = -1.0f;
				}
				
				if(scorePhase3[index] < goodNeeded && scorePhase3[index] >= successNeeded)
				{
					scoreToAdd += (maxScore * 60) / 100;
					cameraInstance.GetComponent<WalkCamera>().ShootSound();
					feedbackToSpawn = (GameObject)Instantiate(feedback[1], symbol.position, Camera.mainCamera.transform.rotation);
					FXManager.instance.playPlayerShoot(transform);
					FXManager.instance.playDrawSuccess(transform);
					symbol.gameObject.renderer.enabled = false;
					
					scorePhase3[index] = -1.0f;
				}
				
				index++;
			}
		}

		// The accumulated float is truncated to an int when it is added to the score.
		Game.m_realScore += (int)scoreToAdd;

		// Removes the last feedback object assigned above after one second.
		Destroy(feedbackToSpawn, 1.0f);
	}

	// start the fight
	public override void StartFight()
	{
		// In phase 0 the base fight start runs. In later phases the boss resumes its path and
		// re-enters through Unhide, and the collider is removed from the armor piece that fell in
		// the previous phase.
		if(currentPhase == 0)
		{
			base.StartFight();
		}
		else
		{
			iTween.Resume(gameObject);

			ChangeState(stateMachine.Unhide);

			if(currentPhase == 1)
			{
				Destroy(headToSlideDown.GetComponent<MeshCollider>());
			}

			if(currentPhase == 2)
			{
				Destroy(chestToSlideDown.GetComponent<MeshCollider>());
			}

			FightController.mainEnemyList.Add(this);
				
			FightController.SortByType();

			FightController.instance.activateEnemy(this);

			// Switches the pencil camera to drawing mode for the new phase.
			pencilCam.drawNow = true;

		}
	}

	#endregion
}
