/*
 * Specialises the enemy state machine by choosing the parts of the animation clip name in Start.
 * These are a visual prefix, either fixed or random; the difficulty number; and, for enemies that
 * can hide, a direction suffix. Every other override only forwards to EnemyController, so the
 * behaviour in each state is unchanged.
 */
using UnityEngine;

public class EnemyControllerStandard : EnemyController
{
	[HideInInspector]
	public enum enumVisual { Lizard, Visual2, Visual3, Visual4, Randomize };
	[HideInInspector]
	public enum enumHidingType { Left, Right, Up };
	/// <summary>
	/// Randomize makes Start pick one of the four visuals separately for each enemy instance.
	/// </summary>
	public enumVisual visual = enumVisual.Randomize;
	public enumHidingType hidingType = enumHidingType.Left;
	public bool canChangeSymbols = false;

	AnimationClip animeIdle;
	AnimationClip animePreAttack;
	AnimationClip animeShoot;
	AnimationClip animeHide;
	AnimationClip animeSpawn;
	AnimationClip animeDeath;

	public override void Start()
	{
		// The base setup runs first, so the symbol plane, atlas and feedback prefabs are ready
		// before the clip name parts are chosen.
		base.Start();

		if (visual == enumVisual.Randomize)
		{
			// Random.Range(0,4) gives 0 to 3, one for each visual. When visual is Randomize the
			// second switch below matches no case, so the random pick is kept.
			int index = Random.Range(0,4);
			
			switch (index)
			{
			case 0:
				visualPath = "Lizard";
				break;
				
			case 1:
				visualPath = "Visual2";
				break;
				
			case 2:
				visualPath = "Visual3";
				break;
				
			case 3:
				visualPath = "Visual4";
				break;
			}
		}

		switch (visual)
		{
		case enumVisual.Lizard:
			visualPath = "Lizard";
			break;

		case enumVisual.Visual2:
			visualPath = "Visual2";
			break;

		case enumVisual.Visual3:
			visualPath = "Visual3";
			break;

		case enumVisual.Visual4:
			visualPath = "Visual4";
			break;
		}
		
		// The enum value becomes the number in the clip name: VeryEasy 0, Easy 1, Medium 2, Hard
		// 3.
		visualDifficulty = (int)difficulty;
		
		// When canHide is false, hidingPath stays empty and clip names carry no direction suffix,
		// for example Visual3_1_Idle.
		if (canHide)
		{
			switch (hidingType)
			{
			case enumHidingType.Left:
				hidingPath = "left";
				break;
				
			case enumHidingType.Right:
				hidingPath = "right";
				break;
				
			case enumHidingType.Up:
				hidingPath = "up";
				break;
			}
		}
	}

	public override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// Forwarding keeps the base order: exit hook, then entry hook, then clip playback, with both
	/// hooks dispatched through the overrides below.
	/// </summary>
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
	}
	
	public override void Spawn()
	{
		base.Spawn();
	}

	public override void OutSpawn()
	{
		base.OutSpawn();
	}

	public override void InShoot()
	{
		base.InShoot();
	}
	
	public override void Shoot()
	{
		base.Shoot();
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
	}
	
	public override void Hiding()
	{
		base.Hiding();
	}
	
	public override void OutHiding()
	{
		base.OutHiding();
	}
	
	public override void InUnhide()
	{
		base.InUnhide();
	}
	
	public override void Unhide()
	{
		base.Unhide();	
	}
	
	public override void OutUnhide()
	{
		base.OutUnhide();
	}

	public override void ChangeSymbolIfAllowed() 
	{
		base.ChangeSymbolIfAllowed();
	}
}
