/// <summary>
/// The step of the menus' tutorial flow; None when no tutorial step is on.
/// </summary>
public enum FlowStates
{
	None,
	PlayFirstMission,
	BoostTutorialStart
}
