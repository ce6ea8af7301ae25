using UnityEngine;

/// <summary>
/// Holds the balls in play as its children.
/// </summary>
public class BallManager : MonoBehaviorSingleton<BallManager>
{
    /// <summary>
    /// Takes every ball out of play.
    /// </summary>
    public void SetBallsOff()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
