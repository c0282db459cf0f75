/*
 * Bonus pickup that plays an effect, adds 1000 score and destroys itself.
 */
using UnityEngine;

public class ScorePickable : Pickable 
{
	static int BONUS_SCORE = 1000;
	
	public override void onPick()
	{
		FXManager.instance.playPickableScore(transform);
		
		Game.m_realScore += BONUS_SCORE;
		
		Destroy(gameObject);
	}	
	
}
