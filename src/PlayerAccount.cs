/*
 * Keeps all of the player's saved progress in one singleton: settings, wallet, characters,
 * locations with their missions, boosts, game state and social data. It persists everything as one
 * PlayerPrefs string under the "data" key. Setup waits until the game server singleton reports
 * ready, either at Initialize or by polling in Update, then loads the save or fills defaults,
 * counts a session and saves. Most state changes end in Save, which rebuilds a Hashtable from each
 * part, JSON-encodes it and Base64-encodes it; Load reverses this, and DeserializeData saves again
 * when the stored bundle version differs. SetCanSave(false) defers saves until saving is turned
 * back on.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ObneLioSDK;

public class PlayerAccount : MonoBehaviorSingleton<PlayerAccount>
{
	/// <summary>
	/// Set when Save is called while saving is disabled, so that SetCanSave(true) can run the
	/// deferred save once.
	/// </summary>
	private bool  wantToSave = false;
	/// <summary>
	/// Invoked at the end of a successful Load, after every part is deserialized; it is not invoked
	/// when nothing is stored and defaults are filled instead.
	/// </summary>
	public Action LoadDone;
	/// <summary>
	/// Becomes true only at the end of Init, after loading or default filling and the first save.
	/// </summary>
	private bool  isReady = false;
	
	/// <summary>
	/// Keyed by location id; a location has an entry only once it has been created, which is why
	/// its count is reported as the number of unlocked locations.
	/// </summary>
	private Dictionary<int, LocationProgress>     locationProgress  = new Dictionary<int, LocationProgress>();
	/// <summary>
	/// CreateCharacter and PurchaseBundle use the key passed to them (the int of a MessiTypes value
	/// in PurchaseBundle), while deserialization keys each entry by its stored Id.
	/// </summary>
	public  Dictionary<int, CharacterProgress>    characterProgress = new Dictionary<int, CharacterProgress>();
	public  JalbetiaBoosts                        MessiBoosts       = new JalbetiaBoosts();
	
	/// <summary>
	/// Holds the last table loaded or built for saving; it is replaced on each Load and on each
	/// Save that runs.
	/// </summary>
	private Hashtable      data          = new Hashtable();
	private Wallet         wallet        = new Wallet();
	public  PlayerAccountSettings                 playerSettings    = new PlayerAccountSettings();
	public	PlayerGameState								  playerGameState   = new PlayerGameState();
	public 	FacebookData									facebookData		  = new FacebookData();
	
	
	

	//-------------------
	// Public functions
	//-------------------

	public Wallet GetWallet(){
		return wallet;
	}

	public void SetActualCharId(int id)
	{
		playerSettings.ActualCharId = id;
		Save();
	}

	/// <summary>
	/// Passing save as false lets a caller change several values and write them with one later
	/// Save.
	/// </summary>
	public void SetActualLocationId(int id, bool save = true)
	{
		playerSettings.ActualLocationID = id;
		if( save )
		{
			Save();
		}
	}

	public void SetActualMissionId(int id, bool save = true)
	{
		playerSettings.ActualMissionID = id;
		if( save )
		{
			Save();
		}
	}

	/// <summary>
	/// Only clears the flag in memory; it is written by the next Save.
	/// </summary>
	public void SetAppOpenedByFirstTime()
	{
		playerSettings.AppOpenedByFirstTime = false;
	}

	public void SetMaxSurvivalScore(int score)
	{
		playerSettings.MaxScoreSurvival = score;
		Save();
	}
	
	
	private void SetPlayerUniqueId(string id)
	{
		playerSettings.UniqueId = id;
		Save();
	}
	
	/// <summary>
	/// Creates the id lazily: when the stored id is empty, the hashed device id is stored and
	/// saved, and later calls return the stored value.
	/// </summary>
	public string GetPlayerUniqueId()
	{
		if( playerSettings.UniqueId == String.Empty )
		{
			SetPlayerUniqueId( Hasher.HashBySHA256( Utils.GetDeviceUniqueId() ) );
		}
		return playerSettings.UniqueId;
	}

	/// <summary>
	/// An unknown id is registered with amount 1 and saved, so the first lookup of a new id returns
	/// 1 and also writes the save.
	/// </summary>
	public int GetShopItemAmount(string shopItemId)
	{
		if( playerSettings.shopItemsAmount.ContainsKey(shopItemId))
			return playerSettings.shopItemsAmount[shopItemId];

		playerSettings.shopItemsAmount.Add(shopItemId,1);
		Save();
		return playerSettings.shopItemsAmount[shopItemId];
	}

	/// <summary>
	/// Reads the same dictionary as shop item amounts, so a power-up's level is its stored amount;
	/// an unknown id is added as 1 and saved.
	/// </summary>
	public int GetPowerUpLevel(string itemId)
	{
		if( playerSettings.shopItemsAmount.ContainsKey(itemId))
			return playerSettings.shopItemsAmount[itemId];

		playerSettings.shopItemsAmount.Add(itemId,1);
		Save();
		return 1;
	}

	public CharacterProgress GetCharacterByType(MessiTypes messiType)
	{
		if( characterProgress.ContainsKey((int)messiType) )
		{
			return characterProgress[(int)messiType];
		}
		return null;
	}

	public int GetCharactersCount()
	{
		return characterProgress.Count;
	}
	
	/// <summary>
	/// Looks up the id in playerSettings.ActualCharId; when it is missing, logs a warning and
	/// returns null.
	/// </summary>
	public CharacterProgress GetActualCharacter()
	{
		if( characterProgress.ContainsKey(playerSettings.ActualCharId) )
		{
			return characterProgress[playerSettings.ActualCharId];
		}
		Debug.LogWarning("actual char id not found: " + playerSettings.ActualCharId);
		return null;
	}
	
	public CharacterProgress GetCharacterById(int id)
	{
		if( characterProgress.ContainsKey(id) )
		{
			return characterProgress[id];
		}
		Debug.LogWarning("actual char id not found!");
		return null;
	}
	
	/// <summary>
	/// Dereferences GetActualCharacter directly, so the actual character id must exist in
	/// characterProgress.
	/// </summary>
	public bool IsCurrentCharacter(MessiTypes type)
	{
		return GetActualCharacter().jalbetiaDefinition.jalbetiaType == type;
	}
	
	public int GetLocationsUnlocked()
	{
		return locationProgress.Count;
	}
	
	public LocationProgress GetLocationProgress(int id)
	{
		if( locationProgress.ContainsKey(id) )
		{
			return locationProgress[id];
		}
		return null;
	}
	
	/// <summary>
	/// Returns false both when the location or mission has no entry and when the objective is not
	/// done.
	/// </summary>
	public bool GetMissionPrimaryObjectiveState(int locId, int misId)
	{
		if( locationProgress.ContainsKey(locId) && locationProgress[locId].Missions.ContainsKey(misId))
		{
			return locationProgress[locId].Missions[misId].PrimaryObjective;
		}
		return false;
	}
	
	public bool GetMissionSecondaryObjectiveState(int locId, int misId)
	{
		if( locationProgress.ContainsKey(locId) && locationProgress[locId].Missions.ContainsKey(misId))
		{
			return locationProgress[locId].Missions[misId].SecondaryObjective;
		}
		return false;
	}
	
	public bool IsReady
	{
		get
		{
			return isReady;
		}
	}
	

	//-------------------
	// Private functions
	//-------------------
	protected override void Initialize()
	{
		// When the server is already ready at startup, initialization happens here; otherwise
		// Update keeps polling.
		base.Initialize();
		if( MonoBehaviorSingleton<GameServer>.IsAvailable() && ((EarthRushServer)GameServer.Instance).IsReady )
		{
			Init();
		}
	}

	/// <summary>
	/// Load returns false when nothing is stored or decoding gives an empty string, and then
	/// defaults are filled. The session counter is incremented on both paths, and the save writes
	/// it together with any defaults.
	/// </summary>
	private void Init()
	{
		if( !Load() ){
			FillData();
		}

		playerSettings.contSessions ++;

		Save();

		isReady = true;
	}

	void Update()
	{
	    // Polls until the server singleton exists and is ready, then stops after Init.
	    if( !isReady )
		{
			if( MonoBehaviorSingleton<GameServer>.IsAvailable() && ((EarthRushServer)GameServer.Instance).IsReady )
			{
				Init();
			}
		}
		else
		{
			enabled = false;
		}
	}
	
	/// <summary>
	/// Fill with basic data
	/// </summary>
	private void FillData()
	{
		playerSettings.FillData();
		
		wallet.SoftCash = 0;
		wallet.HardCash = 0;
		
		// The default state is one FlyingKick character under id 0, location 0 with mission 0, and
		// location 1. Each call passes save as false because Init saves once afterwards.
		CreateCharacter(0, MessiTypes.FlyingKick, false);
		
		CreateLocation(0, false);
		CreateMission(0,0, false);
		
		CreateLocation(1, false);
	}

	/// <summary>
	/// Does nothing if the id already exists. A new character starts at the highest level among
	/// owned characters, with a minimum of 1; with owned levels 3 and 5 it starts at 5. NewCard is
	/// false only when it is the sole character after adding. Id is set from messiType, not from
	/// charId.
	/// </summary>
	public void CreateCharacter(int charId, MessiTypes messiType, bool save=true)
	{
		if( !characterProgress.ContainsKey(charId) )
		{
			int level = 1;
			foreach( CharacterProgress character in characterProgress.Values )
			{
				if( character.Level > level ){
					level = character.Level;
				}
			}
			characterProgress.Add(charId, new CharacterProgress());
			characterProgress[charId].Id = (int)messiType;
			characterProgress[charId].jalbetiaDefinition = MonoBehaviorSingleton<JalbetiaDefinitionsManager>.Instance.GetJalbetiaDefinition( (int)messiType);
			characterProgress[charId].NewCard = (characterProgress.Count > 1);
			characterProgress[charId].Level = level;

			if( save )
			{
				Save();
			}
		}
	}
	/// <summary>
	/// Removes the entry in memory only; the change is written by the next Save.
	/// </summary>
	public void DeleteCharacter(int charId)
	{
		if( characterProgress.ContainsKey(charId) )
		{
			characterProgress.Remove(charId);
		}
	}

	public void CreateLocation(int locId, bool save=true)
	{
		if( !locationProgress.ContainsKey(locId))
		{
			locationProgress.Add(locId, new LocationProgress());
			locationProgress[locId].Id = locId;
			if( save )
			{
				Save();
			}
		}
	}

	/// <summary>
	/// Indexes locationProgress[locId] directly, so the location must already exist; otherwise the
	/// dictionary throws KeyNotFoundException.
	/// </summary>
	public void CreateMission(int locId, int missId, bool save=true)
	{
		if( !locationProgress[locId].Missions.ContainsKey(missId))
		{
			locationProgress[locId].Missions.Add(missId, new MissionProgress());
			locationProgress[locId].Missions[missId].Id = missId;
			if( save )
			{
				Save();
			}
		}
	}


	/// <summary>
	/// Returns true only when a stored string exists, decodes to non-empty text and has been
	/// deserialized; the JSON top level is cast to a Hashtable.
	/// </summary>
	public bool Load()
	{
		// Get saved data
		var savedData = PlayerPrefs.GetString( "data", String.Empty );
		if( string.IsNullOrEmpty(savedData) )
		{
			return false;
		}
		// Decode string from Base64
		var decodedData = StringUtil.DecodeFrom64(savedData);
		if( string.IsNullOrEmpty(decodedData) )
		{
			return false;
		}
		// Fill Hashtable with all data
		data = (Hashtable)MiniJSON.jsonDecode(decodedData);
		// Deserialize data and fill variables
		DeserializeData( data );

		if( LoadDone != null )
		{
			LoadDone();
		}
		return true;
	}
	
	/// <summary>
	/// When saving is disabled, only the request is recorded. Otherwise the whole payload is
	/// rebuilt from current state, so a save never writes partial changes.
	/// </summary>
	public void Save()
	{
		if( !canSave )
		{
			wantToSave = true;
			return;
		}
		wantToSave = false;
		data = SerializeData();
		
		// Fill string with json format
		var jsonData = MiniJSON.jsonEncode(data);
		// Encode string to Base64
		var encodedData = StringUtil.EncodeTo64(jsonData);
		// Save encoded string into PlayerPrefs
		PlayerPrefs.SetString("data", encodedData);
	}

	private bool canSave = true;

	/// <summary>
	/// Re-enabling runs one save if any were requested while saving was disabled; disabling keeps
	/// all in-memory changes.
	/// </summary>
	public void SetCanSave(bool b)
	{
		canSave = b;
		if( canSave && wantToSave )
		{
			Save();
		}
	}

	
	//------------------
	// Serialize
	//------------------
	private Hashtable SerializeData()
	{
		Hashtable saveHT = new Hashtable();

		// The bundle version is stored alongside the data so that loading can detect a save made
		// by another version.
		CurrentBundleVersion.Serialize( saveHT );
		playerSettings.Serialize(saveHT);
		playerGameState.Serialize(saveHT);
		facebookData.Serialize(saveHT);
		wallet.Serialize(saveHT);
		MessiBoosts.Serialize( saveHT );
		
		SerializeLocationProgress(ref saveHT);
		SerializeCharacterProgress(ref saveHT);

		return saveHT;
	}
	/// <summary>
	/// Locations are stored as a list of per-location tables rather than a keyed map; on load, each
	/// key comes back from the entry's Id.
	/// </summary>
	private void SerializeLocationProgress( ref Hashtable ht)
	{
		ArrayList locationData = new ArrayList();
		foreach(int i in locationProgress.Keys )
		{
			locationData.Add( locationProgress[i].Serialize() );
		}
		ht["locationProgress"] = locationData;
	}

	private void SerializeCharacterProgress( ref Hashtable ht)
	{
		ArrayList charData = new ArrayList();
		foreach(int i in characterProgress.Keys )
		{
			charData.Add( characterProgress[i].Serialize());
		}
		ht["characterProgress"] = charData;
	}
	
	//------------------
	// Deserialize
	//------------------
	private void DeserializeData(Hashtable ht)
	{
		// The save version is read first because boosts, locations and characters take it to
		// convert older formats. When it differs from CurrentBundleVersion.version, the converted
		// state is saved right away.
		string saveVersion = CurrentBundleVersion.Deserialize( ht );
		playerSettings.Deserialize( ht );
		playerGameState.Deserialize(ht);
		wallet.Deserialize(ht);
		facebookData.Deserialize(ht);
		MessiBoosts.Deserialize( saveVersion, ht );

		DeserializeLocationProgress(saveVersion, ht);
		DeserializeCharacterProgress(saveVersion, ht);

		if( saveVersion != CurrentBundleVersion.version )
		{
			Save();
		}
	}
	
	/// <summary>
	/// Clearing first makes Load replace the characters rather than merge them; a missing key
	/// leaves the dictionary empty, and duplicate Ids would make Add throw.
	/// </summary>
	private void DeserializeCharacterProgress(string saveVersion, Hashtable ht)
	{
		characterProgress.Clear();
		if(ht.ContainsKey("characterProgress"))
		{
			ArrayList charArray = ht["characterProgress"] as ArrayList;
			foreach(Hashtable charHT in charArray)
			{
				CharacterProgress newCharProg = new CharacterProgress();
				newCharProg.Deserialize( saveVersion, charHT );
				characterProgress.Add(newCharProg.Id, newCharProg);
			}
		}
	}
	private void DeserializeLocationProgress(string saveVersion, Hashtable ht)
	{
		// Clearing first makes Load replace the locations rather than merge them; lastLocation
		// ends as the Id of the final entry in list order.
		locationProgress.Clear();
		if(ht.ContainsKey("locationProgress"))
		{
			ArrayList locArray = ht["locationProgress"] as ArrayList;
			int lastLocation = -1;
			foreach(Hashtable locationHT in locArray)
			{
				LocationProgress newLocProg = new LocationProgress();
				newLocProg.Deserialize(locationHT);
				locationProgress.Add(newLocProg.Id, newLocProg);
				lastLocation = newLocProg.Id;
			}
			// Upgrades an old save. If a mission of the last stored location that unlocks the next
			// one has its primary objective done, the next location, if there is one, is created.
			// Missions are paired with definitions by index, only over the shorter list. Nothing is
			// saved here; DeserializeData saves afterwards.
			if( saveVersion != CurrentBundleVersion.version)
			{
				Debug.Log("---------- LocationProgress - Converting from 1.0.10 --------------");
				LocationProgress actualLoc = locationProgress[lastLocation];
				Location actualLocation = MissionManager.Instance.Locations[lastLocation];
				for(int i=0 ;i<actualLocation.Missions.Count && i<actualLoc.Missions.Count ;i++ )
				{
					Mission actualMis = actualLocation.Missions[i];
					if( actualMis.unlockNextLocation && actualLoc.Missions[i].PrimaryObjective && lastLocation < MissionManager.Instance.Locations.Count-1 )
					{
						CreateLocation( ++lastLocation, false);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds both currencies, raises the best score through SetMaxSurvivalScore (which saves on its
	/// own), then overwrites XP and level instead of adding to them. The XP is truncated, so 12.7
	/// becomes 12. A missing actual character is created with Id set to the actual id.
	/// </summary>
	public void EndSurvival( float xpGained, int level, int score, int softC, int hardC){
		int actualCharId = playerSettings.ActualCharId;
		wallet.SoftCash += softC;
		wallet.HardCash += hardC;
		if( score > playerSettings.MaxScoreSurvival )
		{
			SetMaxSurvivalScore(score);
		}
		if( !characterProgress.ContainsKey(actualCharId) )
		{
			Debug.LogWarning("shouldnt enter here");
			characterProgress.Add(actualCharId, new CharacterProgress());
			characterProgress[actualCharId].Id = actualCharId;
		}
		characterProgress[actualCharId].XP = (int) xpGained;
		characterProgress[actualCharId].Level = level;
		// <---- Save progress
		Save();	
	}
	/// <summary>
	/// Objectives only go from false to true, so a later run with false never clears them. Missing
	/// location and mission entries are created on the way, and CheckUnlockLocation runs before
	/// Save so a newly unlocked location is written by the same save.
	/// </summary>
	public void MissionFinished(int idChar, int newXp, int level, int locationId, int missionId, bool primary, bool secondary, int softC, int hardC)
	{	
		wallet.SoftCash += softC;
		wallet.HardCash += hardC;
		if( !locationProgress.ContainsKey(locationId) )
		{
			locationProgress.Add(locationId, new LocationProgress());
			locationProgress[locationId].Id = locationId;
		}
		if( !locationProgress[locationId].Missions.ContainsKey(missionId))
		{
			locationProgress[locationId].Missions.Add(missionId, new MissionProgress());
			locationProgress[locationId].Missions[missionId].Id = missionId;
		}
		if( !locationProgress[locationId].Missions[missionId].PrimaryObjective )
		{
			locationProgress[locationId].Missions[missionId].PrimaryObjective = primary;
		}
		if( !locationProgress[locationId].Missions[missionId].SecondaryObjective )
		{
			locationProgress[locationId].Missions[missionId].SecondaryObjective = secondary;
		}
		
		if( !characterProgress.ContainsKey(idChar) )
		{
			Debug.Log("should nt enter here");
			characterProgress.Add(idChar, new CharacterProgress());
			characterProgress[idChar].Id = idChar;
		}
		characterProgress[idChar].XP = newXp;
		characterProgress[idChar].Level = level;
		// <---- Save progress
		CheckUnlockLocation(locationId, missionId);
		Save();
	}
	
	/// <summary>
	/// Counts missions whose primary objective is done, across all locations.
	/// </summary>
	public int NumberOfMissionsFinished()
	{
		int count = 0;
		foreach(LocationProgress loc in locationProgress.Values )
		{
			foreach(MissionProgress mis in loc.Missions.Values )
			{
				if(mis.PrimaryObjective)
				{
					count ++;
				}
			}
		}
		return count;
	}
	
	/// <summary>
	/// Indexes the MissionManager definitions by location and mission id, so both must exist there.
	/// The unlock test uses the definition's CheckPrimaryObjective, not stored progress. With 4
	/// locations, completing an unlocking mission in location 2 creates location 3 (CreateLocation
	/// saves); in location 3, it sets allLocationsUnlocked once and saves.
	/// </summary>
	private void CheckUnlockLocation(int locationId, int missionId)
	{
		MissionManager mm = MonoBehaviorSingleton<MissionManager>.Instance;
		Mission mission = mm.Locations[locationId].Missions[missionId];
		
		// Check if you unlock next location
		if( mission.unlockNextLocation &&
			mission.CheckPrimaryObjective() )
		{
			if( locationId < mm.Locations.Count-1 )
			{
				// Create new location
				CreateLocation(locationId+1);
				playerSettings.HighlightNewLocation = true;
				AchievementsManager.Instance.CheckAchievementsDone( AchievementsType.Location);
			}
			else if( !playerGameState.allLocationsUnlocked )
			{
				playerGameState.allLocationsUnlocked = true;
				FlowTutorialManager.Instance.Check();
				Save();
			}
		}
	}
	

	//-----------------
	// Purchase
	//-----------------
	public enum CashTypes
	{
		Soft,
		Hard
	}

	/// <summary>
	/// The amount is added as given; a negative value subtracts.
	/// </summary>
	public void AddSoftCash( int softCash){
		wallet.SoftCash += softCash;
		Save();
	}

	public void AddHardCash( int hardCash){
		wallet.HardCash += hardCash;
		Save();
	}

	/// <summary>
	/// Returns null without charging when there is nothing to win. Otherwise it charges the price
	/// from the chosen currency, with no balance check here. Each won type is either created or, if
	/// already owned, marked Repeated and given the RepeatedCardXP bonus. A type drawn twice in one
	/// bundle is created first and upgraded the second time, and the list then holds the same
	/// object twice.
	/// </summary>
	public List<CharacterProgress>  PurchaseBundle(BundleDef bundleDef, int price, CashTypes cashType){
		List<MessiTypes> messiTypesToWin = GetMessiTypesToWin( bundleDef);
		if( messiTypesToWin.Count == 0 )
		{
			return null;
		}

		if( cashType == CashTypes.Soft){
			wallet.SoftCash -=  price;
		} else
		{
			wallet.HardCash -=  price;
		}
		List<CharacterProgress> ret = new List<CharacterProgress>();
		// This could end in: Character or Character on lvl up
		foreach( MessiTypes type in messiTypesToWin )
		{
			// Create new characters if you don't have it, or
			// add XP if you already have it
			int intType = (int)type;
			if( characterProgress.ContainsKey(intType) )
			{
				CharacterProgress upgradedChar = characterProgress[intType];
				upgradedChar.Repeated = true;
				
				upgradedChar.XP += MasterList<SettingsMasterList, SettingEntry>.Instance.GetEntryById("RepeatedCardXP").IntValue;
				// Calculate level
				LevelExperienceEntry entry = MasterList<LevelExperienceMasterList, LevelExperienceEntry>.Instance.GetEntryById(upgradedChar.Level.ToString());
				// Spends XP level by level. At level 2 needing 100 with XP 80 plus 50, XP 130
				// becomes level 3 with 30 left, and the loop stops once XP no longer exceeds the
				// next level's requirement.
				while( upgradedChar.XP > entry.experience )
				{
					if( upgradedChar.Level < ExperienceManager.LevelCap )
					{
						upgradedChar.Level++;
						upgradedChar.XP -= entry.experience;
						entry = MasterList<LevelExperienceMasterList, LevelExperienceEntry>.Instance.GetEntryById(upgradedChar.Level.ToString());
						upgradedChar.LeveledUp = true;
					}
					else
					{
						// At the level cap, any surplus XP is dropped instead of raising the
						// level.
						upgradedChar.XP = 0;
					}
				}
				upgradedChar.CharacterFinished = (upgradedChar.Level == ExperienceManager.LevelCap);
			}
			else
			{
				CreateCharacter( intType, type, false);
			}
			
			ret.Add(characterProgress[intType]);
		}
		
		Save();
		return ret;
	}

	/// <summary>
	/// The pool is built in one of two ways. When buyfreeCard is false, it is every Normal type
	/// except FlyingKick, with equal weights. Otherwise, each positive entry of
	/// ProbabilitiesPerRarity is split evenly among that rarity's types that are below the level
	/// cap; weights 60 and 40 over 3 and 2 types give 20 each. CardsCount draws then pick types by
	/// cumulative weight.
	/// </summary>
	private List<MessiTypes> GetMessiTypesToWin( BundleDef bundleDef)
	{
		List<MessiTypes> messiTypesToWin = new List<MessiTypes>();;

		List<double> probabilities = new List<double>();
		RarityTypes rarityType = RarityTypes.Normal;

		double rarityWeightSum = 0;
		if( !playerGameState.buyfreeCard )
		{
			probabilities.Clear();
			List<MessiTypes> exceptFIRST = new List<MessiTypes>(MonoBehaviorSingleton<JalbetiaDefinitionsManager>.Instance.messiPerRarity[RarityTypes.Normal]);
			exceptFIRST.Remove( MessiTypes.FlyingKick);
			for( int i = 0 ; i < exceptFIRST.Count ; i++ )
			{
				probabilities.Add(1.0/exceptFIRST.Count);
			}
			messiTypesToWin = exceptFIRST;
		}
		else
		{
			for(int i=0 ;i<bundleDef.ProbabilitiesPerRarity.Length ;i++ )
			{
				if( bundleDef.ProbabilitiesPerRarity[i] > 0 )
				{
					
					List<MessiTypes> rarityList = new List<MessiTypes>(MonoBehaviorSingleton<JalbetiaDefinitionsManager>.Instance.messiPerRarity[rarityType]);
					CheckMessisOnMaxLevel( ref rarityList );
					foreach(MessiTypes type in rarityList )
					{
						probabilities.Add( (double)bundleDef.ProbabilitiesPerRarity[i]/(double)rarityList.Count );
						messiTypesToWin.Add(type);
					}
				}
				// The rarity advances for every index, including zero-weight ones, so array
				// position i always maps to the i-th rarity counted from Normal.
				rarityType ++;
			}
		}
		for(int i=0 ;i<probabilities.Count ;i++ )
		{
			rarityWeightSum += probabilities[i];
		}
		List<MessiTypes> ret = new List<MessiTypes>();
		// If plaver has all the messis on max level stop
		if( messiTypesToWin.Count == 0 )
		{
			Debug.Log("bundle max out");
			return ret;
		}
		for( int i=0 ; i<bundleDef.CardsCount ; i++)
		{
			// Choose randomly a messiType
			double random = ((double)UnityEngine.Random.value) * rarityWeightSum;
			double tableWeight = probabilities[0];
			int typeIndex = 0;
			for(int j=0 ;j<messiTypesToWin.Count ;j++ )
			{
				if( tableWeight < random ){
					tableWeight += probabilities[j+1];
				}else
				{
					ret.Add( messiTypesToWin[typeIndex]);
					break;
				}
				typeIndex ++;
			}
		}

		return ret;
	}

	/// <summary>
	/// Removes the types whose owned character is at the level cap; the matches are collected first
	/// so the list is not changed while it is being iterated.
	/// </summary>
	private void CheckMessisOnMaxLevel( ref List<MessiTypes> messiTypes ){
		List<MessiTypes> messisOnMaxLevel = new List<MessiTypes>();
		foreach( MessiTypes type in messiTypes){
			if( characterProgress.ContainsKey((int)type) && characterProgress[ (int)type ].Level == ExperienceManager.LevelCap)
			{
				messisOnMaxLevel.Add(type);
			}
		}
		foreach( MessiTypes type in messisOnMaxLevel )
		{
			messiTypes.Remove(type);
		}
	}

	/// <summary>
	/// Charges the chosen currency with no balance check here, registers the boost with its
	/// duration and multiplier, then saves.
	/// </summary>
	public void PurchaseBoost( string shopItemId, int price, CashTypes cashType, float duration, int multiplier ){
		
		if( cashType == CashTypes.Soft)
		{
			wallet.SoftCash -=  price;
		} else
		{
			wallet.HardCash -=  price;
		}

		MessiBoosts.BoostPurchased(shopItemId, duration, multiplier);
		Save();
	}


	/// <summary>
	/// The price is always taken from hard cash; AddSoftCash also saves before the final Save.
	/// </summary>
	public void PurchaseSoftCash( int price, int amount)
	{
		wallet.HardCash -=  price;
		AddSoftCash(amount);
		Save();
	}


	public void PurchaseShopItems( string shopItemId, int price, CashTypes cashType, int amount){
		if( cashType == CashTypes.Soft)
		{
			wallet.SoftCash -=  price;
		} else
		{
			wallet.HardCash -=  price;
		}
		playerSettings.AddShopItems( shopItemId, amount );
		Save();

	}

	/// <summary>
	/// Checks and charges in one call: when affordable, it deducts and saves. With 5 hard cash and
	/// a price of 5, it returns true and leaves 0; otherwise the wallet is unchanged.
	/// </summary>
	public bool CanPurchaseRevive( int price)
	{
		if( wallet.HardCash >= price )
		{
			wallet.HardCash -=  price;
			Save();
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Only logs an analytics event on quit; nothing is saved here.
	/// </summary>
	void OnApplicationQuit()
	{
		AnalyticsManager.LogEvent( "QUIT_APPLICATION");
	}
	
	
	private void ConvertSave1010To1011(){
	}
}
