using System;
using System.Collections;

/// <summary>
/// One objective of a mission: reach Target of its type in a run. completed is set by the screens from the saved
/// progress, and by Check once the run reaches the target.
/// </summary>
public class Objective
{
	public bool completed;
	public ObjectiveType Type;
	public PickupType PickupType;
	public int Target;
	public string Description;

	public void InitFromJson(Hashtable ht)
	{
		Type = (ObjectiveType)Enum.Parse(typeof(ObjectiveType), (string)ht["Type"]);
		if (ht.ContainsKey("PickupType"))
		{
			PickupType = (PickupType)Enum.Parse(typeof(PickupType), (string)ht["PickupType"]);
		}
		Target = Convert.ToInt32(ht["Target"]);
	}

	/// <summary>
	/// The "Objectives" text of the type (CollectItem with the pickup's name appended) with the target as tag.
	/// </summary>
	public void LoadDescription()
	{
		string id = (Type == ObjectiveType.CollectItem) ? Type.ToString() + PickupType : Type.ToString();
		Description = string.Format(GUI3DLocalization.Instance.GetText("Objectives", id, "!BAD_TEXT"), Target);
	}

	/// <summary>
	/// Marks the objective completed once the run's counters reach the target; None is never reached.
	/// </summary>
	public bool Check()
	{
		if (!completed)
		{
			switch (Type)
			{
				case ObjectiveType.CollectItem:
					completed = MonoBehaviorSingleton<ScoreManager>.Instance.GetCollectedCount(PickupType) >= Target;
					break;
				case ObjectiveType.Time:
					completed = MonoBehaviorSingleton<ScoreManager>.Instance.RunTime >= Target;
					break;
				case ObjectiveType.Distance:
					completed = MonoBehaviorSingleton<DistanceManager>.Instance.Distance >= Target;
					break;
				case ObjectiveType.DefeatBoss:
					completed = MonoBehaviorSingleton<BossGameManager>.Instance.bossesDefeated >= Target;
					break;
			}
		}
		return completed;
	}
}
