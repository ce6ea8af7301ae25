using UnityEngine;

/// <summary>
/// Marks a child of an item as one of its layouts: ItemFactory keeps one layout per build, picked by the weights
/// of their controllers (IgnoreLayout, LevelBasedLayoutSelector).
/// </summary>
public abstract class ItemLayoutMetadata : MonoBehaviour
{
    public abstract ItemLayoutController GetController();
}
