/// <summary>
/// Parameters of the shop and boost screens: the mode to open in and the item id.
/// </summary>
public class ScreenParameters : GUI3DScreenParameters
{
	public ScreenMode mode;
	public string id;

	public ScreenParameters(ScreenMode mode)
	{
		this.mode = mode;
	}

	public ScreenParameters(ScreenMode mode, string id)
	{
		this.mode = mode;
		this.id = id;
	}
}
