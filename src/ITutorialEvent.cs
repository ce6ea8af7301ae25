/// <summary>
/// Contract for handlers that are notified with a FlowStates value through On.
/// </summary>
public interface ITutorialEvent
{
	void On(FlowStates state);
}
