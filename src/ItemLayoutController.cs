/// <summary>
/// Says how likely its layout is to be picked: a layout's chance is its weight over the sum of the item's weights.
/// </summary>
public abstract class ItemLayoutController
{
    public abstract int GetWeight();
}
