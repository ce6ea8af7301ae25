using System;
using UnityEngine;

/// <summary>
/// Moves between the screens of the scene (GUI3D objects, inactive ones too) by named transitions: the screen
/// listing the transition is shown and handed its parameters, the others are hidden.
/// </summary>
public class GUI3DManager : MonoBehaviorSingleton<GUI3DManager>
{
	public void ExecuteTransition(string name)
	{
		ExecuteTransition(name, null);
	}

	public void ExecuteTransition(string name, GUI3DScreenParameters parameters)
	{
		GUI3D[] screens = FindObjectsOfType<GUI3D>(true);
		GUI3D target = Array.Find(screens, s => Array.IndexOf(s.transitions, name) >= 0);
		if (target == null)
		{
			Debug.LogError("No screen for the transition " + name);
			return;
		}

		foreach (GUI3D screen in screens)
		{
			if (screen != target)
				screen.gameObject.SetActive(false);
		}
		target.gameObject.SetActive(true);
		target.Init(parameters);

		// A screen change is when the incentive prompts may show.
		if (MonoBehaviorSingleton<IncentivesManager>.IsAvailable())
			MonoBehaviorSingleton<IncentivesManager>.Instance.ShowIncentive();
	}

	/// <summary>
	/// The screen of that name if it is shown, else null.
	/// </summary>
	public GUI3D GetActiveGUI(string name)
	{
		foreach (GUI3D screen in FindObjectsOfType<GUI3D>(false))
		{
			if (screen.name == name)
				return screen;
		}
		return null;
	}
}
