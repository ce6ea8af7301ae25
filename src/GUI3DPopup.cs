using System;
using UnityEngine;

/// <summary>
/// A popup of the scene, found by its object's name. Its buttons close it with their result, which goes to the
/// callback of the one who opened it.
/// </summary>
public class GUI3DPopup : MonoBehaviour
{
	public GUI3DText titleText;
	public GUI3DText messageText;
	public GUI3DText button1Text;
	public GUI3DText button2Text;

	private Action<GUI3DPopup, PopupResult> callback;

	/// <summary>
	/// Opens the popup. A null text keeps the popup's own.
	/// </summary>
	public void Show(string title, string text, string button1, string button2, Action<GUI3DPopup, PopupResult> callback)
	{
		this.callback = callback;
		SetText(titleText, title);
		SetText(messageText, text);
		SetText(button1Text, button1);
		SetText(button2Text, button2);
		gameObject.SetActive(true);
	}

	public bool IsOpen
	{
		get { return gameObject.activeSelf; }
	}

	/// <summary>
	/// Closes the popup (destroyed, or hidden to be opened again) and hands the result to the callback.
	/// </summary>
	public void Close(PopupResult result, bool destroy)
	{
		Action<GUI3DPopup, PopupResult> closed = callback;
		callback = null;
		gameObject.SetActive(false);
		if (destroy)
			Destroy(gameObject);
		if (closed != null)
			closed(this, result);
	}

	private static void SetText(GUI3DText label, string value)
	{
		if (label != null && value != null)
		{
			label.uniqueId = null;
			label.SetTags(value);
		}
	}
}
