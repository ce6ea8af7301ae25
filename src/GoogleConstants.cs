using UnityEngine;

/// <summary>
/// Because these are const strings, their values are copied into referencing assemblies when those
/// assemblies are built.
/// </summary>
public static class GoogleConstants
{

	/// Achievement test key
	public const string achievement_test = "YOUR_ACHIEVEMENT_TEST_ID";

	/// Leaderboard best distance key
	public const string leaderboard_best_distance = "YOUR_LEADERBOARD_BEST_DISTANCE_ID";

}
