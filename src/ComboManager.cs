using UnityEngine;

/// <summary>
/// Counts the enemies taken in a row (each within RowTime of the one before); from ComboLength on, each one
/// starts or extends the combo through a StartComboEvent.
/// </summary>
public class ComboManager : MonoBehaviorSingleton<ComboManager>
{
    public int ComboLength = 3;
    public float RowTime = 2f;

    private int row;
    private float lastTaken;

    /// <summary>
    /// An attack took an enemy: it counts as a monssi of the run and in the row.
    /// </summary>
    public void EnemyTaken()
    {
        MonoBehaviorSingleton<ScoreManager>.Instance.CollectMonssi();
        if (Time.time - lastTaken > RowTime)
            row = 0;
        lastTaken = Time.time;
        if (++row >= ComboLength)
            GameEventDispatcher.Dispatch(this, new StartComboEvent());
    }

    /// <summary>
    /// The combo ended; the next row starts from none.
    /// </summary>
    public void Restart()
    {
        row = 0;
    }

    public void Reset()
    {
        row = 0;
    }
}
