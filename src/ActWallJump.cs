using UnityEngine;

/// <summary>
/// Jumps off the wall beside the character, up and one lane away from it.
/// </summary>
public class ActWallJump : CharAction
{
    public ActWallJump(GameObject owner) : base(owner, ActionCode.WALL_JUMP, "walljump") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        int wallSide = MovementHelper.GetWallSide(owner.transform);
        if (wallSide != 0)
            SteerLane(-wallSide);
        sm.ConsecutiveWallJumpCounter++;
        Launch(JumpSpeed);
    }
}
