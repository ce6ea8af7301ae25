/// <summary>
/// Base of the events sent through GameEventDispatcher; listeners are reached by the class name.
/// </summary>
public class GameEvent
{
}
