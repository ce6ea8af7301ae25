/// <summary>
/// A tap.
/// </summary>
public class EvnAttackGeneric : CharEvent
{
    public override bool Check()
    {
        return InputManager.Tap();
    }
}
