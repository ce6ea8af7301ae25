using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The power-ups running in this run, each until its time is up.
/// </summary>
public class PowerUpManager : MonoBehaviorSingleton<PowerUpManager>
{
    private Dictionary<PowerUpTypes, float> timeLeft = new Dictionary<PowerUpTypes, float>();

    /// <summary>
    /// A new run starts with none.
    /// </summary>
    public void StartGame()
    {
        timeLeft.Clear();
    }

    public void ActivatePowerUp(PowerUpTypes type, float seconds)
    {
        timeLeft[type] = seconds;
    }

    public bool IsPowerUpActivated(PowerUpTypes type)
    {
        float left;
        return timeLeft.TryGetValue(type, out left) && left > 0f;
    }

    void Update()
    {
        foreach (PowerUpTypes type in new List<PowerUpTypes>(timeLeft.Keys))
        {
            timeLeft[type] -= Time.deltaTime;
        }
    }
}
