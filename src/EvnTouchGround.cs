/// <summary>
/// Coming down on the ground from less than RollHeight.
/// </summary>
public class EvnTouchGround : CharEvent
{
    public override bool Check()
    {
        return Landing && sm.GetDeltaY() < RollHeight;
    }
}
