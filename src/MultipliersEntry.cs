/*
 * Reads one rank multiplier stored as an integer in tenths, so 15 becomes 1.5f.
 */
using UnityEngine;
using System.Collections;

public class MultipliersEntry : MasterListEntry {

    public float multiplier;

    public override void InitFromJson(Hashtable ht) {
        base.InitFromJson(ht);

        if (ht.ContainsKey("Multiplier")) {
            multiplier = System.Convert.ToInt32(ht["Multiplier"]) / 10.0f;
        }
    }
}
