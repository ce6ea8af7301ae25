/// <summary>
/// An item on sale, as the shop catalogue describes it: its type, what it gives, and its price in soft or hard cash.
/// </summary>
public class ItemDef
{
	public string id;
	public ShopItemType itemType;
	public int amount;
	public int priceSoftCash;
	public int priceHardCash;
	/// <summary>
	/// Boosts: minutes and multiplier, from the boost catalogue entry of the same id.
	/// </summary>
	public float duration;
	public int multiplier;
	/// <summary>
	/// Bundles: the bundle catalogue entry of the same id.
	/// </summary>
	public BundleDef bundleDef;

	public ItemDef( ShopEntry entry )
	{
		id = entry.Id;
		itemType = entry.Type;
		amount = entry.Amount;
		priceSoftCash = entry.PriceSoftCash;
		priceHardCash = entry.PriceHardCash;

		if( itemType == ShopItemType.BoostCoin && BoostCoinMasterList.Instance.GetEntryById(id) != null )
		{
			duration = BoostCoinMasterList.Instance.GetEntryById(id).Duration;
			multiplier = BoostCoinMasterList.Instance.GetEntryById(id).Multiplier;
		}
		else if( itemType == ShopItemType.BoostXP && BoostXPMasterList.Instance.GetEntryById(id) != null )
		{
			duration = BoostXPMasterList.Instance.GetEntryById(id).Duration;
			multiplier = BoostXPMasterList.Instance.GetEntryById(id).Multiplier;
		}
		else if( itemType == ShopItemType.Bundle && BundleMasterList.Instance.GetEntryById(id) != null )
		{
			bundleDef = new BundleDef( BundleMasterList.Instance.GetEntryById(id) );
		}
	}
}
