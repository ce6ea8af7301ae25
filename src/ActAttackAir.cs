using UnityEngine;

/// <summary>
/// Strikes hanging in the air: the fall stops while it lasts, then the character runs (and falls) again.
/// </summary>
public class ActAttackAir : CharAction
{
    public const float Duration = 0.5f;

    public ActAttackAir(GameObject owner) : base(owner, ActionCode.ATTACK_AIR, "attackair") { }

    public override void Update(float dt)
    {
        // Cancels the gravity that Move adds, so the height holds.
        Launch(Gravity * dt);
        base.Update(dt);
        if (timeIn >= Duration)
            Finish();
    }
}
