/*
 * Reads a Jalbetia row: Type and Rarity as integers cast to their enums, and a Prefab name as a
 * string.
 */
using UnityEngine;
using System.Collections;

public class JalbetiaEntry : MasterListEntry {

    public RarityTypes Rarity;
    public MessiTypes Type;
    public string Prefab;

    public override void InitFromJson(Hashtable ht)
    {
        base.InitFromJson(ht);

        if(ht.ContainsKey("Type")){
            Type = (MessiTypes)System.Convert.ToInt32(ht["Type"]);
        }

        if(ht.ContainsKey("Rarity")){
            Rarity = (RarityTypes)System.Convert.ToInt32(ht["Rarity"]);
        }

        if(ht.ContainsKey("Prefab")){
            // This is a direct cast, so a value that is not a string throws InvalidCastException.
            Prefab = (string)ht["Prefab"];
        }
    }

}
