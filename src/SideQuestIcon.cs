using UnityEngine;
using UnityEngine.UI;

public class SideQuestIcon : MonoBehaviour 
{
	public OscillatePosition animPos;
	public Image myImage;
	public Shadow shadow;
	public GUI3DText txt;
	float t;

	public float alphaDownDuration = 2f;
	private float alpha = 1f;

	public float delayDuration = 2f;

	/// <summary>
	/// Restarts the 2 s delay and the fade from full alpha, and turns on the icon, this script and
	/// the bob.
	/// </summary>
	public void StartAnim()
	{
		delayDuration = 2f;
		t = 0f;
		alpha = 1f;
		ApplyAlpha();
		gameObject.SetActive(true);
		this.enabled = true;
		animPos.enabled = true;
	}

	/// <summary>
	/// After the delay, fades over alphaDownDuration seconds of unscaled time. Shadow and text stay
	/// 0.04 below the image, so at t = 0.5 the image is 0.5 and they are 0.46. The script stops
	/// itself at t &gt;= 1.
	/// </summary>
	void Update()
	{
		delayDuration -= Time.unscaledDeltaTime;
		if (delayDuration <= 0f)
		{
			t += Time.unscaledDeltaTime/alphaDownDuration;
			alpha = Mathf.Lerp(1f,0f,t);
			ApplyAlpha();
			
			if (t >= 1f)
			{
				this.enabled = false;
				animPos.enabled = false;
			}  
		}
	}

	/// <summary>
	/// Gives the image the current alpha, and the shadow and text 0.04 less.
	/// </summary>
	void ApplyAlpha()
	{
		Color myColor = shadow.effectColor;
		myColor.a = alpha-0.04f;
		shadow.effectColor = myColor;
		myColor = txt.color;
		myColor.a = alpha-0.04f;
		txt.color = myColor;
		myColor = myImage.color;
		myColor.a = alpha;
		myImage.color = myColor;
	}
}
