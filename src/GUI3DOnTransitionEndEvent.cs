/// <summary>
/// What GUI3DGenericTransition.TransitionEndEvent hands on when a transition ends.
/// </summary>
public class GUI3DOnTransitionEndEvent
{
}
