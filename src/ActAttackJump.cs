using UnityEngine;

/// <summary>
/// Strikes during a jump, keeping the jump's flight; back to running after EvnWaitForTimer.
/// </summary>
public class ActAttackJump : CharAction
{
    public ActAttackJump(GameObject owner) : base(owner, ActionCode.ATTACK_JUMP, "attackjump") { }
}
