/*
 * Loads and saves the active boosts, each keyed by name with an expiry string and an integer
 * multiplier, inside an account Hashtable. The constructor picks a reader by save version: a
 * "1.0.10" save is parsed by JalbetiaBoostData1010 from a flat name-to-expiry table, and each
 * entry then gets multiplier 0. Other versions read nested tables under "boosts". Serialize writes
 * only the nested layout, so saving after a conversion stores the current format.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public struct JalbetiaBoostData
{
    public JalbetiaBoostData(string saveVersion, Hashtable ht)
    {
        enabledBoosts = new Dictionary<string, EnabledBoostData>();
        // Only saves tagged "1.0.10" use the old "jalbetiaBoosts" layout; every other version
        // reads "boosts".
        switch (saveVersion)
        {
            case "1.0.10":
                UnityEngine.Debug.Log("---------- JalbetiaBoosts - Converting from 1.0.10 --------------");
                JalbetiaBoostData1010 jalbetiaData1010 = new JalbetiaBoostData1010(ht);
                foreach(string boost in jalbetiaData1010.enabledBoosts.Keys)
                {
                    string timeExpire = jalbetiaData1010.enabledBoosts[boost];
                    // The old layout has no multiplier, so 0 is stored; keys come from a
                    // dictionary, so Add cannot meet a duplicate.
                    enabledBoosts.Add(boost, new EnabledBoostData(timeExpire, 0));
                }
                break;
            default:
                // A missing key leaves the dictionary empty instead of failing.
                if (ht.ContainsKey("boosts"))
                {
                    Hashtable jsonBoost = (Hashtable)ht["boosts"];
                    foreach (string i in jsonBoost.Keys)
                    {
                        Hashtable boost = (Hashtable)jsonBoost[i];
                        // Each entry must be a Hashtable or the cast above throws; an absent
                        // "multiplier" becomes 0.
                        enabledBoosts[i] = new EnabledBoostData(Convert.ToString(boost["timeExpire"]), Convert.ToInt32(boost["multiplier"]));
                    }
                }
                break;
        }
    }

    public void Serialize(Hashtable accountHT)
    {
        Hashtable jsonBoost = new Hashtable();
        foreach(string boost in enabledBoosts.Keys)
        {
            Hashtable boostData = new Hashtable();
            boostData["timeExpire"] = enabledBoosts[boost].TimeExpire;
            boostData["multiplier"] = enabledBoosts[boost].Multiplier;
            jsonBoost[boost] = boostData;
        }
        // Replaces any earlier "boosts" entry but leaves an old "jalbetiaBoosts" key in place.
        accountHT["boosts"] = jsonBoost;
    }

    public Dictionary<string, EnabledBoostData> enabledBoosts;
}

public struct JalbetiaBoostData1010
{
    public JalbetiaBoostData1010(Hashtable ht)
    {
        enabledBoosts = new Dictionary<string, string>();
        if (ht.ContainsKey("jalbetiaBoosts"))
        {
            Hashtable jsonBoost = (Hashtable)ht["jalbetiaBoosts"];
            foreach (string i in jsonBoost.Keys)
            {
                // Non-string expiry values are stored as their text form.
                enabledBoosts[i] = Convert.ToString(jsonBoost[i]);
            }
        }
    }

    public Dictionary<string, string> enabledBoosts;
}
