/// <summary>
/// Dispatched by ComboManager when enemies are taken in a row; CharStateMachine starts the combo effect.
/// </summary>
public class StartComboEvent : GameEvent
{
}
