/// <summary>
/// What a transition hands to the screen it shows.
/// </summary>
public class GUI3DScreenParameters
{
}
