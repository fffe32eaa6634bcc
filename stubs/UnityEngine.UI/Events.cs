// Stand-in for the engine's UnityEngine.Events: a UnityEvent keeps its listeners and calls them on Invoke.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction m_Calls;

        public void AddListener(UnityAction call) { m_Calls += call; }

        public void Invoke() { if (m_Calls != null) m_Calls(); }
    }
}
