/// <summary>
/// A card bundle: how many cards it draws and the weight of each rarity (index in RarityTypes order).
/// </summary>
public class BundleDef
{
	public int[] ProbabilitiesPerRarity;
	public int CardsCount;

	/// <summary>
	/// From the bundle catalogue, whose probabilities are fractions: 0.25 becomes weight 25.
	/// </summary>
	public BundleDef( BundleEntry entry )
	{
		ProbabilitiesPerRarity = new int[] {
			(int)System.Math.Round( entry.NormalProbability * 100f ),
			(int)System.Math.Round( entry.RareProbability * 100f ) };
		CardsCount = entry.CardsCount;
	}
}
