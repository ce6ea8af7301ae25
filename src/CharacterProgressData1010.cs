/*
 * Reads a character progress table in the 1.0.10 save layout, substituting defaults for absent
 * keys, for conversion by CharacterProgressData's constructor. It also loads the character's
 * boosts from the same table and raises their multipliers to a limit chosen by range.
 */
using UnityEngine;
using System.Collections;

public struct CharacterProgressData1010
{
	public int id;
	public int level;
	public int range;
	public int xP;
	public int levelCap;
	public bool isCapped;
	public bool characterFinished;
	public int cardsCount;
	public bool maxCardsNeeded;
	public int totalCardsCount;
	public JalbetiaDefinition jalbetiaDefinition;
	public JalbetiaBoosts jalbetiaBoosts;
	public CharacterProgressData1010(Hashtable ht)
	{
		if(ht.ContainsKey("id"))
		{
			id = System.Convert.ToInt32(ht["id"]);
		}
		else
		{
			id = 0;
		}
		
		if(ht.ContainsKey("level"))
		{
			level = System.Convert.ToInt32(ht["level"]);
		}
		else
		{
			level = 1;
		}

		if(ht.ContainsKey("range"))
		{
			range = System.Convert.ToInt32(ht["range"]);
		}
		else
		{
			// Range defaults to 1, which gives no level floor and the lowest boost limit.
			range = 1;
		}
		
		if(ht.ContainsKey("xP"))
		{
			xP = System.Convert.ToInt32(ht["xP"]);
		}
		else
		{
			xP = 0;
		}
		
		if(ht.ContainsKey("levelCap"))
		{
			levelCap = System.Convert.ToInt32(ht["levelCap"]);
		}
		else
		{
			levelCap = 20;
		}
		
		if(ht.ContainsKey("isCapped"))
		{
			isCapped = System.Convert.ToBoolean(ht["isCapped"]);
		}
		else
		{
			isCapped = false;
		}
		
		if(ht.ContainsKey("characterFinished"))
		{
			characterFinished = System.Convert.ToBoolean(ht["characterFinished"]);
		}
		else
		{
			characterFinished = false;
		}
		
		
		if(ht.ContainsKey("jalbetiaDefinition"))
		{
			jalbetiaDefinition = JalbetiaDefinitionsManager.Instance.GetJalbetiaDefinition(System.Convert.ToInt32(ht["jalbetiaDefinition"]));
		}
		else
		{
			jalbetiaDefinition = default(JalbetiaDefinition);
		}

		if(ht.ContainsKey("cardsCount"))
		{
			cardsCount = System.Convert.ToInt32(ht["cardsCount"]);
		}
		else
		{
			// Defaults to 1 so that the conversion's (cardsCount - 1) term adds no XP.
			cardsCount = 1;
		}

		if(ht.ContainsKey("maxCardsNeeded"))
		{
			maxCardsNeeded = System.Convert.ToBoolean(ht["maxCardsNeeded"]);
		}
		else
		{
			maxCardsNeeded = false;
		}

		if(ht.ContainsKey("totalCardsCount"))
		{
			totalCardsCount = System.Convert.ToInt32(ht["totalCardsCount"]);
		}
		else
		{
			totalCardsCount = 0;
		}

		jalbetiaBoosts = new JalbetiaBoosts();
		if(ht.ContainsKey("jalbetiaBoosts"))
		{
			// The whole table is handed over, not the jalbetiaBoosts entry alone.
			jalbetiaBoosts.Deserialize("1.0.10", ht);
			int pointLimit = 0;
			// Range 1 to 4 maps to 20, 45, 60 or 85; any other range leaves 0.
			switch(range)
			{
			case 1:
				pointLimit = 20;
				break;
			case 2:
				pointLimit = 45;
				break;
			case 3:
				pointLimit = 60;
				break;
			case 4:
				pointLimit = 85;
				break;
			}

			var enabledBoosts = jalbetiaBoosts.GetEnabledBoosts(); 
			for(int i = 0; i < enabledBoosts.Count; i ++)
			{
				// Time 0 keeps each boost's expiry. With overrideMultiplier, the multiplier
				// becomes the larger of the limit and its own, so range 2 turns a multiplier of 10
				// into 45 while 60 stays 60.
				jalbetiaBoosts.ActivateBoost(enabledBoosts[i].id, 0, pointLimit, true);
			}
		}
	}
}
