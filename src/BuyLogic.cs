/*
 * Holds one ItemDef: RefreshData resets a power-up's prices from a string, and Buy passes the item
 * to Shop.Instance.
 */
using UnityEngine;

public class BuyLogic
{
	public ItemDef itemDef;

	public BuyLogic(ItemDef itemDef){
		this.itemDef = itemDef;
	}

	public void RefreshData(string price, PlayerAccount.CashTypes cashType)
	{
		if(this.itemDef.itemType == ShopItemType.PowerUp)
		{
			int priceValue = 0;
			// Text that fails to parse gives 0. For example, "120" with Hard sets the hard price
			// to 120 and the soft price to 0.
			int.TryParse(price, out priceValue);

			if(cashType == PlayerAccount.CashTypes.Hard)
			{
				this.itemDef.priceSoftCash = 0;
				this.itemDef.priceHardCash = priceValue;
			}
			else
			{
				this.itemDef.priceSoftCash = priceValue;
				this.itemDef.priceHardCash = 0;
			}
		}
	}
	
	public virtual void Buy()
	{
		Shop.Instance.BuyItem(this.itemDef);
	}
}
