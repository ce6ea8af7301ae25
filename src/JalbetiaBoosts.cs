/*
 * Tracks timed boosts by id, each with an expiry kept as a date-time string and a multiplier, and
 * saves them through JalbetiaBoostData. ActivateBoost extends or replaces an entry, and
 * BoostPurchased also saves the player account. The lookup methods match ids by the text before
 * the first 'x'.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoostView
{
	public string id;
	public string timeExpire;
	public int multiplier;

	public BoostView(string id, string timeExpire, int multiplier)
	{
		this.id = id;
		this.timeExpire = timeExpire;
		this.multiplier = multiplier;
	}
}

public struct EnabledBoostData
{
	public string TimeExpire;
	public int Multiplier;
	public EnabledBoostData(string timeExpire, int multiplier)
	{
		TimeExpire = timeExpire;
		Multiplier = multiplier;
	}
}

public class JalbetiaBoosts 
{
	private Dictionary<string, EnabledBoostData> enabledBoosts = new Dictionary<string, EnabledBoostData>();

	public void Serialize(Hashtable accountHT)
	{
		JalbetiaBoostData data = new JalbetiaBoostData();
		// The live dictionary itself is handed over, not a copy.
		data.enabledBoosts = this.enabledBoosts;
		data.Serialize(accountHT);

	}

	public void Deserialize(string saveVersion, Hashtable ht)
	{
		JalbetiaBoostData data = new JalbetiaBoostData(saveVersion, ht);
		enabledBoosts = data.enabledBoosts;
	}

	public void BoostPurchased(string shopItemId, float duration, int multiplier)
	{
		ActivateBoost(shopItemId, duration, multiplier);
		PlayerAccount.Instance.Save();
	}

	public void ActivateBoost(string boostId, float time, int multiplier, bool overrideMultiplier = false)
	{
		// The expiry is counted from now unless the stored one is kept. With a stored expiry of
		// 10:00 at 9:30, adding 20 minutes gives 10:20 for the same multiplier, but 9:50 with the
		// new multiplier otherwise.
		DateTime timeExpire = DateTime.Now;
		EnabledBoostData newBoostData;
		if(enabledBoosts.ContainsKey(boostId))
		{
			newBoostData = enabledBoosts[boostId];
			if(multiplier == newBoostData.Multiplier || overrideMultiplier)
			{
				timeExpire = Convert.ToDateTime(newBoostData.TimeExpire);
			}

			// With overrideMultiplier the stored expiry is always kept and the larger multiplier
			// wins.
			if(overrideMultiplier)
			{
				multiplier = Mathf.Max(multiplier, newBoostData.Multiplier);	
			}

		}
		else
		{
			newBoostData = new EnabledBoostData();
		}

		// Expiry is kept as text in the current culture's format and read back with
		// Convert.ToDateTime.
		newBoostData.TimeExpire = timeExpire.AddMinutes(time).ToString();
		newBoostData.Multiplier = multiplier;
		enabledBoosts[boostId] = newBoostData;
	}
	
	public void DeactivateBoost(string boostId)
	{
		if(enabledBoosts.ContainsKey(boostId))
		{
			enabledBoosts.Remove(boostId);
			PlayerAccount.Instance.Save();
		}
	}

	public string BoostExpireTime(string boostId)
	{
		// A key such as "speedx2" matches the boostId "speed". A key without 'x' must equal
		// boostId exactly, and the first match in dictionary order is used.
		foreach(string key in enabledBoosts.Keys)
		{
			string[] keyParts = key.Split(new char[] { 'x'} );
			if(keyParts[0] == boostId)
			{
				EnabledBoostData d = enabledBoosts[key];

				DateTime expireTime = Convert.ToDateTime(d.TimeExpire);
				DateTime now = DateTime.Now;
				int comparison = DateTime.Compare(expireTime, now);

				if(comparison < 0)
				{
					// Returning right after the removal stops the loop before it would advance
					// over the changed dictionary.
					DeactivateBoost(key);
					return string.Empty;
				}

				return enabledBoosts[key].TimeExpire;
			}
		}
		return string.Empty;
	}
	
	public int BoostMultiplier(string boostId)
	{
		// Returns 0 when no key matches, and does not check expiry.
		foreach(string key in enabledBoosts.Keys)
		{
			string[] keyParts = key.Split(new char[] { 'x'} );
			if(keyParts[0] == boostId)
			{
				EnabledBoostData d = enabledBoosts[key];
				return d.Multiplier;
			}
		}
		return 0;
	}

	public List<BoostView> GetEnabledBoosts()
	{
		List<BoostView> enabledBoostsView = new List<BoostView>();
		foreach(string key in enabledBoosts.Keys)
		{
			BoostView boostView = new BoostView(key, enabledBoosts[key].TimeExpire, enabledBoosts[key].Multiplier);
			enabledBoostsView.Add(boostView) ;
		}
		return enabledBoostsView;
	}
}
