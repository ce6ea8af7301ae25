/*
 * Wraps one AudioSource as a channel that plays an intro clip, optionally followed by a loop clip,
 * and tracks its state in an Idle, Playing, Paused, FadingOut or FadingIn mode. Play sets up the
 * clips and the position. The owner must call Update each frame: it follows the target transform,
 * switches from intro to loop once the intro ends or passes its duration, and runs fades against
 * real time. At full level the source volume is the channel volume times the playing SoundProp's
 * volume percentage. Stop resets the channel to Idle and disables the source, which makes the
 * channel available again.
 */
using UnityEngine;

public class SoundChannel {

	private enum SoundChannelMode {
		Idle,
		Playing,
		Paused,
		FadingOut,
		FadingIn
	}

	private SoundChannelMode mode;
	/// <summary>
	/// Mode saved by Pause, so Resume can return to Playing or to a fade that was in progress.
	/// </summary>
	private SoundChannelMode modePrevPause;

	private SoundProp intro;
	private SoundManagerCallback introFinishedCallback;
	/// <summary>
	/// False until UpdatePlaying sees the intro end; while it is false, the intro callback is still
	/// pending.
	/// </summary>
	private bool introPlayed;

	private SoundProp loop;

	private SoundManagerCallback fadeCompleteCallback;
	/// <summary>
	/// Real-time start of the current fade, taken from realtimeSinceStartup, so fades are not
	/// affected by Time.timeScale.
	/// </summary>
	private float fadeInitialTime;
	private float fadeDuration;

	/// <summary>
	/// Channel volume before scaling by the SoundProp percentage; for example, 0.5 with a prop
	/// volume of 80 gives an AudioSource volume of 0.4.
	/// </summary>
	private float volume;

	private AudioSource audio;
	private Transform audioTransform;
	private SoundProp playingSoundProp;
	private Transform transformToFollow;

	public SoundChannel(AudioSource audio)
	{
		this.audio = audio;
		this.audioTransform = audio.transform;

		// The source stays disabled until PlaySoundInternal enables it, so an idle channel makes
		// no sound.
		this.audio.playOnAwake = false;
		this.audio.enabled = false;
	}

	public float Volume {
		get { return volume; }
		set 
		{
			volume = value;

			//Only adjust if playing or paused (not idle)
			if (mode == SoundChannelMode.Playing || mode == SoundChannelMode.Paused)
			{
				// Idle and fading modes are skipped. Idle has no playingSoundProp to read, and a
				// running fade drives audio.volume itself, using the new volume as its endpoint.
				audio.volume = volume * (playingSoundProp.volume / 100f);
			}
		}
	}

	public float Pitch {
		get { return audio.pitch; }
		set { audio.pitch = value; }
	}

	public float Time {
		get { return audio.time; }
		set { audio.time = value; }
	}

	public bool IsPlaying 
	{
		get { return mode == SoundChannelMode.Playing; }
	}

	public bool Available
	{
		get { return mode == SoundChannelMode.Idle; }
	}

	public bool CanBeReused
	{
		// True when nothing is assigned, or when the sound does not loop and has no pending intro
		// or fade callback. The && binds tighter than ||. A priority steal only takes such
		// channels, so loops and pending callbacks are never cut off by it.
		get { return playingSoundProp == null || !playingSoundProp.loop && introFinishedCallback == null && fadeCompleteCallback == null; }
	}

	public SoundProp PlayingSoundProp {
		get { return playingSoundProp; }
	}

