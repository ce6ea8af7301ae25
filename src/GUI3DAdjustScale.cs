/// <summary>
/// Scaling modes for GUI elements; None is zero and is the default.
/// </summary>
public enum GUI3DAdjustScale
{
	None,
	Stretch,
	StretchHorizontal,
	StretchVertical,
	StretchMaxToFitAspect,
	StretchMinToFitAspect,
	StretchAverageToFitAspect,
}
