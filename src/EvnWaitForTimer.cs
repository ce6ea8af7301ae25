/// <summary>
/// Fires when the current state has lasted the given seconds.
/// </summary>
public class EvnWaitForTimer : CharEvent
{
    private readonly float seconds;

    public EvnWaitForTimer(float seconds)
    {
        this.seconds = seconds;
    }

    public override bool Check()
    {
        return TimeInState >= seconds;
    }
}
