using UnityEngine;

/// <summary>
/// A second jump in the air, allowed once per jump.
/// </summary>
public class ActDoubleJumping : CharAction
{
    public ActDoubleJumping(GameObject owner) : base(owner, ActionCode.DOUBLE_JUMP, "doublejump") { }

    public override bool CanGetIn()
    {
        return sm.ConsecutiveJumpCounter == 1;
    }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        sm.ConsecutiveJumpCounter = 2;
        Launch(DoubleJumpSpeed);
    }
}
