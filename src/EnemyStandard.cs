/*
 * Runs an attack cycle for an Enemy subclass on timers measured from tryShootStartTime. Update
 * moves Idle to PreAttack, or to Unhide for enemies that can hide, and moves PreAttack to Shoot,
 * before the inherited per-frame handling runs. Shoot takes a life once per attack at 0.5 s into
 * the clip; when the clip ends, the enemy hides or returns to Idle. Hiding and Unhide pick their
 * clip from hideAnimation and leave once it reaches 1 s or stops, so a hiding enemy cycles Idle,
 * Unhide, PreAttack, Shoot, Hiding, Idle.
 */
using UnityEngine;

public class EnemyStandard : Enemy
{
	public enumVisual visual = enumVisual.Randomize;
	[HideInInspector]
	public bool canChangeSymbols = false;
	
	AnimationClip animeIdle;
	AnimationClip animePreAttack;
	AnimationClip animeShoot;
	AnimationClip animeHide;
	AnimationClip animeSpawn;
	AnimationClip animeDeath;

	public override void Start()
	{
		base.Start();

		visualPath = "Enemy1";

		// Every visual gets the same timings: 2 s in PreAttack and 3.5 s before the shot. When
		// overWriteAttackTimers is set, the existing values are kept, though the EndGame scaling
		// below still applies.
		if (Application.isPlaying && !overWriteAttackTimers)
		{
			switch (visual)
			{
			case enumVisual.Lizard:
				timeInPreAttack = 2f;
				delayBeforeShoot = 3.5f;
				break;
				
			case enumVisual.Riflezard:
				timeInPreAttack = 2f;
				delayBeforeShoot = 3.5f;
				break;
				
			case enumVisual.Snakezard:
				timeInPreAttack = 2f;
				delayBeforeShoot = 3.5f;
				break;
				
			case enumVisual.Toad:
				timeInPreAttack = 2f;
				delayBeforeShoot = 3.5f;
				break;

			case enumVisual.Randomize:
				timeInPreAttack = 2f;
				delayBeforeShoot = 3.5f;
				break;
			
			default:
				timeInPreAttack = 2f;
				delayBeforeShoot = 3.5f;
				break;
			}
		}



		//reduce attack time by end game progression

		int endGameLevel = PlayerPrefs.GetInt("EndGame", 0);

		// Each EndGame step cuts the timings by 5%, so at level 4 the factor is 0.8 and 3.5 s
		// becomes 2.8 s. At level 20 or more the factor reaches zero or goes negative.
		float multiValue = 1 - endGameLevel * 0.05f;

		timeInPreAttack *= multiValue;
		delayBeforeShoot *= multiValue;
	}

	public override void Update()
	{	
		// With the default timings, the enemy leaves Idle once more than 1.5 s (3.5 minus 2) have
		// passed since tryShootStartTime and shoots after 3.5 s, so PreAttack lasts about 2 s.
		if (Time.time - tryShootStartTime > delayBeforeShoot - timeInPreAttack && currentState == stateMachine.Idle)
		{
			if (canHide)
			{
				//wait for the end of the animation
				if (!anim.isPlaying)
				{
					ChangeState(stateMachine.Unhide);
				}
		
			}
			else
			{
				ChangeState(stateMachine.PreAttack);
			}
		}

		if (Time.time - tryShootStartTime > delayBeforeShoot && currentState == stateMachine.PreAttack)
		{
			ChangeState(stateMachine.Shoot);
		}

		base.Update();

		// While the FightController flag is set, each enemy of this class destroys itself on its
		// next Update in play mode.
		if (FightController.killAllEnemys && Application.isPlaying)
		{
			Destroy(gameObject);
		}
	}
	
	public override void ChangeState(stateMachine state)
	{
		base.ChangeState(state);
	}
	
	public override void ToggleGlow()
	{
		base.ToggleGlow();
	}
	
	public override void ResetColor()
	{
		base.ResetColor();
	}

	public override void InSpawn()
	{
		base.InSpawn();

		// A hiding enemy starts with its symbol plane and drawing component switched off; InUnhide
		// turns them back on.
		if (canHide)
		{
			iTransform.GetComponentInChildren<Drawing2>().enabled = false;
			childPlane.gameObject.active = false;
		}
	}
	
	public override void Spawn()
	{			
		base.Spawn();
	}

	public override void None()
	{
		base.None();
	}

	public override void spawnWithDelay()
	{
		base.spawnWithDelay();
	}

	public override void OutSpawn()
	{		
		base.OutSpawn();
	}

