/*
 * Declares the virtual currency master list named "virtualcurrency".
 */
using UnityEngine;

public class VirtualCurrencyMasterList : MasterList<VirtualCurrencyMasterList, VirtualCurrencyEntry>
{
    public VirtualCurrencyMasterList() : base("virtualcurrency")
    { }
}
