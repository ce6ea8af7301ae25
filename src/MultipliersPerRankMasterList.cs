/*
 * Declares the per-rank multiplier master list, passing "multipliersperrange" to the base.
 */
using UnityEngine;

public class MultipliersPerRankMasterList : MasterList<MultipliersPerRankMasterList, MultipliersEntry>
{
    public MultipliersPerRankMasterList()
        : base("multipliersperrange")
    { }
}
