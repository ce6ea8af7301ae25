using System.Collections.Generic;

/// <summary>
/// Works out the menus' tutorial step from the player's game state and tells it to the live tutorial contexts.
/// </summary>
public class FlowTutorialManager : MonoBehaviorSingleton<FlowTutorialManager>
{
	private List<ITutorialEvent> listeners = new List<ITutorialEvent>();

	public FlowStates State { get; private set; }

	public void AddListener(ITutorialEvent listener)
	{
		if (!listeners.Contains(listener))
			listeners.Add(listener);
	}

	public void RemoveListener(ITutorialEvent listener)
	{
		listeners.Remove(listener);
	}

	/// <summary>
	/// The first mission must be won first; after it, a started boost tutorial runs until it is done.
	/// </summary>
	public void Check()
	{
		PlayerGameState gameState = MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState;
		if (!gameState.firstMissionWon)
			State = FlowStates.PlayFirstMission;
		else if (gameState.tutorialBoostStarted && !gameState.tutorialBoostDone)
			State = FlowStates.BoostTutorialStart;
		else
			State = FlowStates.None;

		foreach (ITutorialEvent listener in listeners.ToArray())
			listener.On(State);
	}
}
