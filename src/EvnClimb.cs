/// <summary>
/// A climbable wall right ahead at chest height.
/// </summary>
public class EvnClimb : CharEvent
{
    public override bool Check()
    {
        return MovementHelper.IsClimbWallAhead(sm.playerT, 1f);
    }
}
