// Stand-in for Unity: an animator whose controller is a list of states filled by the host, with
// parameters, transitions, state machine behaviours and animation events; no animation is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class AnimatorState {
        public string name;
        /// <summary>How long the state runs before a transition with no condition is taken.</summary>
        public float length;
        /// <summary>A method called by name on the object's scripts when the state is entered.</summary>
        public string animationEvent;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
    }

    /// <summary>
    /// Taken when its trigger is set (and consumes it), its bool is set or clear; with none of them,
    /// once the state has run for its length.
    /// </summary>
    public class AnimatorTransition {
        public string to, trigger, boolSet, boolClear;
    }

    public struct AnimatorStateInfo {
        internal string stateName;

        public bool IsName(string name) { return stateName == name; }
    }

    public abstract class StateMachineBehaviour {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour {
        /// <summary>The controller's states; the first is the one it starts in.</summary>
        public List<AnimatorState> states = new List<AnimatorState>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private HashSet<string> triggers = new HashSet<string>();
        private AnimatorState current;
        private float stateTime;

        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) {
            AnimatorState state = states.Find(s => s.name == stateName);
            if (state != null) { Enter(state); }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = current?.name }; }

        internal void Tick() {
            if (current == null) {
                if (states.Count > 0) { Enter(states[0]); }
                return;
            }
            stateTime += Time.deltaTime;
            current.behaviours.ForEach(b => b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0));
            AnimatorTransition taken = current.transitions.FirstOrDefault(Ready);
            if (taken != null) { Enter(states.Find(s => s.name == taken.to)); }
        }

        private bool Ready(AnimatorTransition t) {
            if (t.trigger != null) { return triggers.Remove(t.trigger); }
            if (t.boolSet != null) { return GetBool(t.boolSet); }
            if (t.boolClear != null) { return !GetBool(t.boolClear); }
            return stateTime >= current.length;
        }

        private void Enter(AnimatorState state) {
            current?.behaviours.ForEach(b => b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0));
            current = state;
            stateTime = 0f;
            state.behaviours.ForEach(b => b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0));
            if (state.animationEvent != null) { gameObject.SendMessage(state.animationEvent); }
        }

        internal override Component Clone() {
            var copy = (Animator)base.Clone();
            copy.floats = new Dictionary<string, float>(floats);
            copy.bools = new Dictionary<string, bool>(bools);
            copy.triggers = new HashSet<string>(triggers);
            return copy;
        }
    }
}
