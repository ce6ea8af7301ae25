/// <summary>
/// Dispatched by CharStateMachine on every switch, with the action it switched to.
/// </summary>
public class CharChangeState : GameEvent
{
    public IAction CurrentState;
}
