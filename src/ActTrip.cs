using UnityEngine;

/// <summary>
/// Stumbles: runs at half speed for a moment, then runs again.
/// </summary>
public class ActTrip : CharAction
{
    public const float Duration = 0.5f;

    public ActTrip(GameObject owner) : base(owner, ActionCode.TRIP, "trip") { }

    public override void Update(float dt)
    {
        timeIn += dt;
        Move(dt, RunSpeed * 0.5f, true);
        if (timeIn >= Duration)
            Finish();
    }
}
