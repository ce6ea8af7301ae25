using UnityEngine;

/// <summary>
/// Sells shop items: takes the price in the item's currency and hands the item over through PlayerAccount.
/// </summary>
public class Shop
{
	private static Shop instance;

	public static Shop Instance
	{
		get
		{
			if( instance == null )
			{
				instance = new Shop();
			}
			return instance;
		}
	}

	/// <summary>
	/// An item with a hard-cash price is paid in hard cash, else in soft cash; without enough cash nothing
	/// changes. The first card bundle is free.
	/// </summary>
	public void BuyItem( ItemDef item )
	{
		PlayerAccount account = PlayerAccount.Instance;
		PlayerAccount.CashTypes cashType = item.priceHardCash > 0 ? PlayerAccount.CashTypes.Hard : PlayerAccount.CashTypes.Soft;
		int price = cashType == PlayerAccount.CashTypes.Hard ? item.priceHardCash : item.priceSoftCash;
		bool freeCard = item.itemType == ShopItemType.Bundle && !account.playerGameState.buyfreeCard;
		if( freeCard )
		{
			price = 0;
		}

		Wallet wallet = account.GetWallet();
		int cash = cashType == PlayerAccount.CashTypes.Hard ? wallet.HardCash : wallet.SoftCash;
		if( cash < price )
		{
			Debug.Log( "Not enough cash for " + item.id );
			return;
		}

		switch( item.itemType )
		{
		case ShopItemType.SoftCash:
			account.PurchaseSoftCash( item.priceHardCash, item.amount );
			break;
		case ShopItemType.BoostCoin:
		case ShopItemType.BoostXP:
			account.PurchaseBoost( item.id, price, cashType, item.duration, item.multiplier );
			break;
		case ShopItemType.Bundle:
			if( account.PurchaseBundle( item.bundleDef, price, cashType ) != null && freeCard )
			{
				account.playerGameState.buyfreeCard = true;
				account.Save();
			}
			break;
		default:
			account.PurchaseShopItems( item.id, price, cashType, item.amount );
			break;
		}
	}
}
