using UnityEngine;

/// <summary>
/// Thrown high by a bouncer, then back to running on landing.
/// </summary>
public class ActBounce : CharAction
{
    public const float BounceSpeed = 16f;

    public ActBounce(GameObject owner) : base(owner, ActionCode.BOUNCE, "bounce") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        Launch(BounceSpeed);
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        if (Landed)
            Finish();
    }
}
