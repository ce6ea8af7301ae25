/// <summary>
/// The character is inside a boss area.
/// </summary>
public class EvnAttackBoss : CharEvent
{
    public override bool Check()
    {
        return sm.GetSubState() == CharStateMachine.SubState.AttackingBoss;
    }
}
