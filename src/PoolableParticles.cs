using UnityEngine;

/// <summary>
/// An effect from EffectsFactory. It plays until ForceStop, or for duration seconds when that is set;
/// stopping puts it back in the factory's pool.
/// </summary>
public class PoolableParticles : MonoBehaviour
{
    public float duration = 0f;

    internal string effectName;
    private float playTime;

    internal void Play()
    {
        playTime = 0f;
        gameObject.SetActive(true);
    }

    void Update()
    {
        playTime += Time.deltaTime;
        if (duration > 0f && playTime >= duration)
            ForceStop();
    }

    public void ForceStop()
    {
        if (!gameObject.activeSelf)
            return;
        transform.SetParent(null);
        gameObject.SetActive(false);
        EffectsFactory.Instance.Recycle(this);
    }
}
