using UnityEngine;

/// <summary>
/// The blob shadow: stays on the floor under the transform it follows.
/// </summary>
public class Blob : MonoBehaviour
{
    /// <summary>
    /// Height over the floor, so the shadow does not sink into it.
    /// </summary>
    public float heightOverFloor = 0.05f;

    private Transform transformBase;

    public void SetTransformBase(Transform t)
    {
        transformBase = t;
    }

    void LateUpdate()
    {
        if (transformBase == null)
            return;
        var pos = transformBase.position;
        RaycastHit hit;
        if (Physics.Raycast(pos + Vector3.up, -Vector3.up, out hit, Mathf.Infinity, MovementHelper.GroundMask))
            pos.y = hit.point.y + heightOverFloor;
        transform.position = pos;
    }
}
