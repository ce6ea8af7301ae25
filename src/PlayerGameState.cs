using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Progress flags of the game flow (tutorials, first win, free card), stored under "playerGameState" in the
/// account hashtable.
/// </summary>
public class PlayerGameState
{
	public bool firstMissionWon;
	public bool tutorialBoostDone;
	public bool tutorialBoostStarted;
	public bool firstTimeSurvivalDeath;
	public bool isTutorialGamePlayDone;
	public bool sideQuest;
	public bool allLocationsUnlocked;
	/// <summary>
	/// Set once the free first card has been drawn; later bundles draw by rarity.
	/// </summary>
	public bool buyfreeCard;

	/// <summary>
	/// Enemy types whose tutorial has been shown.
	/// </summary>
	private List<EnemyType> enemyTutorialsShown = new List<EnemyType>();

	public void SetEnemyTutorialShown( EnemyType type )
	{
		if( !enemyTutorialsShown.Contains(type) )
		{
			enemyTutorialsShown.Add(type);
		}
	}

	public void Serialize( Hashtable accountHT )
	{
		Hashtable stateHT = new Hashtable();
		stateHT["firstMissionWon"]			= firstMissionWon;
		stateHT["tutorialBoostDone"]		= tutorialBoostDone;
		stateHT["tutorialBoostStarted"]		= tutorialBoostStarted;
		stateHT["firstTimeSurvivalDeath"]	= firstTimeSurvivalDeath;
		stateHT["isTutorialGamePlayDone"]	= isTutorialGamePlayDone;
		stateHT["sideQuest"]				= sideQuest;
		stateHT["allLocationsUnlocked"]		= allLocationsUnlocked;
		stateHT["buyfreeCard"]				= buyfreeCard;

		ArrayList enemies = new ArrayList();
		foreach( EnemyType type in enemyTutorialsShown )
		{
			enemies.Add( (int)type );
		}
		stateHT["enemyTutorialsShown"] = enemies;

		accountHT["playerGameState"] = stateHT;
	}

	/// <summary>
	/// Keys missing from an older save leave their field as it is.
	/// </summary>
	public void Deserialize( Hashtable ht )
	{
		if( !ht.ContainsKey("playerGameState") )
		{
			return;
		}
		Hashtable stateHT = (Hashtable)ht["playerGameState"];
		firstMissionWon			= ReadBool( stateHT, "firstMissionWon", firstMissionWon );
		tutorialBoostDone		= ReadBool( stateHT, "tutorialBoostDone", tutorialBoostDone );
		tutorialBoostStarted	= ReadBool( stateHT, "tutorialBoostStarted", tutorialBoostStarted );
		firstTimeSurvivalDeath	= ReadBool( stateHT, "firstTimeSurvivalDeath", firstTimeSurvivalDeath );
		isTutorialGamePlayDone	= ReadBool( stateHT, "isTutorialGamePlayDone", isTutorialGamePlayDone );
		sideQuest				= ReadBool( stateHT, "sideQuest", sideQuest );
		allLocationsUnlocked	= ReadBool( stateHT, "allLocationsUnlocked", allLocationsUnlocked );
		buyfreeCard				= ReadBool( stateHT, "buyfreeCard", buyfreeCard );

		if( stateHT.ContainsKey("enemyTutorialsShown") )
		{
			enemyTutorialsShown.Clear();
			foreach( object type in (ArrayList)stateHT["enemyTutorialsShown"] )
			{
				enemyTutorialsShown.Add( (EnemyType)Convert.ToInt32(type) );
			}
		}
	}

	private static bool ReadBool( Hashtable ht, string key, bool current )
	{
		return ht.ContainsKey(key) ? Convert.ToBoolean( ht[key] ) : current;
	}
}
