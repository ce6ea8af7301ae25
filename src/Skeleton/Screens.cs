// SKELETON (temporary): compile-only declarations of the screens area; each is replaced by its real class and deleted from here.
using System;
using UnityEngine;

public class RewardsPanel : MonoBehaviour
{
    public GUI3DText amountText;
    public GameObject hardCashIcon, lifeIcon, locationReward, doneMark;
    public GUI3DText locationText;
    public void SetRewards(MissionReward reward, string nextLocation, bool done, int bonus) => throw new NotImplementedException();
}
