using System;
using UnityEngine;

/// <summary>
/// Opens the popups of the scene by name (inactive ones too).
/// </summary>
public class GUI3DPopupManager
{
	private static GUI3DPopupManager instance;

	public static GUI3DPopupManager Instance
	{
		get
		{
			if (instance == null)
				instance = new GUI3DPopupManager();
			return instance;
		}
	}

	public GUI3DPopup ShowPopup(string name, Action<GUI3DPopup, PopupResult> callback = null)
	{
		return ShowPopup(name, null, null, null, callback, null);
	}

	/// <summary>
	/// Opens the popup with its title, text and button labels (null keeps the popup's own); null when the scene
	/// has no popup of that name.
	/// </summary>
	public GUI3DPopup ShowPopup(string name, string text, string title, string button1 = null, Action<GUI3DPopup, PopupResult> callback = null, string button2 = null)
	{
		GUI3DPopup popup = GetPopup(name);
		if (popup == null)
		{
			Debug.LogError("Popup " + name + " not found");
			return null;
		}
		popup.Show(title, text, button1, button2, callback);
		return popup;
	}

	public GUI3DPopup GetPopup(string name)
	{
		foreach (GUI3DPopup popup in UnityEngine.Object.FindObjectsOfType<GUI3DPopup>(true))
		{
			if (popup.name == name)
				return popup;
		}
		return null;
	}
}
