// Stand-in for Unity's UnityEngine.Object: identity, names, Instantiate, Destroy, finding objects,
// and the "destroyed equals null" comparisons.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal static int nextId;
        int id;
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public int GetInstanceID() { return id != 0 ? id : (id = ++nextId); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        /// <summary>
        /// A destroyed object's Equals(null) gives false here, while Unity's Equals also counts a
        /// destroyed object as equal to null.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        static bool Gone(Object o) { return o is null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Gone(o); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Host.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Host.Clone(original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Host.Clone(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Host.Clone(original, parent, position, rotation);
        }

        public static void Destroy(Object obj) { Host.QueueDestroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in Host.objects)
            {
                if (!go.live) continue;
                if (go is T g) found.Add(g);
                foreach (var c in go.components)
                    if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }
    }
}
