/// <summary>
/// The character touched a killing surface.
/// </summary>
public class EvnTouchKillingSurface : CharEvent
{
    public override bool Check()
    {
        return sm.TouchingKillingSurface;
    }
}
