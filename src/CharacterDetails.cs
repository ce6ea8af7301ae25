using UnityEngine;

/// <summary>
/// The character screen: shows the actual character's level and hands the character to its level-up button.
/// </summary>
public class CharacterDetails : MonoBehaviour
{
	public LevelUp levelUp;
	public GUI3DText levelText;

	private CharacterProgress character;

	void Start()
	{
		character = MonoBehaviorSingleton<PlayerAccount>.Instance.GetActualCharacter();
		levelUp.SetCharacter(character);
		ShowLevel();
	}

	/// <summary>
	/// Called by the level-up button once the character has gone up a level.
	/// </summary>
	public void LeveledUp()
	{
		ShowLevel();
	}

	private void ShowLevel()
	{
		levelText.SetTags(character.Level);
	}
}
