/// <summary>
/// Sliding off a ledge: the same drop as EvnFallDown.
/// </summary>
public class EvnNotTouchGround : EvnFallDown
{
}
