/*
 * Central place to play gameplay effects. Awake stores this object as the static instance and
 * fills the static fxs list with every FX found under customContainer. playCustom plays each
 * listed FX whose target is the given transform. Each named play method passes the target on to
 * one SoundFX slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class FXManager : MonoBehaviour {
	
	public static FXManager instance;
		
	public Transform customContainer;
	
	/// <summary>
	/// Static, and refilled by Awake when a new scene loads, so effects of earlier scenes leave it.
	/// </summary>
	public static List<FX> fxs = new List<FX>();

	public SoundFX enemySpawn;
	public SoundFX enemyDeath;
	public SoundFX enemyTransition;
	public SoundFX playerShoot;
	public SoundFX playerHit;
	public SoundFX playerDeath;
	public SoundFX drawMiss;
	public SoundFX drawPerfect;
    public SoundFX drawGood;
    public SoundFX drawSuccess;
    public SoundFX pickableHealth;
    public SoundFX pickableScore;

    void Awake() {
    instance = this;
    fxs.Clear();
    // GetComponentsInChildren also returns FX components on customContainer itself, and
    // customContainer must be assigned or Awake throws.
    foreach (FX fx in customContainer.GetComponentsInChildren<FX>()) {
      fxs.Add(fx);
    }
  }
	
	public void playCustom(Transform target) {
		// Targets are matched by reference, so several FX can fire for one transform, or none when
		// nothing matches.
		foreach (FX fx in fxs) {
			if (fx.target == target) {
				fx.play();
			}
		}
	}
	
	/// <summary>
	/// These methods read the slots of the static instance, not this object's own fields, so they
	/// play the effects of whichever FXManager last ran Awake.
	/// </summary>
	public void playEnemySpawn(Transform target) {
    instance.enemySpawn.play(target);
  }
  
  public void playPlayerShoot(Transform target) {
    instance.playerShoot.play(target);
  }
  
  public void playPlayerHit(Transform target) {
		instance.playerHit.play(target);
  }
  
  public void playPlayerDeath(Transform target) {
    instance.playerDeath.play(target);
  }
  
  public void playDrawMiss(Transform target) {
    instance.drawMiss.play(target);
  }
  
  public void playDrawPerfect(Transform target) {
    instance.drawPerfect.play(target);
  }  
  public void playDrawGood(Transform target)
  {
      instance.drawGood.play(target);
  }

  public void playDrawSuccess(Transform target)
  {
      instance.drawSuccess.play(target);
  }
	
  public void playEnemyDeath(Transform target) {
		instance.enemyDeath.play(target);
  }

	public void playEnemyTransition(Transform target) {
		instance.enemyTransition.play(target);
	}

  public void playPickableHealth(Transform target)
  {
      instance.pickableHealth.play(target);
  }


  public void playPickableScore(Transform target) {
		instance.pickableScore.play(target);
  }

}
