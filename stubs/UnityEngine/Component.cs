// Stand-in for the Unity engine: Component and Behaviour.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get => go; internal set => go = value; }
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public bool CompareTag(string tag) => go.tag == tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        /// <summary>
        /// Parents are searched whether or not they are active, while Unity's GetComponentInParent
        /// skips components on inactive objects unless asked to include them.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components)
                    if (c is T found) return found;
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        [NonSerialized] internal bool awoken, live, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (value == on) return;
                on = value;
                if (go.asset || EngineHost.building || !go.activeInHierarchy) return;
                if (value) EngineHost.Live(this); else EngineHost.Off(this);
            }
        }

        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }
}
