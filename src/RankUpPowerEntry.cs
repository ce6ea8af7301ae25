/*
 * Reads what a rank-up grants from its row: a card count and a soft cash amount, each left at 0 if
 * missing.
 */
using UnityEngine;
using System.Collections;

public class RankUpPowerEntry : MasterListEntry
{
    public int cards;
    public int softCash;

    public override void InitFromJson(Hashtable ht)
    {
        base.InitFromJson(ht);

        if (ht.ContainsKey("Cards"))
        {
            cards = System.Convert.ToInt32(ht["Cards"]);
        }

        if (ht.ContainsKey("SoftCash"))
        {
            softCash = System.Convert.ToInt32(ht["SoftCash"]);
        }       
    }
}
