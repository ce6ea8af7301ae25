/*
 * Reads an XP boost row the same way as the coin boost: integer Multiplier and float Duration,
 * each only when its key is present.
 */
using UnityEngine;
using System.Collections;

public class BoostXPEntry : MasterListEntry
{
    public int Multiplier;
    public float Duration;

    public override void InitFromJson(Hashtable ht)
    {
        base.InitFromJson(ht);

        if (ht.ContainsKey("Multiplier"))
        {
            Multiplier = System.Convert.ToInt32(ht["Multiplier"]);
        }

        if (ht.ContainsKey("Duration"))
        {
            Duration = System.Convert.ToSingle(ht["Duration"]);
        }
    }
}
