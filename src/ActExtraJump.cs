using UnityEngine;

/// <summary>
/// One more jump in the air, up to MaxJumps jumps before landing.
/// </summary>
public class ActExtraJump : CharAction
{
    public const int MaxJumps = 3;

    public ActExtraJump(GameObject owner) : base(owner, ActionCode.EXTRA_JUMP, "extrajump") { }

    public override bool CanGetIn()
    {
        return sm.ConsecutiveJumpCounter < MaxJumps;
    }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        sm.ConsecutiveJumpCounter++;
        Launch(JumpSpeed);
    }
}
