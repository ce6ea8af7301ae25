using UnityEngine;

/// <summary>
/// The dead body: thrown once by the killing response (an impulse on a body of Mass), then it flies
/// under gravity and slides to a stop on the ground. No steering.
/// </summary>
public class ActRagdoll : CharAction
{
    public const float Mass = 1000f;
    public const float Friction = 4f;
    /// <summary>
    /// The dead body blinks this long (until a revive resets it).
    /// </summary>
    public const float BlinkTime = 2f;

    private bool thrown;

    public ActRagdoll(GameObject owner) : base(owner, ActionCode.RAGDOLL, null) { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        thrown = false;
        var skin = owner.GetComponentInChildren<CharSkin>();
        if (skin != null)
            skin.blinkTime = BlinkTime;
    }

    public override void Update(float dt)
    {
        timeIn += dt;
        // KillPlayer sets the response after switching here, so it is read on the first update.
        var response = sm.getKillingVectorResponse();
        if (!thrown && response != Vector3.zero)
        {
            sm.MoveDirection = response / Mass;
            thrown = true;
        }
        Move(dt, sm.MoveDirection.z, false);
        if (cc.isGrounded)
        {
            var v = sm.MoveDirection;
            float keep = Mathf.Max(0f, 1f - Friction * dt);
            sm.MoveDirection = new Vector3(v.x * keep, v.y, v.z * keep);
        }
    }
}
