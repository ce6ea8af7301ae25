using UnityEngine;

/// <summary>
/// One sound of a SoundList: its clip (loaded from Resources by clipPath on first use), volume in
/// percent, loop, duration (0 = the clip's own length), 3D distances, roll-off and priority (a larger
/// value wins a busy channel).
/// </summary>
[System.Serializable]
public class SoundProp
{
    public string clipPath;
    public AudioClip clip;
    public float volume = 100f;
    public bool loop;
    public float duration;
    public float minDistance = 1f;
    public float maxDistance = 500f;
    public AudioRolloffMode rollOffMode;
    public int priority;

    public AudioClip GetAudioClip()
    {
        if (clip == null && !string.IsNullOrEmpty(clipPath))
        {
            clip = Resources.Load<AudioClip>(clipPath);
        }
        return clip;
    }
}
