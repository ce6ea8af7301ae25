/*
 * Plays the game's music and sound effects through Unity audio sources routed into mixer groups,
 * with clips loaded from Resources and looked up by clip name. Initialize fills the music and
 * sound dictionaries and builds a fixed pool of ten 2D sources for sounds, while each music track
 * gets its own GameObject that PlayMusic creates and that the stop methods destroy.
 * musicAudioSource and playingMusic must change together so that name lookups match live sources.
 * Start then applies the player's saved volumes, which CalculateVolume maps linearly onto exposed
 * mixer parameters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviorSingleton<AudioManager>
{
    /// <summary>
    /// Indexed by location ID minus one, so element 0 is the music for location 1.
    /// </summary>
    public AudioClip[] locationsMusic;
    private const int soundAudioSourceCount = 10;
    public AudioMixer Mixer;
    public AudioMixerGroup musicGroup;
    public AudioMixerGroup fxGroup;
    public AudioMixerGroup soundGroup;
    List<AudioSource> musicAudioSource = new List<AudioSource>();
    Dictionary<string, AudioClip> music = new Dictionary<string, AudioClip>();
    AudioSource[] soundAudioSource;
    Dictionary<string, AudioClip> sound = new Dictionary<string, AudioClip>();
    private Dictionary<string,AudioSource> playingMusic = new Dictionary<string, AudioSource>();
    /// <summary>
    /// Lower and upper bounds that CalculateVolume maps a volume of 0 and 1 onto.
    /// </summary>
    float musicMax = -10f;
    float musicMin = -80f;
    float soundMax = 2f;
    float soundMin = -80f;
    /// <summary>
    /// Index of the pool slot the next sound will use, cycling from 0 to 9.
    /// </summary>
    int soundId = 0;
    protected override void Initialize()
    {
        base.Initialize();

        // This first source gets no clip, and a default PlayMusic call destroys it with the
        // others.
        CreateAudioSourceMusic();

        //carico la musica
        AudioClip[] clips = Resources.LoadAll<AudioClip>("Audio/Music/");
        if (clips != null)
        {
            foreach (var item in clips)
            {
                // A later clip with the same name replaces an earlier one.
                music[item.name] = item;
            }
        }

        //creo una pool di audiosource per poter riprodurre piu' suoni assieme
        soundAudioSource = new AudioSource[soundAudioSourceCount];
        // With ten sources, at most ten pooled sounds play at once; the eleventh overwrites the
        // oldest slot.
        for (int i = 0; i < soundAudioSourceCount; i++)
        {
            var obj = new GameObject("fxAudioSrc" + (i + 1));
            obj.transform.parent = transform;
            soundAudioSource[i] = obj.AddComponent<AudioSource>();
            soundAudioSource[i].spatialBlend = 0f;
            soundAudioSource[i].outputAudioMixerGroup = soundGroup;

        }

        //carico gli effetti sonori
        clips = Resources.LoadAll<AudioClip>("Audio/Sound");
        if (clips != null)
        {
            foreach (var item in clips)
            {
                sound[item.name] = item;
            }
        }
    }

    protected void Start()
    {
        // Reads the saved settings, so PlayerAccount.Instance must already exist here.
        SetSoundVolume(PlayerAccount.Instance.playerSettings.SoundVolume);
        SetMusicVolume(PlayerAccount.Instance.playerSettings.MusicVolume);
    }

    void CreateAudioSourceMusic()
    {
        var obj = new GameObject("musicAudioSrc" + (musicAudioSource.Count + 1));
        obj.transform.parent = transform;
        musicAudioSource.Add(obj.AddComponent<AudioSource>());
        musicAudioSource[musicAudioSource.Count - 1].spatialBlend = 0f;
        musicAudioSource[musicAudioSource.Count - 1].outputAudioMixerGroup = musicGroup;
        musicAudioSource[musicAudioSource.Count - 1].playOnAwake = false;
    }

    public void PlayMusic(string name, bool cancelOthers = true, bool loop = true)
    {

        if (cancelOthers == true)
        {
            foreach (var item in musicAudioSource)
            {
                item.Stop();
                Destroy(item.gameObject);
            }
            musicAudioSource.Clear();
            playingMusic.Clear();
        }
        CreateAudioSourceMusic();
        int newest = musicAudioSource.Count - 1;
        // Throws KeyNotFoundException if no music clip has this name.
        musicAudioSource[newest].clip = music[name];
        musicAudioSource[newest].loop = loop;
        musicAudioSource[newest].Play();
        // Playing the same name twice with cancelOthers false leaves both sources playing, but the
        // dictionary keeps only the newer one.
        if (playingMusic.ContainsKey(name)) {
            playingMusic[name]=musicAudioSource[newest];
        } else {
            playingMusic.Add(name, musicAudioSource[newest]);
        }
    }

    public void StopMusic()
    {
        foreach (var item in musicAudioSource)
        {
            item.Stop();
            Destroy(item.gameObject);
        }
        musicAudioSource.Clear();
        playingMusic.Clear();
    }

    public void StopMusic(string name) {
        foreach (var item in musicAudioSource) {
            // The break is needed because the list has just been changed during the foreach; only
            // the first source with this clip is stopped.
            if (item.clip.name == name) {
                item.Stop();
                Destroy(item.gameObject);
                musicAudioSource.Remove(item);
                playingMusic.Remove(name);
                break;
            }
        }
    }
    public void PauseAllMusic()
    {
        foreach (var item in musicAudioSource)
        {
            item.Pause();           
        }
    }
    public void UnPauseAllMusic()
    {
        foreach (var item in musicAudioSource)
        {
            item.Play();
        }
    }
    public void PlayMusicLocation()
    {
        string musicToPlay = string.Empty;
        int currentMusicID = PlayerAccount.Instance.playerSettings.ActualLocationID;
        // An ID of 0 or one past the last valid index falls back to 1, so locationsMusic[0] plays;
        // an ID of 3 within range plays locationsMusic[2].
        if (currentMusicID <= 0 || currentMusicID > MissionManager.Instance.Locations.Count - 1)
        {
            currentMusicID = 1;
        }
        musicToPlay = locationsMusic[currentMusicID-1].name;
        PlayMusic(musicToPlay);
    }
    public void SetMasterVolume(float volume)
    {
        // Uses the music bounds, so master shares the -80 to -10 range.
        Mixer.SetFloat("MasterVolume", CalculateVolume(volume, musicMax, musicMin));
    }

    public void SetMusicVolume(float volume)
    {
        Mixer.SetFloat("MusicVolume", CalculateVolume(volume, musicMax, musicMin));
    }

    public void SetSoundVolume(float volume)
    {
        Mixer.SetFloat("SoundVolume", CalculateVolume(volume, soundMax, soundMin));
    }

    private float CalculateVolume(float vol, float max, float min)
    {
        // For music, the range is 70, so a volume of 0.5 gives 35 + (-80) = -45, and a volume of 1
        // gives -10.
        float range = (max - min) / 1;
        return ((range * vol) + min);

    }

    public void PlaySound(string name, bool loop = false)
    {
        if (sound.ContainsKey(name))
        {
            soundAudioSource[soundId].clip = sound[name];
            soundAudioSource[soundId].loop = loop;
            soundAudioSource[soundId].Play();
            soundId++;

            // Wraps to slot 0 after slot 9.
            if (soundId >= soundAudioSource.Length)
                soundId = 0;
        }
        else
        {
            Debug.LogWarning("sound " + name + " not found!");
        }
    }

    public void PlayEffect(string name, Vector3 pos, bool loop = false)
    {
        // Each effect gets its own positioned object instead of a pooled source.
        var g = new GameObject("AudioEffectPlayer", new System.Type[] { typeof(AudioSource) });
        g.transform.position = pos;
        var a = g.GetComponent<AudioSource>();
        a.outputAudioMixerGroup = fxGroup;
        // A value near 1 makes the effect almost fully 3D, so distance from the listener affects
        // it.
        a.spatialBlend = 0.9f;
        // Unlike PlaySound, a missing name throws here instead of logging a warning.
        a.clip = sound[name];
        a.loop = loop;
        a.Play();
        // The object is removed after one clip length, which also ends a looping effect.
        Destroy(g, sound[name].length);
    }

    public void PlaySoundButton()
    {
        string name = "Button";
        // A missing Button clip is skipped without a warning.
        if (sound.ContainsKey(name))
        {
            soundAudioSource[soundId].clip = sound[name];
            soundAudioSource[soundId].loop = false;
            soundAudioSource[soundId].Play();
            soundId++;

            if (soundId >= soundAudioSource.Length)
                soundId = 0;
        }
    }
}
