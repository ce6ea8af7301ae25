/// <summary>
/// The feet are above the top of the climbed wall.
/// </summary>
public class EvnClimbOff : CharEvent
{
    public override bool Check()
    {
        return !MovementHelper.IsClimbWallAhead(sm.playerT, 0.1f);
    }
}
