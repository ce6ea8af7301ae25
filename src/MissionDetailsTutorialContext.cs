/*
 * Sets up tutorial button handling for the mission details screen on the same object, then lets
 * that screen configure its boost buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionDetailsTutorialContext : TutorialContext
{
	public Button playBtn;
	public Button boostXp;
	public Button boostCoin;
	public GameObject cardParent;

	public override void Start()
	{
		base.Start();

		PlayerAccount account = MonoBehaviorSingleton<PlayerAccount>.Instance;
		PlayerGameState gameState = MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState;

		if (!gameState.firstMissionWon)
			ManageBtns(null,new Button[]{boostXp,boostCoin});
		else if (!gameState.tutorialBoostDone)
		{
			// Once enough missions are finished, the boost tutorial is marked as started. This
			// happens before SetBoostButtons runs below, so in this same Start the boost buttons
			// are initialised instead of hidden.
			if (account.NumberOfMissionsFinished() >= MasterList<SettingsMasterList, SettingEntry>.Instance.GetEntryById("MissionsToCompleteForBoostTutorial").IntValue)
			{
				gameState.tutorialBoostStarted = true;
				MonoBehaviorSingleton<FlowTutorialManager>.Instance.Check();
			}
		}

        GetComponent<MissionDetailsScreen>().SetBoostButtons();
	}

	public override void DeactivateButtons(FlowStates state)
	{
		base.DeactivateButtons(state);
		if (state == FlowStates.PlayFirstMission)
		{
			ManageBtns(playBtn,new Button[]{boostXp,boostCoin});
			// During the first mission's tutorial the character card is hidden.
			cardParent.SetActive(false);
		}
		else if (state == FlowStates.BoostTutorialStart)
		{
			ManageBtns(boostXp,new Button[]{playBtn});
			ManageBtns(boostCoin,new Button[0]);
		}
	}
}
