using UnityEngine;

/// <summary>
/// A sound made in code rather than listed in a SoundList: a clip, its volume in percent, loop and a
/// priority on the SoundPropDynamicPriority scale. GetSoundProp always gives the same SoundProp, so
/// the channel playing it can be found and stopped by it.
/// </summary>
public class SoundPropDynamic
{
    public AudioClip clip;
    public float volume = 100f;
    public bool loop;
    public SoundPropDynamicPriority priority;

    private SoundProp soundProp;

    public SoundProp GetSoundProp()
    {
        if (soundProp == null)
        {
            soundProp = new SoundProp();
        }
        soundProp.clip = clip;
        soundProp.volume = volume;
        soundProp.loop = loop;
        soundProp.priority = (int)priority;
        return soundProp;
    }
}
