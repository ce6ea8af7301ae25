using UnityEngine;

/// <summary>
/// A character's card: name and level, and a layout for the mission it is shown for (main quest with the level
/// it needs, side quest with the character it needs, or normal).
/// </summary>
public class Card : MonoBehaviour
{
	public GUI3DText nameText;
	public GUI3DText levelText;
	public GameObject newBadge;
	public GUI3DLayout layout;
	public GUI3DText requirementText;
	public GameObject lockedMark;

	/// <summary>
	/// The screen the card is shown in.
	/// </summary>
	public ScreenMode mode;

	/// <summary>
	/// Shows the character; showNew shows the badge of a card not seen yet.
	/// </summary>
	public void SetData(CharacterProgress character, ScreenMode mode, bool showNew)
	{
		this.mode = mode;
		string type = ((MessiTypes)character.Id).ToString();
		nameText.SetTags(GUI3DLocalization.Instance.GetText("CharacterNames", type, type));
		levelText.SetTags(character.Level);
		newBadge.SetActive(showNew && character.NewCard);
	}

	/// <summary>
	/// The card is locked when the character's level is below minLevel.
	/// </summary>
	public void MainQuest(bool canPlay, int minLevel)
	{
		layout.LoadFromLayout("MainQuest");
		requirementText.SetTags(minLevel);
		lockedMark.SetActive(!canPlay);
	}

	/// <summary>
	/// jalbetiaId is the character the side quest needs, or -1 when this one can play it.
	/// </summary>
	public void SideQuest(int jalbetiaId)
	{
		layout.LoadFromLayout("SideQuest");
		string needed = jalbetiaId == -1 ? string.Empty : ((MessiTypes)jalbetiaId).ToString();
		requirementText.SetTags(GUI3DLocalization.Instance.GetText("CharacterNames", needed, needed));
		lockedMark.SetActive(jalbetiaId != -1);
	}

	public void NormalLayout()
	{
		layout.LoadFromLayout("Normal");
		lockedMark.SetActive(false);
	}
}
