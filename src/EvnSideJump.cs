/// <summary>
/// A swipe to either side during a wall jump.
/// </summary>
public class EvnSideJump : CharEvent
{
    public override bool Check()
    {
        return InputManager.SwipeLeft() || InputManager.SwipeRight();
    }
}
