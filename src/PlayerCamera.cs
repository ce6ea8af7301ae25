using UnityEngine;

/// <summary>
/// The camera that watches the player; it shakes around its place while the shake is on.
/// </summary>
public class PlayerCamera : MonoBehaviour
{
    public float shakeAmount = 0.2f;

    private bool shaking;
    private Vector3 restPosition;

    public void SetShake(bool on)
    {
        if (on == shaking)
            return;
        shaking = on;
        if (on)
            restPosition = transform.localPosition;
        else
            transform.localPosition = restPosition;
    }

    void LateUpdate()
    {
        if (shaking)
        {
            transform.localPosition = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount),
                Random.Range(-shakeAmount, shakeAmount), 0f);
        }
    }
}
