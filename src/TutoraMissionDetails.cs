/*
 * Shows a second tutorial message when its button is pressed, then hides the button so the message
 * can advance only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutoraMissionDetails : MonoBehaviour
{
	public Button nextMessageBtn;
	public GUI3DText text;

	void Awake ()
	{
		this.nextMessageBtn.onClick.AddListener(this.OnNextMessage);
	}

	private void OnNextMessage()
	{
		this.text.SetTags(GUI3DLocalization.Instance.GetText("MissionDetails","MessageTutoraTrainingTxt","!BAD_TEXT"));
		this.nextMessageBtn.gameObject.SetActive(false);
	}
}
