using UnityEngine;

/// <summary>
/// The character's visible skin. It blinks (shown and hidden by turns) while blinkTime lasts, as a
/// dead character does; ResetBlink stops that and shows it.
/// </summary>
public class CharSkin : MonoBehaviour
{
    public GameObject skin;
    public float blinkTime = 0f;
    public float blinkInterval = 0.1f;

    private float sinceToggle;

    void Update()
    {
        if (blinkTime <= 0f || skin == null)
            return;
        blinkTime -= Time.deltaTime;
        sinceToggle += Time.deltaTime;
        if (blinkTime <= 0f)
            ResetBlink();
        else if (sinceToggle >= blinkInterval)
        {
            sinceToggle = 0f;
            skin.SetActive(!skin.activeSelf);
        }
    }

    public void ResetBlink()
    {
        blinkTime = 0f;
        sinceToggle = 0f;
        if (skin != null)
            skin.SetActive(true);
    }
}
