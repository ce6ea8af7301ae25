/// <summary>
/// Falling from an air move to well below where it started.
/// </summary>
public class EvnDramaticJump : CharEvent
{
    public const float DramaticHeight = 3f;

    public override bool Check()
    {
        return !sm.IsGrounded && !sm.IsGoingUp && sm.GetDeltaY() > DramaticHeight;
    }
}
