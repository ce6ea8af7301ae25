/// <summary>
/// A swipe up on the ground.
/// </summary>
public class EvnJump : CharEvent
{
    public override bool Check()
    {
        return sm.IsGrounded && InputManager.SwipeUp();
    }
}