	/// <summary>
	/// An invalid intro or a destroyed source leaves the channel untouched. When followCamera is
	/// set and a main camera exists, the camera transform replaces any transform passed in.
	/// </summary>
	public void Play(SoundProp intro, SoundProp loop, float introOffset, SoundManagerCallback introFinishedCallback, Vector3 position, Transform transformToFollow, bool followCamera)
	{
		//Make some checks
		if (intro == null || intro.GetAudioClip() == null)
		{
            return;
        }
		
		// Unity's overloaded bool check treats a destroyed AudioSource as false.
		if (!audio)
        {
            return;
        }

        this.loop 						= loop;

        //Follow? Position or Transform
        if (followCamera && Camera.main)
        {
            //Follow main camera
            transformToFollow = Camera.main.transform;
        }

        // The source is placed right away; after that, UpdatePlaying moves it onto the followed
        // transform each frame.
        this.transformToFollow 			= transformToFollow;
        if (transformToFollow)
        {
            audioTransform.position = transformToFollow.position;
        }
        else
        {
            audioTransform.position = position;
        }

        //Set intro and callback
        this.intro = intro;
        if (introFinishedCallback != null)
        {
            this.introFinishedCallback 	= introFinishedCallback;
        }
        else
        {
            this.introFinishedCallback 	= null;
        }

        // Resetting introPlayed makes UpdatePlaying watch this intro for its end before it starts
        // the loop.
        this.introPlayed 				= false;
        PlaySoundInternal(intro, introOffset);
        mode 							= SoundChannelMode.Playing;
    }
	
	public void Stop()
	{
		if (!audio)
        {
            return;
        }

        audio.Stop();
        // Disabling the source and clearing both callbacks leaves the channel Available and
        // CanBeReused for the group's channel search.
        audio.enabled 				= false;
        audio.clip 					= null;
        intro 						= null;
        loop 						= null;
        transformToFollow 			= null;
        playingSoundProp 			= null;

        introFinishedCallback 		= null;
        fadeCompleteCallback 		= null;

        mode 						= SoundChannelMode.Idle;
    }

	public void Pause()
	{
		if (!audio)
        {
            return;
        }
		
		// A second Pause would overwrite modePrevPause with Paused, so repeated calls are ignored.
		if (mode == SoundChannelMode.Paused || mode == SoundChannelMode.Idle)
        {
            return;
        }
		
		modePrevPause = mode;
        audio.Pause();
        mode = SoundChannelMode.Paused;
	}

	public void Resume()
	{
		// Restores the mode held before Pause, so an interrupted fade continues. fadeInitialTime
		// is left unchanged, so the time spent paused counts toward the fade duration.
		if (mode != SoundChannelMode.Paused)
        {
            return;
        }

        		
		mode = modePrevPause;
        audio.Play();
		
	}

	public void FadeOut(float time)
	{
		FadeOut(time, null);
	}

	public void FadeOut(float time, SoundManagerCallback completeCallback)
	{
		if (mode == SoundChannelMode.Idle)
        {
            return;
        }
				
		if (!audio)
        {
            return;
        }

        // The fade starts from the full channel level, even if a fade-in was under way.
        audio.volume 				= volume * (playingSoundProp.volume / 100f);
        fadeDuration 				= time;
        fadeInitialTime 			= UnityEngine.Time.realtimeSinceStartup;
        fadeCompleteCallback 		= completeCallback;
        // Clearing the intro callback means it never fires during a fade-out, even if the intro
        // ends while fading.
        introFinishedCallback 		= null;
        mode 						= SoundChannelMode.FadingOut;
    }

	public void FadeIn(float time)
	{
		FadeIn(time, null);
	}

	public void FadeIn(float time, SoundManagerCallback completeCallback)
	{
		if (mode == SoundChannelMode.Idle)
        {
            return;
        }

        if (!audio)
        {
            return;
        }

        // Starts silent; unlike FadeOut, this keeps any pending intro callback.
        audio.volume 				= 0f;
        fadeDuration 				= time;
        fadeInitialTime 			= UnityEngine.Time.realtimeSinceStartup;
        fadeCompleteCallback 		= completeCallback;
        mode 						= SoundChannelMode.FadingIn;
    }

	public void Update()
	{
		if (mode == SoundChannelMode.Idle)
        {
            return;
        }			
		
		// Paused has no case, so a paused channel neither follows its transform nor advances from
		// intro to loop.
		switch (mode)
		{
		case SoundChannelMode.Playing:
            UpdatePlaying();
			break;

		case SoundChannelMode.FadingOut:
            UpdateFadingOut();
			break;

		case SoundChannelMode.FadingIn:
            UpdateFadingIn();
			break;
		}
	}
	
	//Updating methods

