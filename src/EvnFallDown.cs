/// <summary>
/// Running off a ledge: off the ground and already below the last ground height.
/// </summary>
public class EvnFallDown : CharEvent
{
    public override bool Check()
    {
        return !sm.IsGrounded && sm.GetDeltaY() > FallHeight;
    }
}