	public override void InShoot()
	{
		base.InShoot();
	}
	
	/// <summary>
	/// Runs the inherited shoot handling first, then its own, whose clip name has no difficulty or
	/// hiding part. Unless the enemy is dying, the hit lands once per attack at 0.5 s: it takes a
	/// life (never below zero) and shows the hit flash, which is turned off again from 0.8 s.
	/// </summary>
	public override void Shoot()
	{
		base.Shoot();

		childPlane.renderer.enabled = true;
		childPlane.gameObject.active = true;
		
		if (!anim.isPlaying)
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
		else if (!shootOnce && anim[visualPath + "_" + animationString].time >= 0.5f && currentState != stateMachine.Death)
		{
			if (Game.lives > 0)
			{
				Game.lives--;
			}
			
			HUD.instance.hitFx.active = true;

			FXManager.instance.playPlayerHit(transform);

			shootOnce = true;
		}
		else if (anim[visualPath + "_" + animationString].time >= 0.8f)
		{
			HUD.instance.hitFx.active = false;
		}
	}
	
	public override void OutShoot()
	{
		base.OutShoot();
	}
	
	public override void InPreAttack()
	{		
		base.InPreAttack();
	}
	
	public override void PreAttack()
	{
		base.PreAttack();
	}
	
	public override void OutPreAttack()
	{
		base.OutPreAttack();
	}
	
	public override void InIdle()
	{
		base.InIdle();
	}
	
	public override void Idle()
	{
		base.Idle();
	}
	
	public override void OutIdle()
	{
		base.OutIdle();
	}
	
	public override void InDeath()
	{
		base.InDeath();
	}
	
	public override void Death()
	{
		base.Death();
	}
	
	public override void OutDeath()
	{
		base.OutDeath();
	}
	
	public override void InHidden()
	{
		base.InHidden();
	}
	
	public override void Hidden()
	{
		base.Hidden();
	}
	
	public override void OutHidden()
	{
		base.OutHidden();
	}
	
	public override void InHiding()
	{		
		base.InHiding();
		
		// A hideAnimation outside these three cases leaves animationString unchanged.
		switch (hideAnimation)
		{
		case HideAnimations.HideDown:
			animationString = "Hide_down_invisible";
			break;
			
		case HideAnimations.HideLeft:
			animationString = "Hide_left";
			break;
			
		case HideAnimations.HideRight:
			animationString = "Hide_right";
			break;
		}

		anim.Play(visualPath + "_" + animationString);

		childPlane.gameObject.active = false;
		
		iTransform.GetComponentInChildren<Drawing2>().enabled = false;
	}
	
	public override void Hiding()
	{
		base.Hiding();

		// The enemy stays marked hidden for the whole Hiding state; InUnhide clears the flag.
		hidden = true;
		
		childPlane.gameObject.active = false;
		
		// Leaves for Idle once the hide clip reaches 1 s or has stopped playing.
		if ((anim[visualPath + "_" + animationString].time >= 1 && anim.isPlaying) || !anim.isPlaying)
		{
			ChangeState(stateMachine.Idle);
		}
	}
	
	public override void OutHiding()
	{
		base.OutHiding();
	}
	
	public override void InUnhide()
	{
		base.InUnhide();
		
		hidden = false;
		
		switch (hideAnimation)
		{
		case HideAnimations.HideDown:
			animationString = "Unhide up_invisible";
			break;
			
		case HideAnimations.HideLeft:
			animationString = "Unhide_left";
			break;
			
		case HideAnimations.HideRight:
			animationString = "Unhide_right";
			break;
		}

		anim.Play(visualPath + "_" + animationString);

		childPlane.gameObject.active = true;

		iTransform.GetComponentInChildren<Drawing2>().enabled = true;
	}
	
	public override void Unhide()
	{
		base.Unhide();

		childPlane.gameObject.active = true;

		// As in Hiding, this leaves once the unhide clip reaches 1 s or stops. The next state is
		// PreAttack, and the timer in Update then moves it on to Shoot.
		if ((anim[visualPath + "_" + animationString].time >= 1 && anim.isPlaying) || !anim.isPlaying)
		{
			ChangeState(stateMachine.PreAttack);
		}
	}
	
	public override void OutUnhide()
	{
		base.OutUnhide();
	}
	
	public override void ChangeSymbolIfAllowed() 
	{
		base.ChangeSymbolIfAllowed();
	}

	/// <summary>
	/// Fixed type code for this enemy class.
	/// </summary>
	public override int GetEnemyType()
	{
		return 1;
	}
}
