/*
 * Singleton that builds three SoundGroups as child objects (music with 4 channels, FX with 16, GUI
 * with 2) and routes play, stop and query calls to them, either by id or by SoundPropDynamic.
 * Integer ids are resolved through SoundList components on the same object, one list per block of
 * 1000 ids. Each group volume is the ConfigParams master volume times the music or FX volume, with
 * GUI sharing the FX setting, and it is reapplied whenever one of those properties is set. Update
 * drives all groups each frame, and most public calls return null, false or nothing once Destroyed
 * is set.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class SoundManager : MonoBehaviorSingleton<SoundManager>
{
    /// <summary>
    /// Channel counts per group; each channel is a child object with its own AudioSource.
    /// </summary>
    private const int GUI_CHANNELS = 2;
    private const int MUSIC_CHANNELS = 4;
    private const int FX_CHANNELS = 16;

    //--------------------------------------------------
    // Vars
    //--------------------------------------------------	
    private SoundGroup fxGroup;
    private SoundGroup musicGroup;
    private SoundGroup guiGroup;
	/// <summary>
	/// Indexed by id block: slot n holds the list whose first id lies in n*1000 to n*1000+999.
	/// </summary>
	private SoundList[] _soundLists;
    
    protected override void Initialize()
    {
        
		setToNullAfterDestroy = false;
		
		// The sound lists must be loaded before GetSoundProp can resolve any id.
		_soundLists = GetSoundList();
            
        // Music and GUI allow equal-priority replacement; FX only replaces sounds of strictly
        // lower priority.
        musicGroup = CreateGroup("Music", MUSIC_CHANNELS, true);
        fxGroup = CreateGroup("FX", FX_CHANNELS, false);
        guiGroup = CreateGroup("GUI", GUI_CHANNELS, true);
        
        //Init master volume
        MasterVolume = ConfigParams.Instance.masterVolume;
        MusicVolume = ConfigParams.Instance.musicVolume;
        FxVolume = ConfigParams.Instance.fxVolume;
        
        // Sets the group volumes directly from the stored config values, the same products the
        // property setters above compute.
        musicGroup.Volume = ConfigParams.Instance.musicVolume * ConfigParams.Instance.masterVolume;
        fxGroup.Volume = ConfigParams.Instance.fxVolume * ConfigParams.Instance.masterVolume;
        guiGroup.Volume = ConfigParams.Instance.fxVolume * ConfigParams.Instance.masterVolume;
        
    }

    
    //--------------------------------------------------
    // Getters & Setters
    //--------------------------------------------------	

    public SoundGroup GetFXGroup()
    {
        return fxGroup;
    }

    public SoundGroup GetMusicGroup()
    {
        return musicGroup;
    }

    public SoundGroup GetGUIGroup()
    {
        return guiGroup;
    }
    
    //--------------------------------------------------
    // Methods
    //--------------------------------------------------	


    private SoundGroup CreateGroup(string id, int channels, bool returnSamePriority)
    {
        // The group's GameObject is parented to the manager, so its channel children sit under the
        // manager as well.
        return new SoundGroup(new GameObject(id) { transform = { parent = this.gameObject.transform } }, channels, returnSamePriority);
    }
    
    protected override void Destroy()
    {
        // Each group is stopped before it is dropped, so no channel keeps playing.
        if (fxGroup != null)
            fxGroup.Clear();
        fxGroup = null;

        if (musicGroup != null)
            musicGroup.Clear();
        musicGroup = null;

        if (guiGroup != null)
            guiGroup.Clear();
        guiGroup = null;

        _soundLists = null;

    }

    public void Update()
    {

        if (Destroyed) return;
		
		// Every group must be updated each frame for intro-to-loop switches, fades and end
		// detection to happen.
		fxGroup.Update();
        musicGroup.Update();
        guiGroup.Update();
    }

    public float MasterVolume
    {
        get { return ConfigParams.Instance.masterVolume; }
        set
        {
            // The value is stored in ConfigParams even when Destroyed is set; only the group
            // update is skipped.
            ConfigParams.Instance.masterVolume = value;
            if (!Destroyed)
            {
                musicGroup.Volume = ConfigParams.Instance.musicVolume * value;
                fxGroup.Volume = ConfigParams.Instance.fxVolume * value;
                // GUI uses the FX volume; for example, master 0.5 and fx 0.8 give both the FX and
                // GUI groups 0.4.
                guiGroup.Volume = ConfigParams.Instance.fxVolume * value;
            }
        }
    }
    
    public float MusicVolume
    {
		get {return ConfigParams.Instance.musicVolume;}
		set 
		{
			ConfigParams.Instance.musicVolume = value;
			if (!Destroyed)
			{
				musicGroup.Volume = (value * MasterVolume);
			}
		}
	}

	public float FxVolume
	{
		get {return ConfigParams.Instance.fxVolume;}
		set {
			ConfigParams.Instance.fxVolume = value;
			if (!Destroyed)
			{
				fxGroup.Volume = (value * MasterVolume);
				guiGroup.Volume = (value * MasterVolume);
			}
		}
	}

    private SoundProp GetSoundProp(int sndId)
    {
        // Negative ids map to no sound; PlayMusic passes -1 as the loop id to mean an intro only.
        if (sndId < 0)
        {
            return null;
        }

        if (_soundLists == null)
        {
            return null;
        }
        
		// Each SoundList covers a block of 1000 ids; for example, id 2345 gives index 2 and is
		// looked up in that slot's list.
		int index = (int)(((float)sndId) / 1000);

        if (index < _soundLists.Length)
        {
            return _soundLists[index].GetSoundProp(sndId);
        }
        return null;
    }

    // Music methods

    public SoundChannel PlayMusic(int musicId, float musicOffset = 0, SoundManagerCallback introFinishedCallback = null)
    {
        if (Destroyed)
            return null;

        // The single track is passed as the intro with loop -1, so whether it repeats depends on
        // that SoundProp's own loop flag.
        return PlayMusic(musicId, -1, musicOffset, introFinishedCallback);
    }

    public SoundChannel PlayMusic(int introId, int loopId, float introOffset = 0, SoundManagerCallback introFinishedCallback = null)
    {
        if (Destroyed)
            return null;

        // An unknown intro id resolves to null, which makes the group return null.
        return musicGroup.Play(GetSoundProp(introId), GetSoundProp(loopId), introOffset, introFinishedCallback);
    }

    public SoundChannel PlayMusic(SoundPropDynamic soundPropDynamicMusic, float musicOffset = 0, SoundManagerCallback introFinishedCallback = null)
    {
        if (Destroyed || soundPropDynamicMusic == null)
            return null;

        return PlayMusic(soundPropDynamicMusic, null, musicOffset, introFinishedCallback);
    }

    public SoundChannel PlayMusic(SoundPropDynamic soundPropDynamicMusic, SoundPropDynamic soundPropDynamicLoop, float introOffset = 0, SoundManagerCallback introFinishedCallback = null)
    {
        if (Destroyed || soundPropDynamicMusic == null)
            return null;

        return musicGroup.Play(soundPropDynamicMusic.GetSoundProp(), soundPropDynamicLoop != null ? soundPropDynamicLoop.GetSoundProp() : null, introOffset, introFinishedCallback);
    }

    public void StopMusic()
    {
        if (Destroyed)
            return;

        musicGroup.StopAll();
    }

    public bool IsPlayingMusic()
    {
        if (Destroyed)
            return false;

        return musicGroup.IsPlaying();
    }

    public SoundChannel GetPlayingChannelMusic()
    {
        if (Destroyed)
            return null;

        // Returns null while the music is paused or fading, since only Playing channels are
        // reported.
        return musicGroup.GetFirstPlayingChannel();
    }

    public void FadeOutMusic(float time)
    {
        if (Destroyed)
            return;

        // Every music channel fades, including ones already fading; each stops when its fade
        // finishes.
        musicGroup.FadeOutAll(time);
    }

    // Fx methods

    public SoundChannel PlayFx<T>(T sndId)
    {
        if (Destroyed)
            return null;

        // The generic overloads convert the id with Convert.ToInt32, so enum values or other
        // numeric types can be passed.
        return PlayFx(System.Convert.ToInt32(sndId));
    }
    public SoundChannel PlayRandomFx<T>(T[] sndId)
    {
        if (Destroyed)
            return null;
        
        // The integer Random.Range excludes its upper bound, so any element can be picked; an
        // empty array has no valid index.
        T item = sndId[Random.Range(0, sndId.Length)];
        return this.PlayFx<T>(item);
    }
    public SoundChannel PlayRandomFx<T>(T[] sndId, Vector3 position)
    {
        if (Destroyed)
            return null;

        T item = sndId[Random.Range(0, sndId.Length)];
        return this.PlayFx<T>(item, position);
    }
    public SoundChannel PlayFx(int sndId)
    {
        if (Destroyed)
            return null;

        return fxGroup.Play(GetSoundProp(sndId));
    }

    public SoundChannel PlayFx<T>(T sndId, Vector3 position)
    {
        if (Destroyed)
            return null;

        return PlayFx(System.Convert.ToInt32(sndId), position);
    }

    public SoundChannel PlayFx(int sndId, Vector3 position)
    {
        if (Destroyed)
            return null;

        return fxGroup.Play(GetSoundProp(sndId), position);
    }

    public SoundChannel PlayFx<T>(T sndId, Transform transformToFollow)
    {
        if (Destroyed)
            return null;

        return PlayFx(System.Convert.ToInt32(sndId), transformToFollow);
    }

    public SoundChannel PlayFx(int sndId, Transform transformToFollow)
    {
        if (Destroyed)
            return null;

        return fxGroup.Play(GetSoundProp(sndId), transformToFollow);
    }

    public SoundChannel PlayFx(SoundPropDynamic soundPropDynamic)
    {
        if (Destroyed || soundPropDynamic == null)
            return null;

        // SoundPropDynamic supplies its own SoundProp, which bypasses the id lookup and the sound
        // lists.
        return fxGroup.Play(soundPropDynamic.GetSoundProp());
    }

    public SoundChannel PlayFx(SoundPropDynamic soundPropDynamic, Transform transformToFollow)
    {
        if (Destroyed || soundPropDynamic == null)
            return null;

        return fxGroup.Play(soundPropDynamic.GetSoundProp(), transformToFollow);
    }

    public SoundChannel PlayFx(SoundPropDynamic soundPropDynamic, Vector3 position)
    {
        if (Destroyed || soundPropDynamic == null)
            return null;

        return fxGroup.Play(soundPropDynamic.GetSoundProp(), position);
    }

    public bool IsPlayingFx<T>(T sndId)
    {
        if (Destroyed)
            return false;

        return IsPlayingFx(System.Convert.ToInt32(sndId));
    }

    public bool IsPlayingFx(int sndId)
    {
        if (Destroyed)
            return false;

        // An unknown id resolves to null, for which IsPlayingSound returns false.
        return fxGroup.IsPlayingSound(GetSoundProp(sndId));
    }

    public void StopFx<T>(T sndId)
    {
        if (Destroyed)
            return;

        StopFx(System.Convert.ToInt32(sndId));
    }

    public void StopFx(int sndId)
    {
        if (Destroyed)
            return;

        // An unknown id resolves to null, which Stop ignores.
        fxGroup.Stop(GetSoundProp(sndId));
    }

    public void PauseAllFx()
    {
        // While paused, the FX group rejects every new PlayFx call until ResumeAllFx.
        fxGroup.PauseAll();
    }

    public void ResumeAllFx()
    {
        fxGroup.ResumeAll();
    }

    // Gui methods

    public SoundChannel PlayGui<T>(T sndId)
    {
        if (Destroyed)
            return null;

        return PlayGui(System.Convert.ToInt32(sndId));
    }

    public SoundChannel PlayGui(int sndId)
    {
        if (Destroyed)
            return null;

        // GUI sounds follow the camera like unpositioned FX, but they play in a separate
        // two-channel group, so FX requests never take their channels.
        return guiGroup.Play(GetSoundProp(sndId));
    }

    public SoundChannel PlayGui(SoundPropDynamic soundPropDynamic)
    {
        if (Destroyed || soundPropDynamic == null)
            return null;
        return guiGroup.Play(soundPropDynamic.GetSoundProp());
    }

    // Global

    public void StopAll()
    {
        if (Destroyed)
            return;

        fxGroup.StopAll();
        // Channels stop at once, skipping any fades; Stop clears pending callbacks without
        // invoking them.
        musicGroup.StopAll();
        guiGroup.StopAll();
    }

    public SoundList[] GetSoundList()
    {
        if (Destroyed)
            return null;

        if (_soundLists == null)
        {
            // Reads every SoundList on the manager's object and stores each in the slot given by
            // its first id divided by 1000. For example, a list whose first id is 3000 goes to
            // slot 3, so slots follow id blocks rather than component order.
            SoundList[] components = Instance.GetComponents<SoundList>();
            if (components != null)
            {
                _soundLists = new SoundList[components.Length];
                foreach (SoundList it in components)
                {
					int index = (int)(((float)it.GetFirstIdNum()) / 1000);
                    _soundLists[index] = it;
                }
            }
            else
            {
                Debug.LogError("No sound lists found!");
            }
        }

        return _soundLists;
    }

    public bool IsSoundListActive(string name)
    {
        if (Destroyed) return false;

        if (_soundLists == null)
            return false;

        for (int i = 0; i < _soundLists.Length; i++)
        {
            // Matches on the runtime class name of each list.
            if (_soundLists[i].GetType().Name == name)
                return true;
        }
        return false;
    }
    
}
