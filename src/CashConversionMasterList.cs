/*
 * Declares the cash conversion master list under the name "CashConversion".
 */
using UnityEngine;

public class CashConversionMasterList : MasterList<CashConversionMasterList, CashConversionEntry>
{
    public CashConversionMasterList() : base("CashConversion")
    {}

}
