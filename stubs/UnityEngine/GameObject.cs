// Stand-in for the Unity engine: GameObject, its components, active state, tags, layers and the finders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, placeholder, keep;

        public GameObject(string name) : this(name, EngineHost.buildingAsset) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            Attach(new Transform());
            if (EngineHost.building) { placeholder = true; EngineHost.made.Add(this); }
            if (!asset) EngineHost.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (EngineHost.building) EngineHost.built.Add(c);
            if (c is Behaviour b && !asset) EngineHost.behaviours.Add(b);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            EngineHost.Changed(this, was);
        }

        public void SetActiveRecursively(bool state)
        {
            SetActive(state);
            foreach (var t in transform.children.ToArray()) t.gameObject.SetActiveRecursively(state);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return UseRect();
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (Get(r.m_Type, false) == null) AddComponent(r.m_Type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is Behaviour b && activeInHierarchy && !asset && !EngineHost.building) EngineHost.Live(b);
            return c;
        }

        internal RectTransform UseRect()
        {
            if (transform is RectTransform r) return r;
            var old = transform;
            r = new RectTransform { gameObject = this, localPos = old.localPos, localRot = old.localRot, localScl = old.localScl, parentTransform = old.parentTransform, children = old.children };
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = r;
            foreach (var c in r.children) c.parentTransform = r;
            components[0] = r;
            old.destroyed = true;
            return r;
        }

        // A placeholder adds a missing engine component when it is asked for one.
        internal Component Get(Type type, bool add)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            // A placeholder object adds a missing engine component and returns it, while a missing
            // game script still gives null. Unity's GetComponent returns null for any missing
            // component.
            return add && placeholder && EngineHost.Addable(type) ? AddComponent(type) : null;
        }

        public T GetComponent<T>() => (T)(object)Get(typeof(T), true);
        public T[] GetComponents<T>() => components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();

        public T GetComponentInChildren<T>()
        {
            var found = GetComponentsInChildren<T>();
            // If nothing is found in the active hierarchy, a placeholder falls back to
            // GetComponent, which may add the component, while Unity returns null here.
            return found.Length > 0 ? found[0] : placeholder ? GetComponent<T>() : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components) if (c is T t) list.Add(t);
            foreach (var child in transform.children) child.gameObject.Collect(list, includeInactive);
        }

        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            foreach (var g in EngineHost.objects)
            {
                if (!g.activeInHierarchy) continue;
                var t = g.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
                if (i < 0 || i == 0 && path[0] == "" && t == null) return g;
            }
            return null;
        }

        /// <summary>
        /// An unknown tag just yields an empty array here, while Unity throws when the tag is not
        /// defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.FindAll(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }
}
