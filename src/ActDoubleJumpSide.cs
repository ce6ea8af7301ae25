using UnityEngine;

/// <summary>
/// A double jump that also moves one lane the way the character last steered; once per jump.
/// </summary>
public class ActDoubleJumpSide : CharAction
{
    public ActDoubleJumpSide(GameObject owner) : base(owner, ActionCode.DOUBLE_JUMP_SIDE, "doublejumpside") { }

    public override bool CanGetIn()
    {
        return sm.ConsecutiveJumpCounter == 1;
    }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        sm.ConsecutiveJumpCounter = 2;
        SteerLane(sm.SteerDirection < 0f ? -1 : 1);
        Launch(DoubleJumpSpeed);
    }
}
