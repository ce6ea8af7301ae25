/// <summary>
/// The slide is over and the character is on the ground.
/// </summary>
public class EvnDragOff : CharEvent
{
    public override bool Check()
    {
        return TimeInState >= ActDrag.Duration && sm.IsGrounded;
    }
}
