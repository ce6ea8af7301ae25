/*
 * Holds one character's saved progress and converts it to and from a Hashtable. CharacterProgress
 * keeps the live values and copies them into a CharacterProgressData struct to write, or builds
 * that struct from a table to read. The struct's constructor picks a path by save version.
 * "1.0.10" tables are read through CharacterProgressData1010 and converted: level and XP are
 * recomputed and still-running boosts are moved onto the player account. Any other version reads
 * the keys directly.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CharacterProgress
{
	//Save Members//
	int id;
	int level = 1;
	int xP;
	bool characterFinished;
	/// <summary>
	/// Repeated and LeveledUp are not written by Serialize, and Deserialize leaves them untouched,
	/// so they keep whatever value they held before loading.
	/// </summary>
	bool repeated;
	bool newCard;
	bool leveledUp;
	public JalbetiaDefinition jalbetiaDefinition;
	//-------------//

	#region properties
	public int Id
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}
	public int Level
	{
		get
		{
			return level;
		}
		set{ level = value;}
	}
	public int XP
	{
		get{ return xP;}
		set{ xP = value;}
	}
	public bool CharacterFinished
	{
		get{return characterFinished;}
		set{characterFinished = value;}
	}
	public bool Repeated
	{
		get{ return repeated;}
		set{ repeated = value;}
	}
	public bool NewCard
	{
		get{ return newCard;}
		set{ newCard = value;}
	}
	public bool LeveledUp
	{
		get{ return leveledUp;}
		set{ leveledUp = value;}
	}
	#endregion

	public Hashtable Serialize()
	{
		CharacterProgressData saveData = new CharacterProgressData();
		saveData.id = id;
		saveData.level = level;
		saveData.xP = xP;
		saveData.characterFinished = characterFinished;
		saveData.jalbetiaDefinition = jalbetiaDefinition;
		saveData.newCard = newCard;
		return saveData.Serialize();
	}

	public void Deserialize(string saveVersion, Hashtable ht)
	{
		CharacterProgressData data = new CharacterProgressData(saveVersion, ht);
		id = data.id;
		level = data.level;
		xP = data.xP;
		characterFinished = data.characterFinished;
		jalbetiaDefinition = data.jalbetiaDefinition;
		newCard = data.newCard;
	}
}

public struct CharacterProgressData
{
	public int id;
	public int level;
	public int xP;
	public bool characterFinished;
	public JalbetiaDefinition jalbetiaDefinition;
	public bool newCard;

	public CharacterProgressData(string saveVersion, Hashtable ht)
	{
		switch (saveVersion)
		{
			case "1.0.10":
				Debug.Log ("---------- CharacterProgress - Converting from 1.0.10 --------------");
				CharacterProgressData1010 progressData1010 = new CharacterProgressData1010(ht);
				id = progressData1010.id;
				int levelFromRange = 0;
				// A range above 1 sets a level floor of ten times the range. For example, range 3
				// gives 30, so a saved level 12 becomes 30 while 34 stays 34; range 1 or less
				// gives no floor.
				if (progressData1010.range > 1)
				{
					levelFromRange = 10 * progressData1010.range;
				}

				if (progressData1010.level < levelFromRange)
				{
					level = levelFromRange;
				}
				else
				{
					level = progressData1010.level;
				}

				// Each card beyond the first adds the RepeatedCardXP setting; with 3 cards, a
				// setting of 50 and 100 saved XP, the total is 200.
				xP = progressData1010.xP  + ((progressData1010.cardsCount-1) * MasterList<SettingsMasterList, SettingEntry>.Instance.GetEntryById("RepeatedCardXP").IntValue);
				LevelExperienceEntry entry = MasterList<LevelExperienceMasterList, LevelExperienceEntry>.Instance.GetEntryById(level.ToString());
				// Spends surplus XP on levels. While XP is strictly above the current level's
				// requirement, the level rises and that requirement is subtracted: level 5 needing
				// 300 with 450 XP becomes level 6 with 150, then checks against level 6. At the
				// cap, XP is set to 0 instead, which ends the loop as long as the requirement is
				// not negative.
				while (xP > entry.experience) 
				{
					if(level < ExperienceManager.LevelCap)
					{
						level++;
						xP = xP - entry.experience;
						entry = MasterList<LevelExperienceMasterList, LevelExperienceEntry>.Instance.GetEntryById(level.ToString());
					}
					else
					{
						xP = 0;
					}
				} 

				characterFinished = (level == ExperienceManager.LevelCap);
				newCard = false;
				jalbetiaDefinition = progressData1010.jalbetiaDefinition;

		
				// These boosts already carry the multiplier raised in CharacterProgressData1010.
				// Only those expiring after now are activated on the player account, with their
				// remaining minutes as duration.
				List<BoostView> boostViews = progressData1010.jalbetiaBoosts.GetEnabledBoosts();
				for(int i = 0; i < boostViews.Count; i++)
				{
					DateTime expireTime = Convert.ToDateTime(boostViews[i].timeExpire);
					DateTime now = DateTime.Now;
					int comparison = DateTime.Compare(expireTime, now);
					if(comparison > 0)
					{
						TimeSpan tM = expireTime-now;
						PlayerAccount.Instance.MessiBoosts.ActivateBoost(boostViews[i].id, (float)tM.TotalMinutes, boostViews[i].multiplier);
					}
				}

				break;

			// Any version other than "1.0.10" lands here; absent keys give id 0, level 1, xP 0,
			// both flags false and default(JalbetiaDefinition).
			default:

				if(ht.ContainsKey("id"))
				{
					id = Convert.ToInt32(ht["id"]);
				}
				else
				{
					id = 0;
				}

				if(ht.ContainsKey("level"))
				{
					level = Convert.ToInt32(ht["level"]);
				}
				else
				{
					level = 1;
				}

				if(ht.ContainsKey("xP"))
				{
					xP = Convert.ToInt32(ht["xP"]);
				}
				else
				{
					xP = 0;
				}

				if(ht.ContainsKey("characterFinished"))
				{
					characterFinished = Convert.ToBoolean(ht["characterFinished"]);
				}
				else
				{
					characterFinished = false;
				}

				if(ht.ContainsKey("newCard"))
				{
					newCard = Convert.ToBoolean(ht["newCard"]);
				}
				else
				{
					newCard = false;
				}
				
				
				if(ht.ContainsKey("jalbetiaDefinition"))
				{
					jalbetiaDefinition = JalbetiaDefinitionsManager.Instance.GetJalbetiaDefinition(Convert.ToInt32(ht["jalbetiaDefinition"]));
				}
				else
				{
					jalbetiaDefinition = default(JalbetiaDefinition);
				}

				break;
			
		}
	}

	public Hashtable Serialize()
	{
		Hashtable ht = new Hashtable();
		ht["id"] = id;
		ht["level"] = level;
		ht["xP"] = xP;
		ht["characterFinished"] = characterFinished;
		// Only the definition's type is saved. On load it is looked up again through
		// JalbetiaDefinitionsManager.
		ht["jalbetiaDefinition"] = (int) jalbetiaDefinition.jalbetiaType;
		ht["newCard"] = newCard;
		return ht;
	}
}
