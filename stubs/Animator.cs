// Part of the engine stand-in (not the engine's code): the animator's parameters and state
// machine, set up by the host as a controller asset would be, written from what src/ calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HumanBodyBones { RightLowerArm }

    public struct AnimatorStateInfo
    {
        internal string stateName, stateTag;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => name == stateName || name == "Base Layer." + stateName;
        public bool IsTag(string tag) => tag == stateTag;
    }

    public class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public enum AnimatorConditionMode { If, IfNot, Equals }

    /// <summary>A named state: its tag, its length in seconds (0: it stays), its behaviours, its
    /// animation events and its root motion (local units a second).</summary>
    public class AnimatorState
    {
        public string name, tag = "";
        public float length;
        public Vector3 rootMotion;
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public readonly List<(float time, string method)> events = new List<(float, string)>();

        public T AddStateMachineBehaviour<T>() where T : StateMachineBehaviour, new()
        {
            var b = new T();
            behaviours.Add(b);
            return b;
        }

        public void AddEvent(float time, string method) => events.Add((time, method));
    }

    public class AnimatorTransition
    {
        public AnimatorState from, to;

        /// <summary>The part of the state (0..1) that must have played before it can fire.</summary>
        public float exitTime;
        public readonly List<(AnimatorConditionMode mode, float threshold, string parameter)> conditions = new List<(AnimatorConditionMode, float, string)>();

        public AnimatorTransition AddCondition(AnimatorConditionMode mode, float threshold, string parameter)
        {
            conditions.Add((mode, threshold, parameter));
            return this;
        }
    }

    public class RuntimeAnimatorController : Object { }

    /// <summary>What the host builds in place of the controller asset.</summary>
    public class AnimatorController : RuntimeAnimatorController
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        public readonly List<AnimatorTransition> transitions = new List<AnimatorTransition>();
        public AnimatorState defaultState;

        /// <summary>The first state added is the default.</summary>
        public AnimatorState AddState(string name, string tag = "", float length = 0f)
        {
            var s = new AnimatorState { name = name, tag = tag, length = length };
            states.Add(s);
            if (defaultState == null) defaultState = s;
            return s;
        }

        /// <summary>From a state, or from any state where from is null.</summary>
        public AnimatorTransition AddTransition(AnimatorState from, AnimatorState to, float exitTime = 0f)
        {
            var t = new AnimatorTransition { from = from, to = to, exitTime = exitTime };
            transitions.Add(t);
            return t;
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        /// <summary>An IK pass: OnAnimatorIK is sent only where the host turns this on.</summary>
        public bool ikPass;

        Dictionary<string, float> values = new Dictionary<string, float>();
        HashSet<string> triggers = new HashSet<string>();
        Dictionary<Transform, Quaternion> pose = new Dictionary<Transform, Quaternion>();
        AnimatorState current;
        float time;

        public Vector3 deltaPosition { get; private set; }
        internal string StateName => current?.name ?? "";

        internal override void Cloned()
        {
            values = new Dictionary<string, float>(values);
            triggers = new HashSet<string>(triggers);
            pose = new Dictionary<Transform, Quaternion>();
            current = null;
            time = 0f;
        }

        public void SetFloat(string name, float value) => values[name] = value;

        /// <summary>Eases toward value over about dampTime seconds.</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) =>
            values[name] = dampTime <= 0f ? value : Mathf.Lerp(GetFloat(name), value, deltaTime / dampTime);

        public float GetFloat(string name) => values.TryGetValue(name, out float v) ? v : 0f;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value ? 1f : 0f;
        public bool GetBool(string name) => GetFloat(name) != 0f;
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public int GetLayerIndex(string layerName) => layerName == "Base Layer" ? 0 : -1;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            stateName = current?.name,
            stateTag = current?.tag,
            normalizedTime = current == null || current.length <= 0f ? 0f : time / current.length
        };

        /// <summary>The bone object of the model with the bone's name.</summary>
        public Transform GetBoneTransform(HumanBodyBones bone)
        {
            Transform t = gameObject.Tree(true).Skip(1).FirstOrDefault(go => go.name == bone.ToString())?.transform;
            if (t != null && !pose.ContainsKey(t)) pose[t] = t.localRotation;
            return t;
        }

        public void SetBoneLocalRotation(HumanBodyBones bone, Quaternion rotation)
        {
            Transform t = GetBoneTransform(bone);
            if (t != null) t.localRotation = rotation;
        }

        bool Holds((AnimatorConditionMode mode, float threshold, string parameter) c)
        {
            float v = GetFloat(c.parameter);
            switch (c.mode)
            {
                case AnimatorConditionMode.If: return triggers.Contains(c.parameter) || v != 0f;
                case AnimatorConditionMode.IfNot: return v == 0f;
                default: return v == c.threshold;
            }
        }

        void Enter(AnimatorState state)
        {
            if (current != null)
                foreach (StateMachineBehaviour b in current.behaviours)
                    Safe(() => b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0));
            current = state;
            time = 0f;
            foreach (StateMachineBehaviour b in state.behaviours)
                Safe(() => b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0));
        }

        static void Safe(System.Action a)
        {
            try { a(); }
            catch (System.Exception e) { Engine.Report("StateMachineBehaviour", e); }
        }

        /// <summary>One frame: the first transition whose conditions hold fires (any-state ones
        /// first, and not into the state it is in unless a trigger fires it), using up its
        /// triggers; time moves on, with the state's events; a state with a length goes back to
        /// the default state when it ends; then OnStateUpdate, root motion, OnAnimatorMove, and
        /// the bones back in their pose before OnAnimatorIK.</summary>
        internal void Step(float dt)
        {
            var controller = runtimeAnimatorController as AnimatorController;
            if (controller == null || controller.defaultState == null) return;
            if (current == null) Enter(controller.defaultState);
            float normalized = GetCurrentAnimatorStateInfo(0).normalizedTime;
            AnimatorTransition fired = controller.transitions.Where(t => t.from == null)
                .Concat(controller.transitions.Where(t => t.from == current))
                .FirstOrDefault(t => (t.from != null || t.to != current || t.conditions.Any(c => triggers.Contains(c.parameter)))
                    && (t.from == null || normalized >= t.exitTime) && t.conditions.All(Holds));
            if (fired != null)
            {
                foreach (var c in fired.conditions) triggers.Remove(c.parameter);
                Enter(fired.to);
            }
            else
            {
                float before = time;
                time += dt;
                foreach (var e in current.events.Where(e => e.time >= before && e.time < time).ToList())
                    gameObject.SendMessage(e.method);
                if (current.length > 0f && time >= current.length) Enter(controller.defaultState);
            }
            foreach (StateMachineBehaviour b in current.behaviours)
                Safe(() => b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0));
            deltaPosition = transform.rotation * current.rootMotion * dt;
            gameObject.SendMessage("OnAnimatorMove");
            if (ikPass)
            {
                foreach (var p in pose) p.Key.localRotation = p.Value;
                gameObject.SendMessage("OnAnimatorIK", 0);
            }
        }
    }
}
