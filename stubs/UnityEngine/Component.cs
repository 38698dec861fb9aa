// Stand-in for Unity's UnityEngine.Component, Behaviour, MonoBehaviour and ScriptableObject.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public bool CompareTag(string tag) { return gameObject.tag == tag; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && mb.awoken && !Host.building && gameObject.live)
                {
                    if (value) Host.Wake(mb); else Host.Sleep(mb);
                }
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject.live; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            // Unity's CreateInstance also calls Awake and OnEnable on the new object; this one
            // only constructs it and passes it to Serializer.Defaults.
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serializer.Defaults(so, 0);
            return so;
        }
    }
}
