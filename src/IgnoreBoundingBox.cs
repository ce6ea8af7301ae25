/// <summary>
/// Component whose Start and Update are empty, so it does nothing at runtime.
/// </summary>
public class IgnoreBoundingBox : UnityEngine.MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
