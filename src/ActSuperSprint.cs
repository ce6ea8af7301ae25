using UnityEngine;

/// <summary>
/// Runs at twice the speed for a while, then back to running.
/// </summary>
public class ActSuperSprint : CharAction
{
    public const float Duration = 2f;

    public ActSuperSprint(GameObject owner) : base(owner, ActionCode.SUPER_SPRINT, "sprint") { }

    public override void Update(float dt)
    {
        timeIn += dt;
        Move(dt, RunSpeed * 2f, true);
        if (timeIn >= Duration)
            Finish();
    }
}
