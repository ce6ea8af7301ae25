/*
 * Stores a location's progress, holding its missions in a dictionary keyed by mission id. It
 * converts to a Hashtable with the missions as an ArrayList of MissionProgress tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocationProgress
{
	//Variables for Serialization start here

	int id;
	public int lastMissionIdPlayed;
	public Dictionary<int, MissionProgress> Missions = new Dictionary<int, MissionProgress>();

	//Variables for Serialization end here

	#region properties
	public int Id
	{
		get{ return id;}
		set{ id = value;}
	}
	#endregion

	public MissionProgress GetMissionProgress(int id)
	{
		if (Missions.ContainsKey(id))
		{
			return Missions[id];
		}
		// Returns null for an unknown mission id rather than creating one.
		return null;
	}

	public Hashtable Serialize()
	{
		Hashtable ht = new Hashtable();
		ht["id"] = id;
		ht["lastMissionIdPlayed"] = lastMissionIdPlayed;
		ArrayList missionArray = new ArrayList();
		foreach (int k in Missions.Keys)
		{
			missionArray.Add(Missions[k].Serialize());
		}
		ht["Missions"] = missionArray;
		return ht;
	}

	public void Deserialize(Hashtable ht)
	{
		if (ht.ContainsKey("id"))
		{
			id = Convert.ToInt32(ht["id"]);
		}

		if(ht.ContainsKey("lastMissionIdPlayed"))
		{
			lastMissionIdPlayed = Convert.ToInt32(ht["lastMissionIdPlayed"]);
		}

		// Missions is emptied before loading, while an absent id or lastMissionIdPlayed keeps its
		// current value. Dictionary.Add throws if two stored missions share an id.
		Missions.Clear();
		if(ht.ContainsKey("Missions"))
		{
			ArrayList arrayList = (ArrayList)ht["Missions"];
			foreach (System.Collections.Hashtable missionData in arrayList)
			{
				MissionProgress mission = new MissionProgress();
				mission.Deserialize(missionData);
				Missions.Add(mission.Id, mission);
			}
		}
	}
}
