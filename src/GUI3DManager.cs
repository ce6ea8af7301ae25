using System;
using UnityEngine;

/// <summary>
/// Moves between the screens of the scene by named transitions. The scene's screens (GUI3D objects) stay hidden
/// as templates: a transition destroys the copy shown before, shows a new copy of the screen listing the
/// transition and hands it its parameters.
/// </summary>
public class GUI3DManager : MonoBehaviorSingleton<GUI3DManager>
{
	private GUI3D shown;

	public void ExecuteTransition(string name)
	{
		ExecuteTransition(name, null);
	}

	public void ExecuteTransition(string name, GUI3DScreenParameters parameters)
	{
		GUI3D[] screens = FindObjectsOfType<GUI3D>(true);
		GUI3D target = Array.Find(screens, s => s != this.shown && Array.IndexOf(s.transitions, name) >= 0);
		if (target == null)
		{
			Debug.LogError("No screen for the transition " + name);
			return;
		}

		foreach (GUI3D screen in screens)
			screen.gameObject.SetActive(false);
		if (this.shown != null)
			Destroy(this.shown.gameObject);

		// The copy keeps the template's name and parent, as GetActiveGUI finds screens by name.
		this.shown = (GUI3D)Instantiate(target);
		this.shown.name = target.name;
		this.shown.transform.SetParent(target.transform.parent);
		this.shown.gameObject.SetActive(true);
		this.shown.Init(parameters);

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
