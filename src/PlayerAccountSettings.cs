/*
 * Plain holder for the player's preferences, counters and shop item amounts, owned by
 * PlayerAccount. PlayerAccount calls FillData for a new account, and calls Serialize and
 * Deserialize to write and read these values under the "playerSettings" key of the shared save
 * table. Dates are stored as DateTime.ToString text and read back with DateTime.Parse, and item
 * amounts are nested under "inventory". The Set helpers at the end change one value and persist it
 * through the PlayerAccount singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class PlayerAccountSettings
{
	private int       actualCharId;
	private int       actualLocationId;
	private int       actualMissionId;
	private bool      appOpenedByFirstTime;
	private bool      ratedApp;
	private bool      rateAppDontAskAgain;
	private int 	  maxScoreSurvival;
	private bool	  isAPayingUser;
	private string    uniqueId;
	private int		  lifes;
	private DateTime  nextDateGainLive;
	private float	  soundVolume;
	private float	  musicVolume;
	private DateTime  lastWatchAdDate;
	private int 	  watchAdCount;
	private bool	  highlightNewLocation;
	private string	  promoCode;

	public bool connectFBNeverShow;
	
	/// <summary>
	/// Incremented by PlayerAccount.Init once per initialization; FillData starts it at 1, so a new
	/// account's first save already shows 2.
	/// </summary>
	public int contSessions;
	public int contSurvivalSessions;
	public int contMissionSessions;

	public int lastLocationIDPlayed;

	public bool redeemedPromoCodeForTheFirstTime;

	/// <summary>
	/// Keyed by item id string; FillData seeds each PowerUpTypes name with 0, and PlayerAccount
	/// reads power-up levels from this same dictionary.
	/// </summary>
	public Dictionary<string, int>	shopItemsAmount = new Dictionary<string, int>();

	//-----------------
	// Constructor
	//-----------------
	public PlayerAccountSettings()
	{
	}

	//-----------------
	// public functions
	//-----------------
	public 	int ActualCharId
	{
		get{ return actualCharId;}
		set{ actualCharId = value;}
	}
	
	public 	int ActualLocationID
	{
		get{ return actualLocationId;}
		set{ actualLocationId = value;}
	}
	
	public 	int ActualMissionID
	{
		get{ return actualMissionId;}
		set{ actualMissionId = value;}
	}
	
	public 	bool AppOpenedByFirstTime
	{
		get{ return appOpenedByFirstTime;}
		set{ appOpenedByFirstTime = value;}
	}

	public bool RatedApp
	{
		get{ return ratedApp;}
		set{ ratedApp = value;}
	}

	public bool RateAppDontAskAgain
	{
		get{ return rateAppDontAskAgain;}
		set{ rateAppDontAskAgain = value;}
	}
	
	public int MaxScoreSurvival
	{
		get{ return maxScoreSurvival;}
		set{ maxScoreSurvival = value;}
	}

	public bool IsAPayingUser
	{
		get{ return isAPayingUser;}
		set{ isAPayingUser = value;}
	}

	public string UniqueId
	{
		get{ return uniqueId;}
		set{ uniqueId = value;}
	}

	public int Lifes
	{
		get{ return lifes;}
		set{ lifes = value;}
	}
	
	public DateTime NextDateGainLive
	{
		get{ return nextDateGainLive;}
		set{ nextDateGainLive = value;}
	}
	
	public float SoundVolume
	{
		get{ return soundVolume;}
		set{ soundVolume = value;}
	}
	
	public float MusicVolume
	{
		get{ return musicVolume;}
		set{ musicVolume = value;}
	}
	
	public int WatchAdCount
	{
		get{ return watchAdCount;}
		set{ watchAdCount = value;}
	}
	
	public DateTime LastWatchAdDate
	{
		get{ return lastWatchAdDate;}
		set{ lastWatchAdDate = value;}
	}

	public bool HighlightNewLocation
	{
		get{ return highlightNewLocation;}
		set{ highlightNewLocation = value;}
	}
	
	public string PromoCode
	{
		get{ return promoCode;}
		set{ promoCode = value;}
	}

	/// <summary>
	/// Sets defaults for a new account only; the load path never calls it. Lives start at the
	/// "MaxLifes" setting entry. uniqueId is left empty so that GetPlayerUniqueId generates it on
	/// first use, and fields not assigned here keep their C# defaults.
	/// </summary>
	public void FillData()
	{
		actualCharId = 0;
		actualLocationId = 0;
		actualMissionId = 0;
		lastLocationIDPlayed = 1;
		appOpenedByFirstTime = true;
		uniqueId = String.Empty;
		lifes = MasterList<SettingsMasterList, SettingEntry>.Instance.GetEntryById("MaxLifes").IntValue;
		soundVolume = 1.0f;
		musicVolume= 1.0f;

		connectFBNeverShow = false;
		
		contSessions = 1;
		contMissionSessions = 0;
		contSurvivalSessions = 0;

		// Every PowerUpTypes name is written with 0, overwriting any existing amount under that
		// name.
		foreach( PowerUpTypes powerType in Enum.GetValues(typeof(PowerUpTypes))){
			shopItemsAmount[ powerType.ToString()] = 0;
		}
	}

	/// <summary>
	/// Writes one nested table under "playerSettings" into the shared account table; keys must
	/// match those read in Deserialize.
	/// </summary>
	public void Serialize( Hashtable accountHT)
	{
		Hashtable playerSettingsHT = new Hashtable();

		playerSettingsHT["actualCharId"]			= actualCharId;
		playerSettingsHT["actualLocationId"]		= actualLocationId;
		playerSettingsHT["actualMissionId"]			= actualMissionId;
		playerSettingsHT["appOpenedByFirstTime"]	= appOpenedByFirstTime;
		playerSettingsHT["ratedApp"]				= ratedApp;
		playerSettingsHT["rateAppDontAskAgain"]      = rateAppDontAskAgain;
		playerSettingsHT["isAPayingUser"]           = isAPayingUser;
		playerSettingsHT["maxScoreSurvival"]        = maxScoreSurvival;
		playerSettingsHT["uniqueId"]				= uniqueId;
		playerSettingsHT["lifes"]			        = lifes;
		// Dates are stored as text from DateTime.ToString and later parsed with DateTime.Parse, so
		// both ends use the same text form.
		playerSettingsHT["nextDateGainLive"]		= nextDateGainLive.ToString();
		playerSettingsHT["soundVolume"]				= soundVolume;
		playerSettingsHT["musicVolume"]				= musicVolume;
		playerSettingsHT["connectFBNeverShow"]		= connectFBNeverShow;
		
		playerSettingsHT["contSessions"]			= contSessions;
		
		playerSettingsHT["watchAdCount"]			= watchAdCount;
		playerSettingsHT["lastWatchAdDate"]			= lastWatchAdDate.ToString();
		
		playerSettingsHT["contMissionSessions"]		= contMissionSessions;
		playerSettingsHT["contSurvivalSessions"]	= contSurvivalSessions;

		playerSettingsHT["lastLocationIDPlayed"]    = lastLocationIDPlayed;
		
		playerSettingsHT["highlightNewLocation"]	= highlightNewLocation;

		playerSettingsHT["promoCode"]				= promoCode;

		// Amounts are copied into a new table, so the save holds its own map rather than the live
		// dictionary.
		Hashtable inventoryHT = new Hashtable();
		foreach(string key in shopItemsAmount.Keys)
		{
			inventoryHT[key] = shopItemsAmount[key];
		}

		playerSettingsHT["inventory"] = inventoryHT;

		accountHT["playerSettings"] = playerSettingsHT;
	}

	/// <summary>
	/// Each value is read only when its key is present, so keys missing from an older save keep the
	/// current values. Convert handles whatever numeric or boolean type the JSON decoder produced.
	/// When "playerSettings" is absent, nothing changes.
	/// </summary>
	public void Deserialize(Hashtable ht)
	{
		if( ht.ContainsKey("playerSettings") )
		{
			Hashtable playerSettingsHT = (Hashtable)ht["playerSettings"];

			if( playerSettingsHT.ContainsKey("actualCharId"))
			{
				actualCharId = Convert.ToInt32( playerSettingsHT["actualCharId"]);
			}
			if( playerSettingsHT.ContainsKey("actualLocationId"))
			{
				actualLocationId = Convert.ToInt32( playerSettingsHT["actualLocationId"]);
			}
			if( playerSettingsHT.ContainsKey("actualMissionId"))
			{
				actualMissionId = Convert.ToInt32( playerSettingsHT["actualMissionId"]);
			}
			if( playerSettingsHT.ContainsKey("appOpenedByFirstTime"))
			{
				appOpenedByFirstTime = Convert.ToBoolean( playerSettingsHT["appOpenedByFirstTime"]);
			}
			if( playerSettingsHT.ContainsKey("ratedApp"))
			{
				ratedApp = Convert.ToBoolean( playerSettingsHT["ratedApp"]);
			}
			if( playerSettingsHT.ContainsKey("rateAppDontAskAgain"))
			{
				rateAppDontAskAgain = Convert.ToBoolean( playerSettingsHT["rateAppDontAskAgain"]);
			}
			if( playerSettingsHT.ContainsKey("isAPayingUser"))
			{
				isAPayingUser = Convert.ToBoolean( playerSettingsHT["isAPayingUser"]);
			}
			if( playerSettingsHT.ContainsKey("maxScoreSurvival"))
			{
				maxScoreSurvival = Convert.ToInt32( playerSettingsHT["maxScoreSurvival"]);
			}
			if( playerSettingsHT.ContainsKey("uniqueId"))
			{
				uniqueId = Convert.ToString( playerSettingsHT["uniqueId"]);
			}
			if( playerSettingsHT.ContainsKey("lifes"))
			{
				lifes = Convert.ToInt32( playerSettingsHT["lifes"]);
			}
			if( playerSettingsHT.ContainsKey("nextDateGainLive"))
			{
				// The stored value must be a string in a form DateTime.Parse accepts, or the cast
				// or parse throws.
				nextDateGainLive = DateTime.Parse((string) playerSettingsHT["nextDateGainLive"]);
			}
			if( playerSettingsHT.ContainsKey("soundVolume"))
			{
				soundVolume = Convert.ToSingle( playerSettingsHT["soundVolume"]);
			}
			if( playerSettingsHT.ContainsKey("musicVolume"))
			{
				musicVolume = Convert.ToSingle(playerSettingsHT["musicVolume"]);
			}
			if( playerSettingsHT.ContainsKey("connectFBNeverShow"))
			{
				connectFBNeverShow = Convert.ToBoolean(playerSettingsHT["connectFBNeverShow"]);
			}
			if( playerSettingsHT.ContainsKey("contSessions"))
			{
				contSessions = Convert.ToInt32(playerSettingsHT["contSessions"]);
			}
			if( playerSettingsHT.ContainsKey("watchAdCount"))
			{
				watchAdCount = Convert.ToInt32(playerSettingsHT["watchAdCount"]);
			}
			if( playerSettingsHT.ContainsKey("lastWatchAdDate"))
			{
				lastWatchAdDate = DateTime.Parse( (string)playerSettingsHT["lastWatchAdDate"]);
			}
			
			if( playerSettingsHT.ContainsKey("contMissionSessions"))
			{
				contMissionSessions = Convert.ToInt32(playerSettingsHT["contMissionSessions"]);
			}
			if( playerSettingsHT.ContainsKey("contSurvivalSessions"))
			{
				contSurvivalSessions = Convert.ToInt32(playerSettingsHT["contSurvivalSessions"]);
			}
			if( playerSettingsHT.ContainsKey("lastLocationIDPlayed"))
			{
				lastLocationIDPlayed = Convert.ToInt32(playerSettingsHT["lastLocationIDPlayed"]);
			}
			if( playerSettingsHT.ContainsKey("highlightNewLocation"))
			{
				highlightNewLocation = Convert.ToBoolean(playerSettingsHT["highlightNewLocation"]);
			}
			if( playerSettingsHT.ContainsKey("promoCode"))
			{
				promoCode = Convert.ToString(playerSettingsHT["promoCode"]);
			}
			// Saved amounts are merged key by key into the existing dictionary, so entries absent
			// from the save stay as they are.
			if(playerSettingsHT.Contains ("inventory")) {
				Hashtable inventoryHT = (Hashtable)playerSettingsHT["inventory"];
				foreach( string key in inventoryHT.Keys)
				{
					shopItemsAmount[key] = Convert.ToInt32(inventoryHT[key]);
				}
			}
		}
	}

	/// <summary>
	/// Sets the flag and persists it at once, which requires the PlayerAccount singleton to exist.
	/// </summary>
	public void SetAsPayingUser()
	{
		IsAPayingUser = true;
		PlayerAccount.Instance.Save();
	}

	/// <summary>
	/// Persists right away through the PlayerAccount singleton, so each volume change writes the
	/// whole save.
	/// </summary>
	public void SetSoundVolume( float vol )
	{
		SoundVolume = vol;
		PlayerAccount.Instance.Save();
	}
	
	public void SetMusicVolume( float vol )
	{
		MusicVolume = vol;
		PlayerAccount.Instance.Save();
	}

	/// <summary>
	/// For an id already present, the amount is added to its count: 3 plus 2 gives 5. Nothing is
	/// saved here; PurchaseShopItems saves afterwards.
	/// </summary>
	public void AddShopItems( string shopItemId, int amount){
		if( shopItemsAmount.ContainsKey(shopItemId)){
			shopItemsAmount[shopItemId] += amount;
		}else{
			shopItemsAmount.Add( shopItemId, 1);
		}
	}
}
