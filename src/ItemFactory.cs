using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the level's items from their prefabs under Resources/Items. An item whose root has a
/// DynamicObjectPoolable is handed back through RecycleGameObject, and the next build of its prefab reuses it.
/// </summary>
public class ItemFactory : MonoBehaviorSingleton<ItemFactory>
{
    Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    Dictionary<GameObject, Stack<DynamicObjectPoolable>> pools = new Dictionary<GameObject, Stack<DynamicObjectPoolable>>();

    /// <summary>
    /// Builds the item rootItemId turned by rotation, its forward along the given view direction (lightDir is for
    /// baked shading, which nothing renders here). One layout is kept, picked by weight, and each reference by its
    /// probability; then the root's properties are applied and the root is initialized.
    /// </summary>
    public RuntimeItemRoot BuildItem(Quaternion rotation, Vector3 forward, Vector3 lightDir, string rootItemId)
    {
        GameObject prefab;
        if (!prefabs.TryGetValue(rootItemId, out prefab))
            prefabs[rootItemId] = prefab = Resources.Load<GameObject>("Items/" + rootItemId);

        GameObject go = TakeFromPool(prefab);
        // A pooled object destroyed meanwhile compares equal to null, so a new one is made.
        if (go == null)
        {
            go = (GameObject)Instantiate(prefab);
            DynamicObjectPoolable poolable = go.GetComponent<DynamicObjectPoolable>();
            if (poolable)
                poolable.SetPrefabRef(prefab);
        }

        go.transform.rotation = rotation * Quaternion.LookRotation(forward);
        ChooseLayout(go.GetComponentsInChildren<ItemLayoutMetadata>(true));
        foreach (ItemReferenceMetadata reference in go.GetComponentsInChildren<ItemReferenceMetadata>(true))
            reference.gameObject.SetActive(Random.value < reference.GetController().GetProbability());
        go.SetActive(true);

        RuntimeItemRoot root = go.GetComponent<RuntimeItemRoot>();
        foreach (ItemRootProperties properties in root.GetComponents<ItemRootProperties>())
            properties.Apply(root);
        root.Initialize();
        return root;
    }

    /// <summary>
    /// Takes the object back, inactive, for the next build of its prefab.
    /// </summary>
    public void RecycleGameObject(DynamicObjectPoolable poolable)
    {
        poolable.gameObject.SetActive(false);
        if (poolable.prefabRef == null)
            return;

        Stack<DynamicObjectPoolable> pool;
        if (!pools.TryGetValue(poolable.prefabRef, out pool))
            pools[poolable.prefabRef] = pool = new Stack<DynamicObjectPoolable>();
        pool.Push(poolable);
    }

    GameObject TakeFromPool(GameObject prefab)
    {
        Stack<DynamicObjectPoolable> pool;
        if (!pools.TryGetValue(prefab, out pool) || pool.Count == 0)
            return null;

        DynamicObjectPoolable poolable = pool.Pop();
        for (int i = 0; i < prefab.transform.childCount; i++)
            RestoreActive(poolable.transform.GetChild(i), prefab.transform.GetChild(i));
        return poolable.gameObject;
    }

    /// <summary>
    /// Turns the reused object's parts on or off as in its prefab, so that it is built as a new one would be.
    /// </summary>
    static void RestoreActive(Transform item, Transform prefab)
    {
        item.gameObject.SetActive(prefab.gameObject.activeSelf);
        for (int i = 0; i < prefab.childCount; i++)
            RestoreActive(item.GetChild(i), prefab.GetChild(i));
    }

    /// <summary>
    /// Keeps one layout, each with the chance of its weight over the sum; with no weight at all none is kept.
    /// </summary>
    static void ChooseLayout(ItemLayoutMetadata[] layouts)
    {
        int[] weights = new int[layouts.Length];
        int total = 0;
        for (int i = 0; i < layouts.Length; i++)
            total += weights[i] = layouts[i].GetController().GetWeight();

        int pick = Random.Range(0, total);
        for (int i = 0; i < layouts.Length; i++)
        {
            layouts[i].gameObject.SetActive(pick >= 0 && pick < weights[i]);
            pick -= weights[i];
        }
    }
}
