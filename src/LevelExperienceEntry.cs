/*
 * Reads the experience value for one level row from the "XP" key and leaves 0 when the key is
 * absent.
 */
using UnityEngine;
using System.Collections;

public class LevelExperienceEntry : MasterListEntry {

    public int experience;

    public override void InitFromJson(Hashtable ht)
    {
        base.InitFromJson(ht);

        if (ht.ContainsKey("XP"))
        {
            experience = System.Convert.ToInt32(ht["XP"]);
        }
    }
}
