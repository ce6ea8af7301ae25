/*
 * Reads a currency pack row whose price and bundle id are kept as strings. Both stay null when
 * their keys are missing.
 */
using UnityEngine;
using System.Collections;

public class VirtualCurrencyEntry : MasterListEntry
{
    public string PriceDollars;
    public string BundleId;

    public override void InitFromJson(Hashtable ht)
    {
        base.InitFromJson(ht);

        if (ht.ContainsKey("PriceDollars"))
        {
            PriceDollars = (string)ht["PriceDollars"];
        }

        if (ht.ContainsKey("BundleId"))
        {
            BundleId = (string)ht["BundleId"];
        }
    }
}
