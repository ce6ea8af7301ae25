/// <summary>
/// Layout metadata whose controller, made anew on each call, always returns weight zero.
/// </summary>
public class IgnoreLayout : ItemLayoutMetadata
{
    public override ItemLayoutController GetController()
    {
        return new Controller();
    }

    public class Controller : ItemLayoutController
    {
        public override int GetWeight()
        {
            return 0;
        }
    }
}
