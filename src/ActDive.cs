using UnityEngine;

/// <summary>
/// Dives forward and down from the air; it rolls after a while (EvnWaitForTimer).
/// </summary>
public class ActDive : CharAction
{
    public ActDive(GameObject owner) : base(owner, ActionCode.DIVE, "dive") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        Launch(-JumpSpeed);
    }

    public override void Update(float dt)
    {
        timeIn += dt;
        Move(dt, RunSpeed * 1.5f, true);
    }
}
