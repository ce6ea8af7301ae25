// SKELETON (temporary): compile-only declarations of the audio area; each is replaced by its real class and deleted from here.
using System;
using UnityEngine;

public class SoundProp
{
    public float volume;
    public bool loop;
    public float duration;
    public float minDistance, maxDistance;
    public AudioRolloffMode rollOffMode;
    public int priority;
    public AudioClip GetAudioClip() => throw new NotImplementedException();
}

public class SoundPropDynamic
{
    public SoundProp GetSoundProp() => throw new NotImplementedException();
}

public class SoundList : MonoBehaviour
{
    public SoundProp GetSoundProp(int id) => throw new NotImplementedException();
    public int GetFirstIdNum() => throw new NotImplementedException();
}

public abstract class SMAudioSource : MonoBehaviour
{
    protected abstract int getSndIdInt();
}

public class ConfigParams
{
    public static ConfigParams Instance => throw new NotImplementedException();
    public float masterVolume, musicVolume, fxVolume;
}
