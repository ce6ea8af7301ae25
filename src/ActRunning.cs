using UnityEngine;

/// <summary>
/// Runs forward along the lanes; landing here ends a jump, so the jump counters start again.
/// </summary>
public class ActRunning : CharAction
{
    public ActRunning(GameObject owner) : base(owner, ActionCode.RUNNING, "run") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        sm.ConsecutiveJumpCounter = 0;
        sm.ConsecutiveWallJumpCounter = 0;
    }
}
