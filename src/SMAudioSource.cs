using UnityEngine;

/// <summary>
/// Plays, from Start, the sound id its subclass gives through SoundManager as an effect following this
/// object; the sound stops when the object goes.
/// </summary>
public abstract class SMAudioSource : MonoBehaviour
{
    private SoundChannel channel;
    private SoundProp playing;

    protected abstract int getSndIdInt();

    protected virtual void Start()
    {
        channel = MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(getSndIdInt(), transform);
        playing = channel != null ? channel.PlayingSoundProp : null;
    }

    protected virtual void OnDestroy()
    {
        // The channel may play another sound by now: it is stopped only while it plays ours.
        if (channel != null && playing != null && channel.PlayingSoundProp == playing)
        {
            channel.Stop();
        }
    }
}
