using UnityEngine;

/// <summary>
/// Marks a child of an item as a reference: ItemFactory keeps it on a build with its controller's probability.
/// </summary>
public class ItemReferenceMetadata : MonoBehaviour
{
    public float probability = 1f;

    public virtual ItemReferenceController GetController()
    {
        return new ItemReferenceController { probability = probability };
    }
}
