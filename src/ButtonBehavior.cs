using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button's behaviour: a click on the Button of its object calls OnClick, which plays the button sound.
/// </summary>
public class ButtonBehavior : MonoBehaviour
{
	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	protected virtual void OnClick()
	{
		MonoBehaviorSingleton<AudioManager>.Instance.PlaySoundButton();
	}
}
