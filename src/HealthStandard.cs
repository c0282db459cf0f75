/*
 * An Enemy variant whose state-machine hooks mostly forward straight to Enemy, so the base class
 * drives its spawn, idle, attack, hide and death behaviour. Its own behaviour is limited to three
 * places: it removes itself when FightController.killAllEnemys is set during play, it turns off
 * its drawing and child plane on spawn if it can hide, and it reports enemy type 1.
 */
using UnityEngine;

public class HealthStandard : Enemy {

	private AnimationClip animeIdle;
	private AnimationClip animePreAttack;
	private AnimationClip animeShoot;
	private AnimationClip animeHide;
	private AnimationClip animeSpawn;
	private AnimationClip animeDeath;
	
	public enumVisual visual = enumVisual.Randomize;

	[HideInInspector]
	public bool canChangeSymbols=false;
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
	    base.Update();
		
		// The isPlaying check keeps this destroy to play mode, so editor-time updates leave the
		// object in place.
		if(FightController.killAllEnemys && Application.isPlaying)
			Destroy(gameObject);
	}
	

	/// <summary>
	/// Every state override below only calls its base version and marks where this enemy could
	/// change that state's behaviour.
	/// </summary>
	public override void ChangeState(Enemy.stateMachine state) {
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

		// When canHide is set, the Drawing2 child component and the child plane begin disabled on
		// spawn.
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

	/// <summary>
	/// Callers use this number to tell this enemy kind apart from others.
	/// </summary>
	override public int GetEnemyType(){
		return 1;	
	}
}
