/*
 * Holds whether a mission's primary and secondary objectives are met and converts them to and from
 * a Hashtable, for LocationProgress to list.
 */
using System;
using System.Collections;
using UnityEngine;

public class MissionProgress 
{
	//Variables for Serialization start here

	int id;
	bool primaryObjective;
	bool secondaryObjective;

	//Variables for Serialization end here

	#region properties
	public int Id
	{
		get{ return id;}
		set{ id = value;}
	}
	public bool PrimaryObjective
	{
		get{ return primaryObjective;}
		set{ primaryObjective = value;}
	}
	public bool SecondaryObjective
	{
		get{ return secondaryObjective;}
		set{ secondaryObjective = value;}
	}
	#endregion

	public Hashtable Serialize()
	{
		Hashtable ht = new Hashtable();
		ht["id"] = id;
		ht["primaryObjective"] = primaryObjective;
		ht["secondaryObjective"] = secondaryObjective;
		return ht;
	}

	public void Deserialize(Hashtable ht)
	{  
		// Each absent key leaves that field as it was, so a fresh object loads missing values as 0
		// and false.
		if(ht.ContainsKey("id"))
		{
			id = Convert.ToInt32(ht["id"]);
		}
		if(ht.ContainsKey("primaryObjective"))
		{
			primaryObjective = Convert.ToBoolean(ht["primaryObjective"]);
		}
		if(ht.ContainsKey("secondaryObjective"))
		{
			secondaryObjective = Convert.ToBoolean(ht["secondaryObjective"]);
		}
	}
}
