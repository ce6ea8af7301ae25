/*
 * Declares the shop master list named "shop".
 */
using UnityEngine;

public class ShopMasterList : MasterList<ShopMasterList, ShopEntry>
{
    public ShopMasterList() : base ("shop"){}
}
