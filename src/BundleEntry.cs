/*
 * Reads a bundle row whose probabilities arrive as percentages and are stored as fractions, plus a
 * card count, with 0 for absent keys.
 */
using UnityEngine;
using System.Collections;

public class BundleEntry : MasterListEntry
{
    public float NormalProbability;
    public float RareProbability;
    public int CardsCount;

    public override void InitFromJson(Hashtable ht)
    {
        base.InitFromJson(ht);

        if(ht.ContainsKey("NormalProbability"))
        {
            // Percent to fraction: a value of 25 becomes 0.25.
            NormalProbability = System.Convert.ToSingle(ht["NormalProbability"]) / 100f;
        }

        if(ht.ContainsKey("RareProbability")){
            RareProbability = System.Convert.ToSingle(ht["RareProbability"]) / 100f;
        }

        if (ht.ContainsKey("CardsCount"))
        {
            CardsCount = System.Convert.ToInt32(ht["CardsCount"]);
        }
    }
}
