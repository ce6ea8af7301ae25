using UnityEngine;

/// <summary>
/// Declares the rank-up master list named "RankUpPower".
/// </summary>
public class RankUpPowerMasterList : MasterList<RankUpPowerMasterList, RankUpPowerEntry>
{
    public RankUpPowerMasterList()
        : base("RankUpPower")
    {}

}
