using UnityEngine;

/// <summary>
/// Settings on an item prefab's root that ItemFactory hands to the built RuntimeItemRoot on each build.
/// </summary>
public abstract class ItemRootProperties : MonoBehaviour
{
    public abstract void Apply(RuntimeItemRoot root);
}

/// <summary>
/// Properties of roots of type T: a subclass copies its fields onto the root in SetProperties.
/// </summary>
public class ItemRootProperties<T> : ItemRootProperties where T : RuntimeItemRoot
{
    public override void Apply(RuntimeItemRoot root)
    {
        SetProperties((T)root);
    }

    public virtual void SetProperties(T root)
    {
    }
}
