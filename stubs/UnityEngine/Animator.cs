// Stand-in for the Unity engine: an animator holds its parameters and the state it was told to
// play. No animation runs; what was set can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object { }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>The clips the controller uses; the host's builder sets them.</summary>
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        HashSet<string> setTriggers = new HashSet<string>();
        Animator tablesOwner;

        public Animator()
        {
            tablesOwner = this;
        }

        // A copy made by Instantiate starts with the original's tables; it takes its own before use.
        Animator Own()
        {
            if (ReferenceEquals(tablesOwner, this)) return this;
            tablesOwner = this;
            bools = new Dictionary<string, bool>(bools);
            floats = new Dictionary<string, float>(floats);
            ints = new Dictionary<string, int>(ints);
            setTriggers = new HashSet<string>(setTriggers);
            return this;
        }

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetBool(string name, bool value) => Own().bools[name] = value;
        public bool GetBool(string name) => Own().bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => Own().floats[name] = value;
        public float GetFloat(string name) => Own().floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetInteger(string name, int value) => Own().ints[name] = value;
        public int GetInteger(string name) => Own().ints.TryGetValue(name, out int v) ? v : 0;

        public void SetTrigger(string name)
        {
            Own().setTriggers.Add(name);
            lastTrigger = name;
        }

        /// <summary>Clears a trigger that is set, as the engine does when a transition takes it.</summary>
        public void ResetTrigger(string name) => Own().setTriggers.Remove(name);

        /// <summary>Host-facing: the trigger set last, or null.</summary>
        public string lastTrigger { get; private set; }

        /// <summary>Host-facing: every trigger set and not reset (no state machine runs to take them).</summary>
        public IReadOnlyCollection<string> triggers => Own().setTriggers;

        /// <summary>Plays a state from a point in its cycle (normalized time: 0 start, 1 end).</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            playingState = stateName;
            playingLayer = layer;
            playingNormalizedTime = normalizedTime;
        }

        /// <summary>Host-facing: the state last played, its layer and the normalized time it started from.</summary>
        public string playingState { get; private set; }
        public int playingLayer { get; private set; }
        public float playingNormalizedTime { get; private set; }
    }
}
