/// <summary>
/// Builds a test item each time Space is released or the first touch ends, destroying the previous
/// item first.
/// </summary>
public class ItemBuilder : UnityEngine.MonoBehaviour
{
    public UnityEngine.Light lightObject;

    public string rootItemId = string.Empty;

    UnityEngine.GameObject item;

    public void Update()
    {
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Space)
            || (UnityEngine.Input.touchCount > 0 && UnityEngine.Input.touches[0].phase == UnityEngine.TouchPhase.Ended))
        {
            if (item)
                UnityEngine.Object.Destroy(item);

            // The root id, camera forward and light forward go to ItemFactory, so lightObject must
            // be assigned.
            item = MonoBehaviorSingleton<ItemFactory>.Instance.BuildItem(UnityEngine.Quaternion.identity, UnityEngine.Camera.main.transform.forward, lightObject.transform.forward, rootItemId).gameObject;
        }
    }
}
