/// <summary>
/// The boss area is left (the boss is beaten).
/// </summary>
public class EvnWinAttackBoss : CharEvent
{
    public override bool Check()
    {
        return sm.GetSubState() != CharStateMachine.SubState.AttackingBoss;
    }
}
