/*
 * Tutorial context for the mission list. Before the first win, MissionSelectScreen fills playBtn
 * with the first mission's button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSelectScreenTutorialContext : TutorialContext
{
	[HideInInspector]
	public Button playBtn;

	public override void Start()
	{
		base.Start();
	}

	public override void DeactivateButtons(FlowStates state)
	{
		base.DeactivateButtons(state);
		ManageBtns(playBtn,new Button[0]);
	}
}
