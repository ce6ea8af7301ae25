using UnityEngine;

/// <summary>
/// The bosses defeated in this run, which DefeatBoss objectives count.
/// </summary>
public class BossGameManager : MonoBehaviorSingleton<BossGameManager>
{
    public int bossesDefeated;

    public void Reset()
    {
        bossesDefeated = 0;
    }
}
