// Stand-in for Unity's Animator, Animation, AnimationClip, AnimationState, AnimatorStateInfo, AnimatorClipInfo and
// RuntimeAnimatorController: parameters are stored, every state and clip lasts 1 s, nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        /// <summary>
        /// The trigger stays true here; Unity resets a trigger once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new[] { new AnimatorClipInfo { clip = new AnimationClip() } };
    }

    public struct AnimatorStateInfo
    {
        public float length => 1f;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public sealed class AnimationClip : Object
    {
        public float length = 1f;
    }

    public sealed class AnimationState
    {
        public float normalizedTime;
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip = new AnimationClip();
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Any name gets a new state here; Unity returns null for a clip the component lacks.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
        public bool Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
