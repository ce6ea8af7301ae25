/// <summary>
/// Coming down on a bouncer.
/// </summary>
public class EvnBounce : CharEvent
{
    public override bool Check()
    {
        return Landing && !sm.HittedAgainstHardSurface();
    }
}
