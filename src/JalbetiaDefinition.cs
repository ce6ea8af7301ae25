/// <summary>
/// What the jalbetia catalogue says of one character type; default(JalbetiaDefinition) stands for none.
/// </summary>
public struct JalbetiaDefinition
{
	public MessiTypes jalbetiaType;
	public RarityTypes rarity;
}
