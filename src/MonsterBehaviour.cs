using UnityEngine;

/// <summary>
/// A monster placed in a chunk (ChunkItemRoot lists them per lane).
/// </summary>
public class MonsterBehaviour : MonoBehaviour
{
    /// <summary>
    /// Brings a monster that was taken back for a restart of the chunk.
    /// </summary>
    public void Reset()
    {
        gameObject.SetActive(true);
    }
}
