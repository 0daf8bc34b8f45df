// Stand-in for Unity's Animator and its types: parameters are kept and read back, Play/CrossFade
// keep the state name. No playback: state machine behaviours and animation events are called by
// the host or a test, as the engine would.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public struct AnimatorStateInfo { }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        // Parameters in the order they were first set, with their values.
        readonly List<AnimatorControllerParameter> m_Params = new List<AnimatorControllerParameter>();
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        readonly Dictionary<int, string> m_States = new Dictionary<int, string>();
        readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }

        /// <summary>
        /// Only names set so far appear here, while Unity lists every parameter of the controller.
        /// </summary>
        public AnimatorControllerParameter[] parameters { get { return m_Params.ToArray(); } }

        void Set(string name, AnimatorControllerParameterType type, float value)
        {
            // Any name is added on first set here, whereas Unity sets only parameters the
            // controller defines and warns on others.
            if (!m_Params.Any(p => p.name == name)) m_Params.Add(new AnimatorControllerParameter { name = name, type = type });
            m_Values[name] = value;
        }

        float Get(string name) { float v; return m_Values.TryGetValue(name, out v) ? v : 0f; }

        public void SetFloat(string name, float value) { Set(name, AnimatorControllerParameterType.Float, value); }
        public float GetFloat(string name) { return Get(name); }
        public void SetInteger(string name, int value) { Set(name, AnimatorControllerParameterType.Int, value); }
        public void SetBool(string name, bool value) { Set(name, AnimatorControllerParameterType.Bool, value ? 1f : 0f); }
        public bool GetBool(string name) { return Get(name) != 0f; }
        /// <summary>A set trigger reads true through GetBool until ResetTrigger.</summary>
        public void SetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, 1f); }
        public void ResetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, 0f); }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { StartState(stateName, layer); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f) { StartState(stateName, layer); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f) { StartState(stateName, layer); }

        /// <summary>
        /// A layer of -1 always goes to layer 0 here, while Unity looks through the layers for the
        /// named state.
        /// </summary>
        void StartState(string stateName, int layer) { m_States[layer < 0 ? 0 : layer] = stateName; }

        /// <summary>One clip named after the layer's current state; empty before any state is started.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            string s;
            if (!m_States.TryGetValue(layerIndex, out s)) return new AnimatorClipInfo[0];
            // The clip carries the state's name and a length of 0, unlike Unity, which returns the
            // state's real clips.
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = s } } };
        }

        public void SetLayerWeight(int layerIndex, float weight) { m_LayerWeights[layerIndex] = weight; }
    }
}
