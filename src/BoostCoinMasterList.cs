/*
 * Declares the coin boost master list under the name "boostcoin" for the generic base.
 */
using UnityEngine;

public class BoostCoinMasterList : MasterList<BoostCoinMasterList, BoostCoinEntry>
{
    public BoostCoinMasterList() : base("boostcoin")
    { }

}
