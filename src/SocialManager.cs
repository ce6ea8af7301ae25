using UnityEngine;

/// <summary>
/// Reports to the platform's leaderboards.
/// </summary>
public class SocialManager : MonoBehaviorSingleton<SocialManager>
{
    /// <summary>
    /// The score goes to the best-distance board, which keeps the best.
    /// </summary>
    public void ReportScore(int score)
    {
        Leaderboards.ReportScore(GoogleConstants.leaderboard_best_distance, score);
    }
}
