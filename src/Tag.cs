/// <summary>
/// The object tags the character reads from what it touches.
/// </summary>
public static class Tag
{
    public const string Platform = "Platform";
    public const string Sprint = "Sprint";
    public const string Climb = "Climb";

    public static bool IsPlatform(string tag)
    {
        return tag == Platform;
    }
}
