using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen's part in the tutorial flow: while it lives FlowTutorialManager tells it each step, and it leaves
/// usable only the buttons of that step.
/// </summary>
public class TutorialContext : MonoBehaviour, ITutorialEvent
{
	public virtual void Start()
	{
		MonoBehaviorSingleton<FlowTutorialManager>.Instance.AddListener(this);
		MonoBehaviorSingleton<FlowTutorialManager>.Instance.Check();
	}

	void OnDestroy()
	{
		if (MonoBehaviorSingleton<FlowTutorialManager>.IsAvailable())
			MonoBehaviorSingleton<FlowTutorialManager>.Instance.RemoveListener(this);
	}

	public void On(FlowStates state)
	{
		DeactivateButtons(state);
	}

	/// <summary>
	/// Hook: each screen's context gates its own buttons for the step.
	/// </summary>
	public virtual void DeactivateButtons(FlowStates state)
	{
	}

	/// <summary>
	/// Leaves active usable (when given) and makes the others unusable.
	/// </summary>
	protected void ManageBtns(Button active, Button[] others)
	{
		if (active != null)
			active.interactable = true;
		foreach (Button other in others)
			other.interactable = false;
	}
}
