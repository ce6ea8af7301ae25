using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A catalogue that the game server serves as a JSON array of entries under its key. One instance per list type.
/// </summary>
public class MasterList<TList, TEntry> where TList : MasterList<TList, TEntry>, new() where TEntry : MasterListEntry, new()
{
    private static TList instance;

    private string key;
    private Dictionary<string, TEntry> entries = new Dictionary<string, TEntry>();

    public MasterList( string key )
    {
        this.key = key;
    }

    public static TList Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new TList();
            }
            return instance;
        }
    }

    /// <summary>
    /// The entries in the order the server sent them.
    /// </summary>
    public List<TEntry> Entries
    {
        get { return new List<TEntry>( entries.Values ); }
    }

    /// <summary>
    /// Null when no entry has that id.
    /// </summary>
    public TEntry GetEntryById( string id )
    {
        TEntry entry;
        if(id != null && entries.TryGetValue(id, out entry))
        {
            return entry;
        }
        return null;
    }

    /// <summary>
    /// Fetches the catalogue from the server's root URL. The request runs as a coroutine on the GameServer;
    /// the callback gets false on an HTTP error or data that is not an array of objects.
    /// </summary>
    public static void ReadFromServer( Action<bool, TList> callback )
    {
        MonoBehaviorSingleton<GameServer>.Instance.StartCoroutine( Instance.Read(callback) );
    }

    private IEnumerator Read( Action<bool, TList> callback )
    {
        WWW www = new WWW( BlackLordInfo.Instance.GetRootURL() + key );
        yield return www;

        ArrayList list = null;
        if(www.error == null)
        {
            list = MiniJSON.jsonDecode( www.text ) as ArrayList;
        }
        if(list == null)
        {
            Debug.Log( "Catalogue " + key + " not read: " + (www.error ?? www.text) );
            callback( false, (TList)this );
            yield break;
        }

        Dictionary<string, TEntry> read = new Dictionary<string, TEntry>();
        foreach( object item in list )
        {
            Hashtable ht = item as Hashtable;
            if(ht == null)
            {
                callback( false, (TList)this );
                yield break;
            }
            TEntry entry = new TEntry();
            entry.InitFromJson( ht );
            read[entry.Id ?? string.Empty] = entry;
        }
        entries = read;
        callback( true, (TList)this );
    }
}
