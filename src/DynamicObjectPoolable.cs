/// <summary>
/// Pooled object that remembers its prefab and hands itself back to ItemFactory on Recycle.
/// </summary>
public class DynamicObjectPoolable : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject prefabRef;

    public void SetPrefabRef(UnityEngine.GameObject pref)
    {
        prefabRef = pref;
    }

    public void Recycle()
    {
        MonoBehaviorSingleton<ItemFactory>.Instance.RecycleGameObject(this);
    }
}
