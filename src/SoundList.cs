using UnityEngine;

/// <summary>
/// The sounds of one block of 1000 ids starting at firstIdNum (0, 1000, 2000...): id firstIdNum + i
/// is sounds[i]. SoundManager finds its lists among the components of its own object.
/// </summary>
public class SoundList : MonoBehaviour
{
    public int firstIdNum;
    public SoundProp[] sounds = new SoundProp[0];

    public int GetFirstIdNum()
    {
        return firstIdNum;
    }

    /// <summary>
    /// Null for an id outside this list's sounds.
    /// </summary>
    public SoundProp GetSoundProp(int id)
    {
        int index = id - firstIdNum;
        if (index < 0 || index >= sounds.Length)
        {
            return null;
        }
        return sounds[index];
    }
}
