/*
 * Fills an achievement row from a parsed JSON hashtable after the base entry reads its own fields.
 * Each key is optional, so a missing key leaves that field at its default.
 */
using UnityEngine;
using System.Collections;

public class AchievementsEntry : MasterListEntry
{
    public string Name;
    public AchievementsType Type;
    public int Value;
    public string KeyiTunes;
    public string KeyAndroid;

    public override void InitFromJson(Hashtable ht)
    {
        base.InitFromJson(ht);

        if (ht.ContainsKey("Id"))
        {
            Name = System.Convert.ToString(ht["Id"]);
        }

        // The integer is cast straight to AchievementsType, so a number with no matching member is
        // still stored.
        if (ht.ContainsKey("TipoDeObjetivo"))
        {
            Type = (AchievementsType) System.Convert.ToInt32(ht["TipoDeObjetivo"]);
        }

        if (ht.ContainsKey("Value"))
        {
            Value = System.Convert.ToInt32(ht["Value"]);
        }

        if (ht.ContainsKey("KeyiTunes"))
        {
            KeyiTunes = System.Convert.ToString(ht["KeyiTunes"]);
        }

        if (ht.ContainsKey("KeyAndroid"))
        {
            KeyAndroid = System.Convert.ToString(ht["KeyAndroid"]);
        }
    }
}
