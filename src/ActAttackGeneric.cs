using UnityEngine;

/// <summary>
/// Strikes while running on the ground; back to running after EvnWaitForTimer.
/// </summary>
public class ActAttackGeneric : CharAction
{
    public ActAttackGeneric(GameObject owner) : base(owner, ActionCode.ATTACK_GENERIC, "attack") { }
}
