/*
 * Declares the bundle master list, named "bundle" for the generic base.
 */
using UnityEngine;

public class BundleMasterList : MasterList<BundleMasterList, BundleEntry>
{
    public BundleMasterList() : base("bundle")
    {}

}
