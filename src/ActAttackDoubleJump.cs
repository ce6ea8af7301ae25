using UnityEngine;

/// <summary>
/// Strikes during a double jump, keeping its flight; back to running after EvnWaitForTimer.
/// </summary>
public class ActAttackDoubleJump : CharAction
{
    public ActAttackDoubleJump(GameObject owner) : base(owner, ActionCode.ATTACK_DOUBLE_JUMP, "attackdoublejump") { }
}
