// Stand-in for the platform's leaderboard service: no network; it keeps the best score reported to each board.
using System.Collections.Generic;

public static class Leaderboards
{
    static readonly Dictionary<string, long> best = new Dictionary<string, long>();

    public static void ReportScore(string board, long score)
    {
        if (!best.TryGetValue(board, out var b) || score > b) best[board] = score;
    }

    public static long GetBestScore(string board) => best.TryGetValue(board, out var b) ? b : 0;
}
