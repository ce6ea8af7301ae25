using UnityEngine;

/// <summary>
/// The root of an item that ItemFactory built. Initialize measures it: itemBounds is the box around its active
/// colliders (those under an IgnoreBoundingBox left out), as offsets from the root's position.
/// </summary>
public class RuntimeItemRoot : MonoBehaviour
{
    public Bounds itemBounds;

    public virtual void Initialize()
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        Measure(transform, ref any, ref min, ref max);
        itemBounds = new Bounds((min + max) * 0.5f - transform.position, max - min);
    }

    static void Measure(Transform t, ref bool any, ref Vector3 min, ref Vector3 max)
    {
        if (!t.gameObject.activeSelf || t.GetComponent<IgnoreBoundingBox>())
            return;

        foreach (BoxCollider box in t.GetComponents<BoxCollider>())
        {
            Bounds b = box.bounds;
            min = any ? new Vector3(Mathf.Min(min.x, b.min.x), Mathf.Min(min.y, b.min.y), Mathf.Min(min.z, b.min.z)) : b.min;
            max = any ? new Vector3(Mathf.Max(max.x, b.max.x), Mathf.Max(max.y, b.max.y), Mathf.Max(max.z, b.max.z)) : b.max;
            any = true;
        }

        for (int i = 0; i < t.childCount; i++)
            Measure(t.GetChild(i), ref any, ref min, ref max);
    }
}
