/*
 * Counts pickups per PickupType, counts monssis and measures run time. Update adds Time.deltaTime
 * to the run time only between StartTime and StopTime. Reset zeroes every count and the time but
 * leaves the timing flag as it was.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's pickups per type, the monssis taken and the run's time.
/// </summary>
public class ScoreManager : MonoBehaviorSingleton<ScoreManager>
{
    private Dictionary<PickupType, int> collected = new Dictionary<PickupType, int>();
    private int monssis;
    private float runTime;
    private bool timing;

    public float RunTime
    {
        get { return runTime; }
    }

    public void Collect(PickupType type)
    {
        // A type not yet in the dictionary counts as 0 through GetCollectedCount, so its first
        // Collect stores 1.
        collected[type] = GetCollectedCount(type) + 1;
    }

    public void CollectMonssi()
    {
        monssis++;
    }

    public int GetCollectedCount(PickupType type)
    {
        int count;
        collected.TryGetValue(type, out count);
        return count;
    }

    public int GetCollectedCountMonssis()
    {
        return monssis;
    }

    public void Reset()
    {
        collected.Clear();
        monssis = 0;
        runTime = 0f;
    }

    public void StartTime()
    {
        timing = true;
    }

    public void StopTime()
    {
        timing = false;
    }

    void Update()
    {
        if (timing)
            runTime += Time.deltaTime;
    }
}
