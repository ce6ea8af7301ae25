/*
 * Tests the game's AudioManager and SoundManager against the stub engine. Each test first sets
 * volumes in the player settings or ConfigParams, then creates a manager on a new object. It then
 * advances simulated time with Host.Step or Run and reads back which child AudioSources are
 * playing, the clips they hold, their volumes and the mixer's floats. The helpers only observe:
 * Playing filters sources by name prefix, Mixer reads one mixer value, and Source finds the single
 * playing source of a clip.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class AudioTests : GameTest
{
    /// <summary>The boot scene's AudioManager, after its first frame, with the player's volumes at 0.5.</summary>
    static AudioManager MakeAudioManager(int actualLocationId)
    {
        var settings = MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings;
        settings.MusicVolume = 0.5f;
        settings.SoundVolume = 0.5f;
        settings.ActualLocationID = actualLocationId;
        var am = new GameObject("AudioManager").AddComponent<AudioManager>();
        am.Mixer = new AudioMixer();
        // Only two location tracks are given. The fallback test expects both id 0 and an id equal
        // to Locations.Count to play Location1.
        am.locationsMusic = new[] { "Location1", "Location2" }.Select(n => Resources.Load<AudioClip>("Audio/Music/" + n)).ToArray();
        Host.Step(0.05f);
        return am;
    }

    /// <summary>
    /// Inactive children are included. Results keep child order and only sources whose name starts
    /// with the prefix and that are playing; "music" and "fx" are the prefixes the tests use.
    /// </summary>
    static string[] Playing(Component owner, string prefix) =>
        owner.GetComponentsInChildren<AudioSource>(true).Where(a => a.name.StartsWith(prefix) && a.isPlaying).Select(a => a.clip.name).ToArray();

    /// <summary>
    /// The bool that GetFloat returns is ignored; only the out value is passed back.
    /// </summary>
    static float Mixer(AudioManager am, string name) { am.Mixer.GetFloat(name, out var v); return v; }

    [Fact]
    public void AudioManagerPlaysMusicSoundsAndEffects()
    {
        var am = MakeAudioManager(2);
        Assert.Equal(-45f, Mixer(am, "MusicVolume"));
        Assert.Equal(-39f, Mixer(am, "SoundVolume"));

        am.PlayMusicLocation();
        // Combo is added alongside the location track. Stopping it by name leaves Location2
        // playing, while the one-argument PlayMusic replaces the location track.
        am.PlayMusic("Combo", false, true);
        Assert.Equal(new[] { "Location2", "Combo" }, Playing(am, "music"));
        am.StopMusic("Combo");
        Assert.Equal(new[] { "Location2" }, Playing(am, "music"));
        am.PlayMusic("Location1");
        Assert.Equal(new[] { "Location1" }, Playing(am, "music"));

        am.PlaySoundButton();
        Assert.Equal(new[] { "Button" }, Playing(am, "fx"));

        am.PlayEffect("Play", new Vector3(1, 2, 3));
        // Single fails the test unless PlayEffect left exactly one AudioEffectPlayer in the scene.
        var effect = Scene.objects.Single(g => g.name == "AudioEffectPlayer");
        Assert.Equal(new Vector3(1, 2, 3), effect.transform.position);
        Assert.True(effect.GetComponent<AudioSource>().isPlaying);
        // The effect object still exists after 1.4 s and is gone by 1.6 s, so its lifetime lies
        // between the two. The asserts use the object's bool conversion, which turns false once it
        // is destroyed.
        Run(1.4f);
        Assert.True(effect);
        Run(0.2f);
        Assert.False(effect);
    }

    [Fact]
    public void AudioManagerLocationFallbackAndSoundPool()
    {
        var am = MakeAudioManager(0);
        int count = MonoBehaviorSingleton<MissionManager>.Instance.Locations.Count;
        foreach (int id in new[] { 0, count })
        {
            PlayerAccount.Instance.playerSettings.ActualLocationID = id;
            am.PlayMusicLocation();
            Assert.Equal(new[] { "Location1" }, Playing(am, "music"));
        }

        // Ten concurrent Play sounds each get their own pooled source. With all ten playing, the
        // next sound takes pool[0], as the checks below show.
        for (int i = 0; i < 10; i++) am.PlaySound("Play");
        Assert.Equal(10, Playing(am, "fx").Length);
        am.PlaySound("Button");
        var pool = am.GetComponentsInChildren<AudioSource>(true).Where(a => a.name.StartsWith("fx")).ToArray();
        Assert.Equal("Button", pool[0].clip.name);
        Assert.Equal("Play", pool[1].clip.name);

        // An unknown name only logs a warning. The pool's clips stay as they were.
        am.PlaySound("Nope");
        Assert.Contains("Warning: sound Nope not found!", Debug.logged);
        Assert.Equal("Play", pool[1].clip.name);
    }

    /// <summary>SoundManager as a scene holds it: its SoundLists for ids 0..999 and 1000..1999 on the same object.</summary>
    static SoundManager MakeSoundManager(out SoundProp[] sounds)
    {
        ConfigParams.Instance.masterVolume = 0.8f;
        ConfigParams.Instance.musicVolume = 0.5f;
        ConfigParams.Instance.fxVolume = 1f;
        // Two SoundLists sit on one object. The first gets firstIdNum 1000, so its Button is id
        // 1000; the second keeps its default and holds ids 0 to 2.
        var go = new GameObject("SoundManager", typeof(SoundList), typeof(SoundList));
        var lists = go.transform.GetComponents<SoundList>();
        lists[0].firstIdNum = 1000;
        lists[0].sounds = new[] { new SoundProp { clipPath = "Audio/Sound/Button" } };
        lists[1].sounds = sounds = new[]
        {
            new SoundProp { clipPath = "Audio/Music/Combo" },
            new SoundProp { clipPath = "Audio/Music/Location1", loop = true },
            new SoundProp { clipPath = "Audio/Sound/Play", volume = 50 },
        };
        return go.AddComponent<SoundManager>();
    }

    static AudioSource Source(SoundManager sm, string clip) =>
        sm.GetComponentsInChildren<AudioSource>(true).Single(a => a.isPlaying && a.clip.name == clip);

    [Fact]
    public void SoundManagerPlaysIntroLoopFadesAndSources()
    {
        var sm = MakeSoundManager(out var sounds);
        int intros = 0;
        // The test shows this starts with sounds[0] and switches to sounds[1] when the callback
        // fires. That happens between 1.9 s and 2.1 s, as Combo ends. The 0.4 volume matches
        // master 0.8 times music 0.5.
        var music = sm.PlayMusic(0, 1, 0, () => intros++);
        Assert.Same(sounds[0], music.PlayingSoundProp);
        Assert.Equal(0.4f, Source(sm, "Combo").volume, 4);
        Run(1.9f);
        Assert.Equal(0, intros);
        Run(0.2f);
        Assert.Equal(1, intros);
        Assert.Same(sounds[1], music.PlayingSoundProp);
        // Location1 has loop set, so it still plays 4 s later.
        Run(4f);
        Assert.True(music.IsPlaying);

        var robot = new GameObject("Robot");
        // The first step lets the component start sound id 2 on FX channel 0. A later step moves
        // that source to the robot. Its 0.4 volume matches 0.8 master times 1 fx times the prop's
        // volume of 50 out of 100.
        robot.AddComponent<SMAudioSourceGlobal>().sndId = 2;
        Host.Step(0.05f);
        Assert.Same(sounds[2], sm.GetFXGroup().GetChannels()[0].PlayingSoundProp);
        robot.transform.position = new Vector3(5, 0, 0);
        Host.Step(0.05f);
        Assert.Equal(new Vector3(5, 0, 0), Source(sm, "Play").transform.position);
        Assert.Equal(0.4f, Source(sm, "Play").volume, 4);
        Object.Destroy(robot);
        // The channel is Available right after Destroy, with no step in between.
        Assert.True(sm.GetFXGroup().GetChannels()[0].Available);

        bool faded = false;
        // With timeScale 0 the fade still advances, so it does not run on scaled time. At 0.5 s of
        // a 1 s fade the 0.4 volume is halved. After 1.05 s the callback has run, the channel is
        // free and the source has stopped.
        Time.timeScale = 0f;
        var loop = Source(sm, "Location1");
        music.FadeOut(1f, () => faded = true);
        Run(0.5f);
        Assert.Equal(0.2f, loop.volume, 2);
        Assert.False(faded);
        Run(0.55f);
        Assert.True(faded);
        Assert.True(music.Available);
        Assert.False(loop.isPlaying);
    }

    [Fact]
    public void SoundManagerPrioritiesPauseVolumesAndUnknownIds()
    {
        var sm = MakeSoundManager(out var sounds);
        var button = Resources.Load<AudioClip>("Audio/Sound/Button");
        SoundPropDynamic Dynamic(SoundPropDynamicPriority p) => new SoundPropDynamic { clip = button, priority = p };
        // Sixteen FX plays succeed and the seventeenth returns null, so the FX group has sixteen
        // channels. A LOW dynamic sound is then refused, while a HIGH one takes a busy channel.
        for (int i = 0; i < 16; i++) Assert.NotNull(sm.PlayFx(2));
        Assert.Null(sm.PlayFx(2));
        Assert.Null(sm.PlayFx(Dynamic(SoundPropDynamicPriority.LOW)));
        var high = Dynamic(SoundPropDynamicPriority.HIGH);
        Assert.Same(high.GetSoundProp(), sm.PlayFx(high).PlayingSoundProp);
        // Three GUI plays all succeed. Four music plays succeed and the fifth returns null.
        sm.PlayGui(2);
        sm.PlayGui(2);
        Assert.NotNull(sm.PlayGui(2));
        for (int i = 0; i < 4; i++) sm.PlayMusic(1);
        Assert.Null(sm.PlayMusic(1));

        // While FX are paused, even a HIGH sound gets no channel and nothing plays. After
        // resuming, every FX channel plays and a HIGH sound can take one again.
        sm.PauseAllFx();
        Assert.Null(sm.PlayFx(Dynamic(SoundPropDynamicPriority.HIGH)));
        Assert.DoesNotContain(sm.GetFXGroup().GetChannels(), c => c.IsPlaying);
        sm.ResumeAllFx();
        Assert.NotNull(sm.PlayFx(Dynamic(SoundPropDynamicPriority.HIGH)));
        Assert.All(sm.GetFXGroup().GetChannels(), c => Assert.True(c.IsPlaying));

        // Music follows master times music (0.5 × 0.5 = 0.25). FX and GUI both follow master times
        // FxVolume (0.5 × 0.2 = 0.1).
        sm.MasterVolume = 0.5f;
        sm.FxVolume = 0.2f;
        Assert.Equal(0.25f, sm.GetMusicGroup().Volume, 4);
        Assert.Equal(0.1f, sm.GetFXGroup().Volume, 4);
        Assert.Equal(0.1f, sm.GetGUIGroup().Volume, 4);

        // Id 1000 resolves to the first list's Button. Id -1, id 3 (past the second list's three
        // sounds), 1001 (past the first list's one sound) and 2000 all give null.
        Assert.Equal("Button", sm.PlayGui(1000).PlayingSoundProp.GetAudioClip().name);
        Assert.Null(sm.PlayGui(-1));
        Assert.Null(sm.PlayGui(3));
        Assert.Null(sm.PlayGui(1001));
        Assert.Null(sm.PlayGui(2000));
    }
}
