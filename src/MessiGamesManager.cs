/*
 * Sets up the MessiGames SDK when its object wakes and forwards achievement reports to it. The
 * constants are the achievement codes that callers pass to ReportAchievement, covering training
 * mode, zone levels, zone quests and missions.
 */
using UnityEngine;
using MessiGamesSDK;

public class MessiGamesManager : MonoBehaviour {

	public const string FIRST_LAUNCH = "initSession";
	public const string UNLOCK_MESSI = "unlockMessi";

	public const string TRAIN_COINS = "trainingModeCoins";
	public const string TRAIN_DISTANCE = "trainingModeDistance";
	public const string TRAIN_MONSSIS = "trainingModeMonssis";
	public const string TRAIN_TIME = "trainingModeTime";

	//PUNTOS DE LEVEL
	public const string WIN_LEVEL_LATAM = "completeZoneLatinAmericaLevel";
	public const string WIN_LEVEL_EUROPE = "completeZoneEuropeLevel";
	public const string WIN_LEVEL_AFRICA = "completeZoneAfricaLevel";
	public const string WIN_LEVEL_US = "completeZoneNorthAmericaLevel";
	public const string WIN_LEVEL_ASIA = "completeZoneAsiaLevel";

	//PUNTOS DE QUEST
	public const string WIN_QUEST_LATAM = "completeZoneLatinAmericaQuest";
	public const string WIN_QUEST_EUROPE = "completeZoneEuropeQuest";
	public const string WIN_QUEST_AFRICA = "completeZoneAfricaQuest";
	public const string WIN_QUEST_US = "completeZoneNorthAmericaQuest";
	public const string WIN_QUEST_ASIA = "completeZoneAsiaQuest";

	public const string MISSIONS_COINS = "missionCoins";
	public const string MISSIONS_DISTANCE = "missionDistance";
	public const string MISSIONS_MONSSIS = "missionMonssis";
	public const string MISSIONS_TIME = "missionTime";
	
	void Awake(){
		// Awake runs this setup, so the SDK is configured only once this component is in a scene;
		// ReportAchievement itself does not check for that.
		MessiGames.Init("YOUR_GAME_ID");
		MessiGames.ApiURL = "https://api.game-network.example/v1";
		// Reads PlayerAccount.Instance, so the account and its facebookData and playerSettings
		// must already be available when this object wakes.
		MessiGames.FacebookId = PlayerAccount.Instance.facebookData.UserId;
		MessiGames.PromoCode = PlayerAccount.Instance.playerSettings.PromoCode;
	}

	/// <summary>
	/// Reports an achievement or stat.
	/// </summary>
	/// <param name="achCode">Achievement code as defined on the Games Admin Panel.</param>
	/// <param name="data">Data for this achievement (i.e. number of coins collected).</param>
	public static void ReportAchievement(string achCode, float data){
		// Static, so callers need no reference to this component.
		MessiGames.ReportAchievement( achCode, data);
	}
}
