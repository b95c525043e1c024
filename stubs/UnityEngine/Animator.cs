// Stand-in for the engine's Animator: named states that advance with time, Play taking effect on the next frame, and clip events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) { return state == name; }
    }

    public struct AnimatorClipInfo { }

    public class Animator : Behaviour
    {
        /// <summary>Set by the host: the entry state, each state's length in seconds (1 if absent) and the clips' events.</summary>
        public string defaultState;
        public Dictionary<string, float> lengths = new Dictionary<string, float>();
        public List<(string state, float time, string method)> events = new List<(string, float, string)>();

        string state, pendingState;
        float time, pendingTime;
        bool pending;
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public string currentState { get { return state; } }

        /// <summary>Without a time, a state that is already playing goes on as it is.</summary>
        public void Play(string stateName)
        {
            if ((pending ? pendingState : state) != stateName) Play(stateName, -1, 0);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            pending = true;
            pendingState = stateName;
            pendingTime = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state, normalizedTime = time };
        }

        public void SetFloat(string name, float value) { floats[name] = value; }

        internal void Restart()
        {
            state = defaultState;
            time = 0;
            pending = false;
        }

        internal void Step(float deltaTime)
        {
            if (pending)
            {
                state = pendingState;
                time = pendingTime;
                pending = false;
            }
            if (state == null) return;
            float before = time;
            time += deltaTime / (lengths.ContainsKey(state) ? lengths[state] : 1f);
            foreach (var e in events.Where(e => e.state == state && before <= e.time && e.time < time).ToList())
                Engine.SendMessage(gameObject, e.method);
        }
    }
}
