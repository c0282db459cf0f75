/*
 * When stopForBossPhaseAfterFinish is set, the arriving target's BossEnemy gets changeNextPhase
 * set before the usual end-of-move handling runs.
 */
using UnityEngine;
 
[ExecuteInEditMode()]
public class ObjectBossWaypoint : ObjectWaypoint {
	
    public bool stopForBossPhaseAfterFinish = false;

	public override void onEnd() {
		if (stopForBossPhaseAfterFinish)
        {
            BossEnemy boss = target.GetComponent<BossEnemy>();
            boss.changeNextPhase = true;
		}

		base.onEnd();
	}
}
