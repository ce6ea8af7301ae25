/// <summary>
/// Running onto a sprint pad.
/// </summary>
public class EvnSuperSprint : CharEvent
{
    public override bool Check()
    {
        return sm.IsGrounded && sm.groundTag == Tag.Sprint;
    }
}
