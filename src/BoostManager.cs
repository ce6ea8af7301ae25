using System;
using UnityEngine;

/// <summary>
/// The multipliers of the account's boosts that are running when a run starts: a boost of the boostxp catalogue
/// multiplies the run's XP, one of the boostcoin catalogue its coins.
/// </summary>
public class BoostManager : MonoBehaviorSingleton<BoostManager>
{
    public int XPMultiplier = 1;
    public int CoinMultiplier = 1;

    public void StartGame()
    {
        XPMultiplier = 1;
        CoinMultiplier = 1;
        foreach (BoostView boost in MonoBehaviorSingleton<PlayerAccount>.Instance.MessiBoosts.GetEnabledBoosts())
        {
            if (Convert.ToDateTime(boost.timeExpire) < DateTime.Now)
                continue;
            if (MasterList<BoostXPMasterList, BoostXPEntry>.Instance.GetEntryById(boost.id) != null)
                XPMultiplier = Mathf.Max(XPMultiplier, boost.multiplier);
            if (MasterList<BoostCoinMasterList, BoostCoinEntry>.Instance.GetEntryById(boost.id) != null)
                CoinMultiplier = Mathf.Max(CoinMultiplier, boost.multiplier);
        }
    }
}
