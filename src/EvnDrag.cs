/// <summary>
/// A swipe down on (or just above) the ground.
/// </summary>
public class EvnDrag : CharEvent
{
    public override bool Check()
    {
        return sm.IsGrounded && InputManager.SwipeDown();
    }
}
