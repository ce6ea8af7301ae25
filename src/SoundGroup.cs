/*
 * Owns a fixed set of SoundChannels, each on its own child GameObject, and applies group-wide
 * volume, pause, stop and fade to all of them. Play requests choose a channel through
 * GetFreeChannel: first an idle one, then one playing a reusable sound of lower priority, and
 * then, when returnSamePriority is set, one of equal priority. While the group is paused, every
 * Play returns null. Update must be called each frame so the channels advance intros, loops and
 * fades.
 */
using UnityEngine;

public class SoundGroup {

	private SoundChannel[] _channels;
	/// <summary>
	/// Set by PauseAll and cleared by ResumeAll; new playback is blocked in between.
	/// </summary>
	private bool paused;

	private float volume = 1f;

	private bool returnSamePriority;

	public SoundGroup(GameObject go, int channelsCount, bool returnSamePriority) 
	{
		_channels = new SoundChannel[channelsCount];
		
		// Create children and sound channels
		for (int i = 0; i < channelsCount; i++)
		{
			GameObject child = new GameObject("Channel " + i);
            child.transform.parent = go.transform;
            // Each child gets its own AudioSource, so each channel is positioned independently.
            _channels[i] = new SoundChannel(child.AddComponent<AudioSource>());
        }

        this.returnSamePriority = returnSamePriority;
    }
	
	public SoundChannel[] GetChannels()
	{
		return _channels;
	}
	
	public float Volume {
		get { return volume; }
		set 
		{
            volume = value;

            for (int i = 0; i < _channels.Length; i++)
            {
                // The channel applies this at once only while Playing or Paused; in other modes it
                // takes effect on the next clip.
                _channels[i].Volume = volume;
            }
		}
	}

	public void Update()
	{
		for (int i = 0; i < _channels.Length; i++)
        {
            _channels[i].Update();
        }
    }
	
	//----------------------
	// Play/Stop methods
	//----------------------
	
	public SoundChannel Play(SoundProp intro, SoundProp loop, float introOffset, SoundManagerCallback introFinishedCallback)
	{
		if (intro == null || paused)
        {
            return null;
        }

        SoundChannel sc = GetFreeChannel(intro);
        if (sc == null)
        {
            return null;
        }

        // Passing followCamera true places the sound on the main camera when one exists, and at
        // the origin otherwise.
        sc.Play(intro, loop, introOffset, introFinishedCallback, Vector3.zero, null, true);
        return sc;
    }
	
	public SoundChannel Play(SoundProp sound)
	{
		if (sound == null || paused)
        {
            return null;
        }

        SoundChannel sc = GetFreeChannel(sound);
        if (sc == null)
        {
            return null;
        }

        sc.Play(sound, null, 0, null, Vector3.zero, null, true);
        return sc;
    }
	
	public SoundChannel Play(SoundProp sound, Vector3 position)
	{
		if (sound == null || paused)
        {
            return null;
        }

        SoundChannel sc = GetFreeChannel(sound);
        if (sc == null)
        {
            return null;
        }

        // followCamera is false here, so the sound stays at the given world position.
        sc.Play(sound, null, 0, null, position, null, false);
        return sc;
    }
	
	public SoundChannel Play(SoundProp sound, Transform transformToFollow)
	{
		// A missing clip is rejected before a channel is chosen, so no channel is taken for it.
		if (sound == null || sound.GetAudioClip() == null || paused)
        {
            return null;
        }

        SoundChannel sc = GetFreeChannel(sound);
        if (sc == null)
        {
            return null;
        }

        sc.Play(sound, null, 0, null, Vector3.zero, transformToFollow, false);
        return sc;
    }
	
	public void Stop(SoundProp sound)
	{
		if (sound == null)
        {
            return;
        }

        for (int i = 0; i < _channels.Length; i++)
        {
            // Compares by reference, so every channel playing this exact SoundProp instance is
            // stopped, whether as intro or as loop.
            if (_channels[i].PlayingSoundProp == sound)
            {
                _channels[i].Stop();
            }
        }
    }
	
	public void StopAll()
	{
		for (int i = 0; i < _channels.Length; i++)
        {
            _channels[i].Stop();
        }
    }
	
	public void PauseAll()
	{
		paused = true;
		for (int i = 0; i < _channels.Length; i++)
        {
            _channels[i].Pause();
        }       
	}
	
	public void ResumeAll()
	{
		paused = false;
		for (int i = 0; i < _channels.Length; i++)
        {
            _channels[i].Resume();
        }
    }
	
	public void FadeOutAll(float time)
	{	
		for (int i = 0; i < _channels.Length; i++)
        {
            _channels[i].FadeOut(time);
        }        
	}
	
	public bool IsPlaying()
	{	
		for (int i = 0; i < _channels.Length; i++)
        {
            // Paused and fading channels also count, because only Idle channels are Available.
            if (!_channels[i].Available)
                return true;
        }

        return false;
    }
	
	public bool IsPlayingSound(SoundProp sound)
	{
		if (sound == null)
        {
            return false;
        }

        for (int i = 0; i < _channels.Length; i++)
        {
            if (_channels[i].PlayingSoundProp == sound)
            {
                return true;
            }
        }
        return false;
    }
	
	public SoundChannel GetFirstPlayingChannel()
	{
		for (int i = 0; i < _channels.Length; i++)
        {
            // Only Playing counts; paused or fading channels are skipped.
            if (_channels[i].IsPlaying)
            {
                return _channels[i];
            }
        }
        return null;
    }

	private SoundChannel GetFreeChannel(SoundProp sp)
	{
		//Check if a free channel is available
		for (int i = 0; i < _channels.Length; i++)
		{
			if (_channels[i].Available)
            {
                return _channels[i];
            }
        }

        //No free channel, check priorities		
		for (int i = 0; i < _channels.Length; i++)
		{
			// This is reached only when no channel is Idle, so each one has a PlayingSoundProp.
			// Channels are checked in index order; for example, a priority 5 request takes the
			// first reusable channel running priority 3 or lower.
			if (sp.priority > _channels[i].PlayingSoundProp.priority && _channels[i].CanBeReused)
			{				
				_channels[i].Stop();
				return _channels[i];
			}
		}

		// With returnSamePriority, a new sound can replace an equal-priority reusable one, so the
		// newer sound wins ties.
		if (returnSamePriority) {
			for (int i = 0; i < _channels.Length; i++)
			{
				if (sp.priority == _channels[i].PlayingSoundProp.priority && _channels[i].CanBeReused)
				{				
					_channels[i].Stop();
					return _channels[i];
				}
			}
		}

		//No free channel available
		return null;
	}

    /// <summary>
    /// Stops every channel but leaves the child objects in place.
    /// </summary>
    public void Clear()
    {
        StopAll();
    }
}
