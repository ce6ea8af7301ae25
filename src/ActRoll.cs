using UnityEngine;

/// <summary>
/// Rolls on the small capsule after a long fall, then gets up and runs.
/// </summary>
public class ActRoll : CharAction
{
    public const float Duration = 0.6f;

    public ActRoll(GameObject owner) : base(owner, ActionCode.ROLL, "roll") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        sm.SetSmallCapsule();
    }

    public override void GetOut()
    {
        sm.SetNormalCapsule();
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        if (timeIn >= Duration && sm.IsGrounded)
            Finish();
    }
}
