/// <summary>
/// The chance (0 to 1) that its reference is kept on a build.
/// </summary>
public class ItemReferenceController
{
    public float probability = 1f;

    public virtual float GetProbability()
    {
        return probability;
    }
}
