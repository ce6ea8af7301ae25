using System;
using System.Collections;

/// <summary>
/// A mission of a location: its texts (section XML, id TextIdName), objectives, rewards and requirements.
/// Id is its index in the location.
/// </summary>
public class Mission
{
	public int Id;
	public string Name;
	public string XML;
	public string TextIdName;
	public Objective PrimaryObjective = new Objective();
	public Objective SecondaryObjective = new Objective();
	public MissionReward PrimaryObjectiveReward = new MissionReward();
	public MissionReward SecondaryObjectiveReward = new MissionReward();
	public bool isBossMission;
	public bool unlockNextLocation;
	/// <summary>
	/// The side quest can be played with any character; otherwise only with jalbetiaTypeSideQuest.
	/// </summary>
	public bool anyJalbetiaForSideQuest;
	public MessiTypes jalbetiaTypeSideQuest = MessiTypes.None;
	public int MinLevelReq;

	public void InitFromJson(Hashtable ht)
	{
		XML = (string)ht["XML"];
		TextIdName = Name = (string)ht["TextIdName"];
		PrimaryObjective.InitFromJson((Hashtable)ht["PrimaryObjective"]);
		SecondaryObjective.InitFromJson((Hashtable)ht["SecondaryObjective"]);
		PrimaryObjectiveReward.InitFromJson((Hashtable)ht["PrimaryObjectiveReward"]);
		SecondaryObjectiveReward.InitFromJson((Hashtable)ht["SecondaryObjectiveReward"]);
		isBossMission = Convert.ToBoolean(ht["isBossMission"]);
		unlockNextLocation = Convert.ToBoolean(ht["unlockNextLocation"]);
		anyJalbetiaForSideQuest = Convert.ToBoolean(ht["anyJalbetiaForSideQuest"]);
		if (ht.ContainsKey("jalbetiaTypeSideQuest"))
		{
			jalbetiaTypeSideQuest = (MessiTypes)Enum.Parse(typeof(MessiTypes), (string)ht["jalbetiaTypeSideQuest"]);
		}
		MinLevelReq = Convert.ToInt32(ht["MinLevelReq"]);
	}

	public bool CheckPrimaryObjective()
	{
		return PrimaryObjective.Check();
	}
}
