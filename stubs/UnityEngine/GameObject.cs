// Stand-in for Unity's UnityEngine.GameObject: a named, tagged object with a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, keep;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is taken as a tag here; Unity throws for a tag missing from its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            SetTransform(new Transform());
            Host.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t is not null; t = t._parent)
                    if (!t.gameObject.activeSelf) return false;
                return true;
            }
        }

        internal bool InScene { get { return !destroyed && !transform.root.gameObject.prefab; } }
        internal bool live { get { return InScene && activeInHierarchy; } }

        internal void SetTransform(Transform t)
        {
            var old = transform;
            t.gameObject = this;
            transform = t;
            if (old == null) { components.Insert(0, t); return; }
            components[0] = t;
            t.lp = old.lp; t.lr = old.lr; t.ls = old.ls;
            t._parent = old._parent;
            if (t._parent != null) t._parent.kids[t._parent.kids.IndexOf(old)] = t;
            t.kids.AddRange(old.kids);
            foreach (var k in t.kids) k._parent = t;
            old.destroyed = true;
        }

        public void SetActive(bool value)
        {
            if (activeSelf != value) Host.Change(this, () => activeSelf = value);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>
        /// Compares the whole name only; Unity also accepts a path such as a/b through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Host.objects)
                if (go.name == name && go.live) return go;
            return null;
        }

        /// <summary>
        /// An undefined tag just gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.FindAll(go => go.tag == tag && go.live).ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var r in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (r != null && !r.IsAbstract && GetComponent(r) == null) AddComponent(r);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) SetTransform(new RectTransform());
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Host.comps.Add(c);
            Serializer.Defaults(c, 0);
            if (c is MonoBehaviour mb && !Host.building && live) Host.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (var c in components)
                if (c is T t) r.Add(t);
            return r.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t._parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null && t.gameObject.activeInHierarchy) return c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Collect(transform, includeInactive, r);
            return r.ToArray();
        }

        static void Collect<T>(Transform t, bool inactive, List<T> r)
        {
            if (!inactive && !t.gameObject.activeInHierarchy) return;
            r.AddRange(t.gameObject.GetComponents<T>());
            foreach (var k in t.kids) Collect(k, inactive, r);
        }
    }
}
