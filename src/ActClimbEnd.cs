using UnityEngine;

/// <summary>
/// Hops from the top of the wall onto it, then runs.
/// </summary>
public class ActClimbEnd : CharAction
{
    public ActClimbEnd(GameObject owner) : base(owner, ActionCode.CLIMB_END, "climbend") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        Launch(ActClimb.ClimbSpeed);
    }

    public override void Update(float dt)
    {
        timeIn += dt;
        Move(dt, RunSpeed * 0.5f, false);
        if (Landed)
            Finish();
    }
}
