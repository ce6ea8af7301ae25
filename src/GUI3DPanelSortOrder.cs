/// <summary>
/// Panel sort offsets from minus three to plus three, with Default equal to zero.
/// </summary>
public enum GUI3DPanelSortOrder : int
{
	Minus3 = -3,
	Minus2 = -2,
	Minus1 = -1,
	Default = 0,
	Plus1 = 1,
	Plus2 = 2,
	Plus3 = 3,
}
