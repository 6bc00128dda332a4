// Stand-in for the Unity engine: audio sources, clips and mixers. Nothing is heard: what plays is
// recorded (clip name and time), and a source plays for its clip's length in real (unscaled) time,
// as the engine's audio goes on whatever Time.timeScale is.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>A blank clip a second long, for placeholders.</summary>
        public AudioClip() : this("", 1f) { }

        /// <summary>Host-facing: a silent clip with a name and a length in seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        double startedAt;
        float startOffset;
        float vol = 1f;

        /// <summary>Every sound started (Play and PlayOneShot), in order: the clip's name and Time.unscaledTime then.</summary>
        public static readonly List<(string clip, float time)> Played = new List<(string clip, float time)>();

        public AudioClip clip { get; set; }

        /// <summary>From 0 to 1, as the engine clamps it.</summary>
        public float volume
        {
            get => vol;
            set => vol = Mathf.Clamp01(value);
        }

        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        float Elapsed => startOffset + (float)(Time.unscaledTimeAsDouble - startedAt);

        /// <summary>True from Play until the clip's length has run out (never, when looping); off while the source is off.</summary>
        public bool isPlaying
        {
            get
            {
                if (!playing) return false;
                if (!isActiveAndEnabled || clip == null) return false;
                if (!loop && Elapsed >= clip.length)
                {
                    playing = false;
                    startOffset = 0f;
                    return false;
                }
                return true;
            }
        }

        /// <summary>The playback position in seconds; setting it moves the position (also before Play).</summary>
        public float time
        {
            get
            {
                if (!isPlaying) return startOffset;
                float t = Elapsed;
                return loop && clip.length > 0f ? t % clip.length : t;
            }
            set
            {
                startOffset = value < 0f ? 0f : value;
                startedAt = Time.unscaledTimeAsDouble;
            }
        }

        /// <summary>Plays the clip from the current position (from the start if it was playing).</summary>
        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            if (isPlaying) startOffset = 0f;
            playing = true;
            startedAt = Time.unscaledTimeAsDouble;
            Played.Add((clip.name, Time.unscaledTime));
        }

        public void Stop()
        {
            playing = false;
            startOffset = 0f;
        }

        /// <summary>Plays a clip once over whatever plays; it leaves clip, time and isPlaying alone.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !isActiveAndEnabled) return;
            Played.Add((clip.name, Time.unscaledTime));
        }

        // The engine's disable message: a source switched off (or on an object deactivated) stops.
        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable() => Stop();
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>Sets an exposed parameter (every name is taken as exposed).</summary>
        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            return true;
        }

        /// <summary>The parameter's value; false for a name never set.</summary>
        public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
    }

    public class AudioMixerSnapshot : Object
    {
        /// <summary>Host-facing: the snapshot last transitioned to, or null.</summary>
        public static AudioMixerSnapshot active { get; private set; }

        /// <summary>Host-facing: the time the last transition was given, in seconds.</summary>
        public static float lastTransitionTime { get; private set; }

        public void TransitionTo(float timeToReach)
        {
            active = this;
            lastTransitionTime = timeToReach;
        }
    }
}
