/*
 * Adds three body planes, found by child name, to the enemy. ResetColor restores their material
 * colour to initialColor, and every frame in the Death state hides their renderers; all other
 * behaviour is inherited.
 */
using UnityEngine;

public class EnemyControllerThreePlanes : EnemyController
{
	Transform chestPlane;
	Transform headPlane;
	Transform bottomPlane;


	public override void Start()
	{
		base.Start();

		// Looked up after base.Start; ResetColor and Death assume all three children exist.
		chestPlane = transform.FindChild("chest");
		headPlane = transform.FindChild("head");
		bottomPlane = transform.FindChild("bottom");
	}

	public override void Update()
	{
		base.Update();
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

		chestPlane.renderer.material.color = initialColor;
		headPlane.renderer.material.color = initialColor;
		bottomPlane.renderer.material.color = initialColor;
	}

	public override void Idle ()
	{
		base.Idle ();
	}

	public override void Death()
	{
		base.Death();

		chestPlane.renderer.enabled = false;
		headPlane.renderer.enabled = false;
		bottomPlane.renderer.enabled = false;
	}
}
