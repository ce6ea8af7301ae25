using UnityEngine;

/// <summary>
/// Jumps up from the ground, then falls with gravity while still running and steering.
/// </summary>
public class ActJumping : CharAction
{
    public ActJumping(GameObject owner) : base(owner, ActionCode.JUMPING, "jump") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        sm.ConsecutiveJumpCounter = 1;
        Launch(JumpSpeed);
    }
}
