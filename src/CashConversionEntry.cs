/*
 * Reads a cash conversion row holding a hard cash amount and a soft cash amount, each only when
 * its key is present.
 */
using UnityEngine;
using System.Collections;

public class CashConversionEntry : MasterListEntry {

    public int HardCash;
    public int SoftCash;

    public override void InitFromJson(Hashtable ht)
    {
        base.InitFromJson(ht);

        if (ht.ContainsKey("HardCash"))
        {
            HardCash = System.Convert.ToInt32(ht["HardCash"]);
        }

        if (ht.ContainsKey("SoftCash"))
        {
            SoftCash = System.Convert.ToInt32(ht["SoftCash"]);
        }
    }
}
