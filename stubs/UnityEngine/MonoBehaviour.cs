// Stand-in for the Unity engine: MonoBehaviour, its coroutines and invokes, and the yield instructions.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => EngineHost.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return EngineHost.Start(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
        }

        public void StopCoroutine(IEnumerator routine) => EngineHost.Stop(r => r.owner == this && r.root == routine);
        public void StopCoroutine(Coroutine routine) => EngineHost.Stop(r => r.handle == routine);
        public void StopCoroutine(string methodName) => EngineHost.Stop(r => r.owner == this && r.name == methodName);
        public void StopAllCoroutines() => EngineHost.Stop(r => r.owner == this);
    }
}
