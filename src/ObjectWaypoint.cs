/*
 * Waypoints form a chain that moves a target transform along them. play stores the caller, and
 * after delay seconds iTween moves it here and calls onEnd. onEnd hands the target to
 * nextWaypoint. At the last waypoint it clears the enemy's start waypoint, and it may remove the
 * enemy or destroy a scripted event. While a target is held, Update turns it toward this
 * waypoint's rotation.
 */
using UnityEngine;
 
[ExecuteInEditMode()]
public class ObjectWaypoint : MonoBehaviour {
	
	public ObjectWaypoint nextWaypoint;
	
	public float delay = 0f;

	public float moveSpeed = 1f;
	public iTween.EaseType moveEaseType = iTween.EaseType.easeInOutSine;

	public float lookAtSpeed = 1f;
	protected Transform target;
	
	public bool lockYPosition;
	
	private static float LOCK_Y_POSITION = 0;

	void Awake() {
	}

	void Update() {
		// Only in the editor, and only when Game.LOCK_ENABLED is set, the waypoint snaps onto
		// whatever surface lies below it.
		if (!Application.isPlaying && lockYPosition && Game.LOCK_ENABLED) {
			doLockYPosition();
		}

		if (target) {
			target.rotation = Quaternion.Slerp(target.rotation, transform.rotation, Time.deltaTime * lookAtSpeed);
		}
	}
	
	private void doLockYPosition() {
		
		RaycastHit hit;
		// The ray starts 100 units up, so ground slightly above the waypoint is still hit. When
		// nothing is hit, the position stays as it is.
		if (Physics.Raycast(transform.position + Vector3.up * 100, -Vector3.up, out hit))
		{		
			transform.position = new Vector3(transform.position.x, hit.point.y + LOCK_Y_POSITION, transform.position.z);
		}
	}

	public void play(Transform caller) {
		target = caller;

		Invoke("playAfterDelay", delay);
	}

	public void playAfterDelay() {
		iTween.MoveTo(target.gameObject, iTween.Hash("position", transform.position, "speed", moveSpeed, "easetype", moveEaseType, "oncompletetarget", gameObject, "oncomplete","onEnd"));
	}

	public virtual void onEnd() {
		if (nextWaypoint) {
			nextWaypoint.play(target);
			// The target is released only when there is a next waypoint. The last waypoint keeps
			// it, so Update goes on turning it toward this waypoint's rotation.
			target = null;
		}
		else {
			Enemy enemy = target.GetComponent<Enemy>();
						if (enemy)
            {
							enemy.moveStartWaypoint = null;

							if (enemy.removeEnemyAfterMove)
								{
									FightController.instance.removeEnemy(enemy);
                                    Destroy(enemy.gameObject);
								}
			}
		
			ScriptedEvent scriptedEvent = target.GetComponent<ScriptedEvent>();
						if (scriptedEvent && scriptedEvent.destroyAfterMove)
								Destroy(scriptedEvent.gameObject);
		}
	}

	void OnDrawGizmos() {
		if (nextWaypoint) {
			Gizmos.color = Color.yellow;
			Utils.drawLineArrow(transform.position, nextWaypoint.transform.position);
		}
	}

}
