// Stand-in for the Unity engine: Animator keeps its parameters and the state last played, whose normalized time runs with time, enters the states its controller's transitions name
// and runs the state scripts (StateMachineBehaviour) of each layer's current state, its own copies of the controller's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string name;
        internal float time;

        public bool IsName(string name) => name == this.name;
        public float normalizedTime => time;
        public float length => 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<int, AnimatorStateInfo> layers = new Dictionary<int, AnimatorStateInfo>();

        // The controller stand-in, given by content: a parameter at a value enters a state on layer 0.
        public List<(string parameter, float value, string state)> transitions = new List<(string, float, string)>();

        // Given by content: the scripts each state of the controller holds, one entry a script. Each animator runs its own copies.
        public List<(string state, StateMachineBehaviour script)> behaviours = new List<(string, StateMachineBehaviour)>();
        readonly Dictionary<StateMachineBehaviour, StateMachineBehaviour> copies = new Dictionary<StateMachineBehaviour, StateMachineBehaviour>();
        // Per layer, the state whose scripts were entered, as last seen.
        readonly Dictionary<int, AnimatorStateInfo> entered = new Dictionary<int, AnimatorStateInfo>();

        // Given by content: the states run on unscaled time, as a UI animator's do while the game is paused.
        public bool unscaledTime;

        public float speed { get; set; } = 1;

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) { parameters[name] = 1; triggers.Add(name); }
        public void ResetTrigger(string name) => parameters[name] = 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v != 0;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (layer < 0) layer = 0;
            var state = GetCurrentAnimatorStateInfo(layer);
            if (float.IsNegativeInfinity(normalizedTime)) normalizedTime = state.name == stateName ? state.time : 0;
            layers[layer] = new AnimatorStateInfo { name = stateName, time = normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => layers.TryGetValue(layerIndex, out var s) ? s : new AnimatorStateInfo { name = "" };

        // Enabling restarts the states, as the engine does; each frame they advance by the scaled time.
        internal void Restart()
        {
            foreach (var layer in new List<int>(layers.Keys)) layers[layer] = new AnimatorStateInfo { name = layers[layer].name };
            if (!layers.ContainsKey(0)) layers[0] = new AnimatorStateInfo { name = "" };
            entered.Clear();
        }

        internal void Advance(float deltaTime)
        {
            // A parameter never set has its default, 0; a trigger is used up by the transition it fires.
            foreach (var t in transitions)
                if ((parameters.TryGetValue(t.parameter, out var v) ? v : 0) == t.value && GetCurrentAnimatorStateInfo(0).name != t.state)
                {
                    Play(t.state, 0, 0);
                    if (triggers.Remove(t.parameter)) parameters[t.parameter] = 0;
                }
            // Each layer's state advances; then its scripts: OnStateExit of the state left and OnStateEnter of the state entered, else OnStateUpdate of the current one.
            foreach (var layer in new List<int>(layers.Keys))
            {
                var state = layers[layer] = new AnimatorStateInfo { name = layers[layer].name, time = layers[layer].time + deltaTime * speed };
                bool stays = entered.TryGetValue(layer, out var last) && last.name == state.name;
                entered[layer] = state;
                if (stays) Run(state.name, b => b.OnStateUpdate(this, state, layer));
                else
                {
                    if (last.name != null) Run(last.name, b => b.OnStateExit(this, last, layer));
                    Run(state.name, b => b.OnStateEnter(this, state, layer));
                }
            }
        }

        // A state's scripts, as the engine calls them: an exception is logged and the others go on.
        void Run(string state, Action<StateMachineBehaviour> call)
        {
            foreach (var (name, script) in behaviours.ToArray())
            {
                if (name != state) continue;
                if (!copies.TryGetValue(script, out var own)) copies[script] = own = (StateMachineBehaviour)script.Copy();
                try { call(own); }
                catch (Exception e) { Debug.LogError(e); }
            }
        }
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
