/*
 * Enemy variant that disguises itself as a cactus or rock. Start picks a mesh from originalVisual,
 * swaps it onto the middle part, and hides the top, bottom, legs and symbol. InSpawn moves
 * straight on to Idle with the symbol hidden, and Idle turns the symbol and drawing back on each
 * frame. Most other overrides just forward to the base class.
 */
using UnityEngine;

public class EnemyChameleon : EnemyStandard
{
    [HideInInspector]
    public enum originalVisuals
    {
        Cactus1,
        Cactus2,
        Rock1,
        Rock2,

    }

    public originalVisuals originalVisual;
    /// <summary>
    /// Indexed by meshID, which Start sets to 0, 1, 10 or 11, so the array needs at least 12
    /// entries for the rock choices.
    /// </summary>
    public Mesh[] meshOriginalVisual;

    int meshID;
    int textureFrame;
    public Material materialMainTexture;

    /// <summary>
    /// Read each frame in the None state to show or hide the middle part.
    /// </summary>
    public bool alwaysShown = true;

    public override void Start()
    {
        base.Start();

        if (Application.isPlaying)
        {
            switch (originalVisual)
            {
                case originalVisuals.Cactus1:
                    meshID = 0;
                    textureFrame = 42;
                    break;
                case originalVisuals.Cactus2:
                    meshID = 1;
                    textureFrame = 43;
                    break;
                case originalVisuals.Rock1:
                    meshID = 10;
                    textureFrame = 44;
                    break;
                case originalVisuals.Rock2:
                    meshID = 11;
                    textureFrame = 45;
                    break;
            }

            // Runs after base.Start has deactivated Visual's children; it shows the chosen mesh,
            // then hides every other part so only the disguise is visible.
            animator.Activate("parent_middle/middle");
            transform.FindChild("Visual/parent_middle/middle").transform.GetComponent<MeshFilter>().mesh = meshOriginalVisual[meshID];
            visualContainer.SetActiveRecursively(true);
            transform.FindChild("Visual/parent_top/top").gameObject.active = false;
            transform.FindChild("Visual/parent_bottom/bottom").gameObject.active = false;
            transform.FindChild("Visual/Legs").gameObject.SetActiveRecursively(false);
            childPlane.gameObject.active = false;

            Transform fx = transform.FindChild("Visual/FX");
            if (fx)
            {
                fx.gameObject.SetActiveRecursively(false);
            }
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override void Spawn()
    {
        base.Spawn();
    }

    public override void None()
    {
        // Before spawning, the disguise is activated or deactivated every frame according to
        // alwaysShown.
        base.None();
        if (alwaysShown)
        {
            animator.Activate("parent_middle");
        }
        else
        {
            animator.Desactivate("parent_middle");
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

    /// <summary>
    /// The nested ChangeState(Idle) runs the old state's Out handler and InIdle, and sets
    /// currentState to Idle. The outer ChangeState then resumes, sets currentState to Spawn and
    /// replays the Idle or Running clip. The Spawn handler switches to Idle once that clip ends.
    /// </summary>
    public override void InSpawn()
    {
        base.InSpawn();

        animator.rowCount = 8;
        animator.ResetSize();

        // Undoes the symbol and drawing enabling done by base.InSpawn, so the disguise shows no
        // symbol on spawn.
        childPlane.gameObject.active = false;
        iTransform.GetComponentInChildren<Drawing2>().enabled = false;

        ChangeState(stateMachine.Idle);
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

    /// <summary>
    /// Re-enables the symbol plane and drawing every frame while idle, which reveals the symbol
    /// after the hidden spawn.
    /// </summary>
    public override void Idle()
    {
        base.Idle();
        childPlane.gameObject.active = true;

        iTransform.GetComponentInChildren<Drawing2>().enabled = true;
    }

    public override void OutIdle()
    {
        base.OutIdle();
    }

    public override void InDeath()
    {
        base.InDeath();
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
    /// Type 2 is not 3, so ChangeState still adjusts clip speeds for this enemy.
    /// </summary>
    public override int GetEnemyType()
    {
        return 2;
    }
}
