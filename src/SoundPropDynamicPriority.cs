/// <summary>
/// Priority levels valued -1, 0 and 1, so MED is the default zero.
/// </summary>
public enum SoundPropDynamicPriority
{
	LOW = -1,
	MED = 0,
	HIGH = 1
}
