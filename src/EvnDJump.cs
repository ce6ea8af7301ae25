/// <summary>
/// A swipe up in the air.
/// </summary>
public class EvnDJump : CharEvent
{
    public override bool Check()
    {
        return InputManager.SwipeUp();
    }
}
