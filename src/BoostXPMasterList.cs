/*
 * Declares the XP boost master list, named "boostxp" for the generic base.
 */
using UnityEngine;

public class BoostXPMasterList : MasterList<BoostXPMasterList, BoostXPEntry>
{
    public BoostXPMasterList() : base("boostxp")
    {}

}
