using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A location and its missions, in play order.
/// </summary>
public class Location
{
	public List<Mission> Missions = new List<Mission>();
	public string LocalizationID;

	public void InitFromJson(Hashtable ht)
	{
		LocalizationID = (string)ht["LocalizationID"];
		foreach (Hashtable missionHT in (ArrayList)ht["Missions"])
		{
			Mission mission = new Mission();
			mission.Id = Missions.Count;
			mission.InitFromJson(missionHT);
			Missions.Add(mission);
		}
	}
}
