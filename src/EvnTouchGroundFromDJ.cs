/// <summary>
/// Coming down from a double jump: the same landing as EvnTouchGround.
/// </summary>
public class EvnTouchGroundFromDJ : EvnTouchGround
{
}
