/// <summary>
/// A swipe down high in the air.
/// </summary>
public class EvnDive : CharEvent
{
    public override bool Check()
    {
        return !sm.IsGrounded && InputManager.SwipeDown();
    }
}
