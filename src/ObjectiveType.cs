/// <summary>
/// Lists the kinds of objective; None comes first, so it is the enum's default value.
/// </summary>
public enum ObjectiveType
{
	None,
	CollectItem,
	Time,
	Distance,
	DefeatBoss
}
