using UnityEngine;

/// <summary>
/// A label whose text is the localized text uniqueId of section customXML, with the tags set by SetTags put in
/// its {0}, {1}... places. Without a uniqueId it shows the tags alone.
/// </summary>
public class GUI3DText : MonoBehaviour
{
	public string uniqueId;
	public string customXML;
	public Color color = Color.white;

	/// <summary>
	/// What the label shows.
	/// </summary>
	public string text = string.Empty;

	private string localizedText;
	private object[] tags = new object[0];

	void Start()
	{
		if (localizedText == null)
			RefreshText();
	}

	/// <summary>
	/// Reads the text of uniqueId again (after uniqueId or customXML changed) and keeps the tags.
	/// </summary>
	public void RefreshText()
	{
		localizedText = string.IsNullOrEmpty(uniqueId) ? string.Empty : GUI3DLocalization.Instance.GetText(customXML, uniqueId, "!" + uniqueId);
		ShowText();
	}

	public void SetTags(params object[] tags)
	{
		this.tags = tags;
		if (localizedText == null)
			RefreshText();
		else
			ShowText();
	}

	private void ShowText()
	{
		if (string.IsNullOrEmpty(uniqueId))
			text = string.Join(" ", tags);
		else
			text = tags.Length > 0 ? string.Format(localizedText, tags) : localizedText;
	}
}
