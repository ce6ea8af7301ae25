/*
 * Moves the owner straight up. On entry it zeroes sm.MoveDirection. Each Update adds dt to timeIn,
 * passes cc.Move an upward step of ClimbSpeed × dt (0.6 for a dt of 0.1) and sets sm.IsGoingUp.
 */
using UnityEngine;

/// <summary>
/// Climbs straight up the wall ahead.
/// </summary>
public class ActClimb : CharAction
{
    public const float ClimbSpeed = 6f;

    public ActClimb(GameObject owner) : base(owner, ActionCode.CLIMB, "climb") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        sm.MoveDirection = Vector3.zero;
    }

    public override void Update(float dt)
    {
        timeIn += dt;
        cc.Move(Vector3.up * ClimbSpeed * dt);
        sm.IsGoingUp = true;
    }
}
