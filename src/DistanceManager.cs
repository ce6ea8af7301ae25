using UnityEngine;

/// <summary>
/// The run's distance along z from where counting started, and the time spent counting.
/// </summary>
public class DistanceManager : MonoBehaviorSingleton<DistanceManager>
{
    private float distance;
    private float time;
    private float startZ;
    private bool counting;

    public float Distance
    {
        get { return distance; }
    }

    public float Time
    {
        get { return time; }
    }

    /// <summary>
    /// Counting goes on from pos, where the tutorial ended.
    /// </summary>
    public void InitFromTutorial(Vector3 pos)
    {
        Reset();
        startZ = pos.z;
        counting = true;
    }

    public void Reset()
    {
        distance = 0f;
        time = 0f;
        counting = false;
    }

    /// <summary>
    /// Counts on from the distance already run.
    /// </summary>
    public void StartCounting()
    {
        startZ = (CharHelper.IsPlayerAvailable() ? CharHelper.GetPlayerTransform().position.z : 0f) - distance;
        counting = true;
    }

    public void StopCounting()
    {
        counting = false;
    }

    void Update()
    {
        if (!counting)
            return;

        time += UnityEngine.Time.deltaTime;
        if (CharHelper.IsPlayerAvailable())
            distance = CharHelper.GetPlayerTransform().position.z - startZ;
    }
}
