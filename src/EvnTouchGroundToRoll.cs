/// <summary>
/// Coming down on the ground from RollHeight or more.
/// </summary>
public class EvnTouchGroundToRoll : CharEvent
{
    public override bool Check()
    {
        return Landing && sm.GetDeltaY() >= RollHeight;
    }
}
