/// <summary>
/// A condition that fires a transition of CharStateMachine's event matrix.
/// </summary>
public interface IEvent
{
    void SetStateMachineRef(CharStateMachine machine);
    /// <summary>
    /// Told on every switch of the machine, before the new action starts.
    /// </summary>
    void StateChange();
    bool Check();
}
