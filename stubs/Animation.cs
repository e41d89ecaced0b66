// Stand-in for UnityEngine's animation: legacy Animation plays one clip at a time for its length
// (over its speed); Animator keeps parameters, speed and its current state, which Play moves, in
// place of the controller asset that is not written here.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1f;
        internal AnimationClip clip;
        internal float time;
    }

    public class Animation : Component
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };

        /// <summary>
        /// fadeLength is ignored and the switch is immediate, unlike Unity, which blends into the
        /// clip over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            if (!states.TryGetValue(animation, out AnimationState state))
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return;
            }
            playing = animation;
            state.time = 0f;
        }

        public bool IsPlaying(string name) => playing == name;

        public void Stop() => playing = null;

        internal void advance(float delta_time)
        {
            if (playing != null)
            {
                AnimationState state = states[playing];
                state.time += delta_time * state.speed;
                if (state.time >= state.clip.length)
                {
                    playing = null;
                }
            }
        }

        internal override Component copy()
        {
            Animation copy = (Animation)base.copy();
            copy.states = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> pair in states)
            {
                copy.states[pair.Key] = new AnimationState { clip = pair.Value.clip, speed = pair.Value.speed };
            }
            return copy;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        /// <summary>
        /// Matches only the plain state name, unlike Unity, which also accepts the layer-qualified
        /// path; the stub keeps one state and ignores layerIndex.
        /// </summary>
        public bool IsName(string name) => name == state;
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        string state = "";
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;

        /// <summary>
        /// Moves to a state, as the controller's transitions would.
        /// </summary>
        public void Play(string stateName) => state = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        internal override Component copy()
        {
            Animator copy = (Animator)base.copy();
            copy.bools = new Dictionary<string, bool>(bools);
            copy.floats = new Dictionary<string, float>(floats);
            return copy;
        }
    }
}
