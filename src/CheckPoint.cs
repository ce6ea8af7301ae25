/// <summary>
/// Component with no fields or methods, so it adds no behaviour.
/// </summary>
public class CheckPoint : UnityEngine.MonoBehaviour
{
}
