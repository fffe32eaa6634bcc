// Stand-in for the Unity engine: the base of engine objects, with the engine's null rule, Instantiate, Destroy and the finders.
using System;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object x, Object y) => (object)x == null ? !Alive(y) : (object)y == null ? !Alive(x) : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => Alive(o);
        /// <summary>
        /// Equals compares references only, so a destroyed object does not equal null here even
        /// though == treats it as null; Unity's Equals follows its == rule.
        /// </summary>
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj, float t = 0) => EngineHost.destroys.Add((obj, Time.time + t));
        public static void DestroyObject(Object obj) => Destroy(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? target as GameObject).keep = true;

        public static Object Instantiate(Object original) => EngineHost.Clone(original, null);
        public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Clone(original, t => { t.position = position; t.rotation = rotation; });

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var g in EngineHost.objects)
                if (g.activeInHierarchy)
                    foreach (var c in g.components)
                        if (c is T t) return t;
            return null;
        }
    }
}
