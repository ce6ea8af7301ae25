using UnityEngine;

/// <summary>
/// Fights the boss while inside its area, running and steering; each tap strikes.
/// </summary>
public class ActAttackBoss : CharAction
{
    public ActAttackBoss(GameObject owner) : base(owner, ActionCode.ATTACK_BOSS, "attackboss") { }

    public override bool CanGetIn()
    {
        return sm.GetSubState() == CharStateMachine.SubState.AttackingBoss;
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        if (InputManager.Tap())
        {
            var anim = owner.GetComponentInChildren<Animator>();
            if (anim != null)
                anim.SetTrigger("attack");
        }
    }
}
