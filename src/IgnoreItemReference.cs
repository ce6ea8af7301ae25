/// <summary>
/// Item reference metadata whose new controller, made on each call, always returns probability
/// zero.
/// </summary>
public class IgnoreItemReference : ItemReferenceMetadata
{
    public override ItemReferenceController GetController()
    {
        return new Controller();
    }

    public class Controller : ItemReferenceController
    {
        public override float GetProbability()
        {
            return 0f;
        }
    }
}
