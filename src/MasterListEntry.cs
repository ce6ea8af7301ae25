using System;
using System.Collections;

/// <summary>
/// One entry of a catalogue (master list), filled from its JSON object; entries are found by Id.
/// </summary>
public class MasterListEntry
{
    public string Id;

    public virtual void InitFromJson( Hashtable ht )
    {
        if(ht.ContainsKey("Id"))
        {
            Id = Convert.ToString( ht["Id"] );
        }
    }
}
