using UnityEngine;

/// <summary>
/// The effects on the character: the ball it solidifies while shooting in an enemy lane.
/// </summary>
public class CharEffects : MonoBehaviour
{
    public GameObject ballSolidify;

    public void EnableBallSolidify()
    {
        if (ballSolidify != null)
            ballSolidify.SetActive(true);
    }

    public void DisableBallSolidify()
    {
        if (ballSolidify != null)
            ballSolidify.SetActive(false);
    }
}
