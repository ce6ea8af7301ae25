using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reports the achievements of the achievements catalogue as the player reaches them, each one once (the reported
/// ones are kept in PlayerPrefs).
/// </summary>
public class AchievementsManager
{
	private const string REPORTED_KEY = "achievementsReported";

	private static AchievementsManager instance;

	public static AchievementsManager Instance
	{
		get
		{
			if( instance == null )
			{
				instance = new AchievementsManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Reports the not yet reported achievements of that type whose value the player has now reached.
	/// </summary>
	public void CheckAchievementsDone( AchievementsType type )
	{
		List<string> reported = new List<string>( PlayerPrefs.GetString(REPORTED_KEY, string.Empty).Split('\n') );
		foreach( AchievementsEntry entry in AchievementsMasterList.Instance.Entries )
		{
			if( entry.Type != type || reported.Contains(entry.Name) || Progress(type) < entry.Value )
			{
				continue;
			}
			MessiGamesManager.ReportAchievement( entry.Name, entry.Value );
			reported.Add( entry.Name );
			PlayerPrefs.SetString( REPORTED_KEY, string.Join("\n", reported) );
		}
	}

	/// <summary>
	/// How far the player is in what the type counts.
	/// </summary>
	private int Progress( AchievementsType type )
	{
		switch( type )
		{
		case AchievementsType.Location:
			return PlayerAccount.Instance.GetLocationsUnlocked();
		}
		return 0;
	}
}
