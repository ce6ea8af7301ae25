/*
 * Reads one setting row that carries a single integer under "IntValue", with 0 when the key is
 * absent.
 */
using UnityEngine;
using System.Collections;

public class SettingEntry : MasterListEntry
{
    public int IntValue;

    public override void InitFromJson ( Hashtable ht )
    {
        base.InitFromJson( ht );

        if( ht.ContainsKey( "IntValue" ) )
        {
            IntValue = System.Convert.ToInt32( ht[ "IntValue" ] );
        }
    }
}
