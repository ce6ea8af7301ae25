using System;
using System.Collections.Generic;

/// <summary>
/// Prompts the player (log in, rate the game) when their evaluators say so: at each screen transition the first
/// registered prompt whose evaluator says yes shows, one at a time.
/// </summary>
public class IncentivesManager : MonoBehaviorSingleton<IncentivesManager>
{
	private class Incentive
	{
		public PriorityEvaluatorBase evaluator;
		public string popup;
		public Action<GUI3DPopup, PopupResult> callback;
	}

	private List<Incentive> incentives = new List<Incentive>();
	private bool showing;

	public void AddIncentive(PriorityEvaluatorBase evaluator, string popup, Action<GUI3DPopup, PopupResult> callback)
	{
		incentives.Add(new Incentive { evaluator = evaluator, popup = popup, callback = callback });
	}

	/// <summary>
	/// Shows the first prompt whose evaluator says yes, unless one is still open.
	/// </summary>
	public void ShowIncentive()
	{
		if (showing)
			return;

		foreach (Incentive incentive in incentives)
		{
			if (incentive.evaluator.Evaluate())
			{
				Incentive shown = incentive;
				showing = GUI3DPopupManager.Instance.ShowPopup(shown.popup, (popup, result) =>
				{
					showing = false;
					shown.callback(popup, result);
				}) != null;
				return;
			}
		}
	}
}
