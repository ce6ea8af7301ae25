using System;
using System.Collections;

/// <summary>
/// What an objective of a mission gives when it is done: hard cash or lives.
/// </summary>
public class MissionReward
{
	public RewardType Type;
	public int Amount;

	public void InitFromJson(Hashtable ht)
	{
		Type = (RewardType)Enum.Parse(typeof(RewardType), (string)ht["Type"]);
		Amount = Convert.ToInt32(ht["Amount"]);
	}
}
