/// <summary>
/// What a shop item delivers; the shop catalogue gives it as a number.
/// </summary>
public enum ShopItemType
{
	PowerUp,
	SoftCash,
	BoostCoin,
	BoostXP,
	Bundle
}
