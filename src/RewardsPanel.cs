using UnityEngine;

/// <summary>
/// Shows what an objective gives: the reward's amount and kind, the location it unlocks, and whether it is
/// already won.
/// </summary>
public class RewardsPanel : MonoBehaviour
{
	public GUI3DText amountText;
	public GameObject hardCashIcon;
	public GameObject lifeIcon;
	public GameObject locationReward;
	public GUI3DText locationText;
	public GameObject doneMark;

	/// <summary>
	/// nextLocation is the LocalizationID of the location it unlocks, or null; bonus adds to the amount shown.
	/// </summary>
	public void SetRewards(MissionReward reward, string nextLocation, bool done, int bonus)
	{
		amountText.SetTags(reward.Amount + bonus);
		hardCashIcon.SetActive(reward.Type == RewardType.HardCash);
		lifeIcon.SetActive(reward.Type == RewardType.Life);
		locationReward.SetActive(nextLocation != null);
		if (nextLocation != null)
			locationText.SetTags(GUI3DLocalization.Instance.GetText("Locations", nextLocation, nextLocation));
		doneMark.SetActive(done);
	}
}
