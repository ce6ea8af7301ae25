// Stand-in for the engine (Unity): audio clips, sources that play by the clock, and the mixer. No sound is made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public enum AudioRolloffMode { Logarithmic }

    public class AudioSource : Behaviour
    {
        AudioClip source;
        /// <summary>A new clip stops the source and rewinds it.</summary>
        public AudioClip clip { get => source; set { if (value != source) { isPlaying = false; time = 0; } source = value; } }
        public float spatialBlend { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float time { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>Plays from time: the start after Stop or the clip's end, where it was after Pause, or where time was set.</summary>
        public void Play() { if (clip == null) return; isPlaying = true; }
        public void Stop() { isPlaying = false; time = 0; }
        public void Pause() => isPlaying = false;

        /// <summary>The clock: time advances while playing, and the clip ends at its length unless it loops.</summary>
        void Update()
        {
            if (!isPlaying || clip == null) return;
            time += Time.deltaTime * pitch;
            if (time < clip.length) return;
            if (loop && clip.length > 0) time %= clip.length;
            else { isPlaying = false; time = 0; }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    /// <summary>Keeps the exposed values it is given.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
