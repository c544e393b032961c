// Stand-in for Unity's UnityEngine.Animator (the engine is not available here): state only; it
// records the state last played and keeps its parameters. Animation events are sent by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string currentState;
        public float speed = 1f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            currentState = stateName;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && (bool)v;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }
    }
}