	private bool UpdatePlaying()
	{
		// Returns true when the channel was stopped this frame, so the fade updates do not touch a
		// cleared channel.
		bool stopped = false;

        if (transformToFollow)
        {

            //Update position if following
            audioTransform.position = transformToFollow.position;
        }
		
		if (!introPlayed)
        {
            //Play intro. Check duration if provided, else check for finishing

            if ((intro.duration != 0 && audio.time >= intro.duration) || (!audio.isPlaying))
            {
                // The intro ends when audio.time reaches a nonzero duration, or when the source
                // stops on its own. For example, a duration of 2.5 switches after 2.5 s of a
                // longer clip; a duration of 0 plays the whole clip.
                introPlayed = true;

                //Play loop
                SoundManagerCallback callback = introFinishedCallback;
                // The callback is taken out before Stop, which would clear it, so it fires only
                // once.
                introFinishedCallback = null;
                if (loop != null)
                {
                    PlaySoundInternal(loop, 0f);
                }
                else
                {

                    //Nothing more to play, we are done
                    Stop();
                    stopped = true;
                }
                		
				//Invoke callback                
				if (callback != null)
                {
                    callback();
                }
            }

        }

        //Also need to check for loop or end, this way the loop can be interrupted
        if (!audio.isPlaying)
        {
            // Ends the channel once a clip that is not set to loop finishes; a looping clip keeps
            // isPlaying true.
            Stop();
            stopped = true;
        }

        return stopped;
    }

	private void UpdateFadingOut()
	{
        if (UpdatePlaying())
        {
            return;
        }

        // Fade progress uses real time. For example, with a 2 s fade, volume 1 and prop volume 50,
        // after 0.5 s Lerp(1, 0, 0.25) is 0.75, which times 0.5 gives 0.375.
        float dTime = UnityEngine.Time.realtimeSinceStartup - fadeInitialTime;
        if (dTime < fadeDuration)
        {
            audio.volume = Mathf.Lerp(volume, 0f, dTime / fadeDuration) * (playingSoundProp.volume / 100f);
        }
        else
        {
            audio.volume = 0f;
            // The callback is cleared before Stop and invoked after it, so it runs once, on a
            // channel that is already idle and can be reused.
            SoundManagerCallback callback = fadeCompleteCallback;
            fadeCompleteCallback = null;
            Stop();
            if (callback != null)
            {
                callback();
            }
        }
    }

	private void UpdateFadingIn()
	{
        if (UpdatePlaying())
        {
            return;
        }

        float dTime = UnityEngine.Time.realtimeSinceStartup - fadeInitialTime;
        if (dTime < fadeDuration)
        {
            audio.volume = Mathf.Lerp(0f, volume, dTime / fadeDuration) * (playingSoundProp.volume / 100f);
        }
        else
        {
            audio.volume = volume * (playingSoundProp.volume / 100f);
            // A fade-in ends back in Playing with the sound still running, whereas a fade-out
            // stops the channel.
            mode = SoundChannelMode.Playing;
            SoundManagerCallback callback = fadeCompleteCallback;
            fadeCompleteCallback = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
	
	private void PlaySoundInternal(SoundProp sp, float offset)
	{
		playingSoundProp = sp;
        // An enabled source is stopped before the clip is switched; a disabled one is enabled
        // first.
        if (audio.enabled)
        {
            audio.Stop();
        }
        else
        {
            audio.enabled = true;
        }

        //Set Audio source params
        audio.clip = sp.GetAudioClip();
        audio.loop = sp.loop;
        audio.volume = volume * (sp.volume / 100f);
        // Pitch is reset for every clip, so a Pitch set during the intro does not carry into the
        // loop.
        audio.pitch = 1F;

        audio.dopplerLevel = 0;
        audio.minDistance = sp.minDistance;
        audio.maxDistance = sp.maxDistance;
        audio.rolloffMode = sp.rollOffMode;

        //Offset
        if (offset < audio.clip.length)
        {
            // An offset at or past the clip length restarts from 0; for example, an offset of 12
            // on a 10 s clip plays from the start.
            audio.time = offset;
        }
        else
        {
            audio.time = 0;
        }

        //Play            
        audio.Play();
	}
}
