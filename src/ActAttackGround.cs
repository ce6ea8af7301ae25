using UnityEngine;

/// <summary>
/// Strikes the ground: drops straight down, then runs once it has landed and the strike is over.
/// </summary>
public class ActAttackGround : CharAction
{
    public const float Duration = 0.5f;

    public ActAttackGround(GameObject owner) : base(owner, ActionCode.ATTACK_GROUND, "attackground") { }

    public override void GetIn(params object[] args)
    {
        base.GetIn(args);
        Launch(-JumpSpeed);
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        if (timeIn >= Duration && Landed)
            Finish();
    }
}
