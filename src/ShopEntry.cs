/*
 * Reads a shop item row: a localization id, an item type cast from an integer, an amount, and soft
 * and hard cash prices.
 */
using UnityEngine;
using System.Collections;

public class ShopEntry : MasterListEntry
{
    public string LocalizationId = string.Empty;
    public ShopItemType Type;
	public int Amount;
	public int PriceSoftCash;
	public int PriceHardCash;

	public override void InitFromJson (Hashtable ht)
	{
		base.InitFromJson (ht);

        if(ht.ContainsKey("LocalizationId")){
            // This is a direct string cast. Without the key the field stays an empty string rather
            // than null.
            LocalizationId = (string)ht["LocalizationId"];
        }

		if(ht.ContainsKey("Type")){
			Type = (ShopItemType)System.Convert.ToInt32(ht["Type"]);
		}

		if(ht.ContainsKey("Amount")){
			Amount = System.Convert.ToInt32(ht["Amount"]);
		}

		if(ht.ContainsKey("PriceSoftCash")){
			PriceSoftCash = System.Convert.ToInt32(ht["PriceSoftCash"]);
		}

		if(ht.ContainsKey("PriceHardCash")){
			PriceHardCash = System.Convert.ToInt32(ht["PriceHardCash"]);
		}
	}

}
