using UnityEngine;

/// <summary>
/// Puts the character back on its lane, on the floor below it, still for a moment; then it runs.
/// </summary>
public class ActRespawn : CharAction
{
    public const float Duration = 0.5f;

    public ActRespawn(GameObject owner) : base(owner, ActionCode.RESPAWN, "respawn") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        var t = owner.transform;
        t.position = new Vector3(MovementHelper.GetLaneX(t), sm.FloorYPos, t.position.z);
        sm.MoveDirection = Vector3.zero;
        sm.ConsecutiveJumpCounter = 0;
    }

    public override void Update(float dt)
    {
        timeIn += dt;
        Move(dt, 0f, false);
        if (timeIn >= Duration)
            Finish();
    }
}
