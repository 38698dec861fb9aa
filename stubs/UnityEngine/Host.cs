// The stand-in's own host side (not a Unity API): what the engine does around the scripts. It keeps
// the objects, builds and loads the registered scenes, runs the player loop (frames of 1/50 s:
// Start, FixedUpdate per fixed step of scaled time, Update, coroutines, Later actions, destroys,
// a queued scene load), sends the messages, and lets the start and the tests act as a player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public static bool Quiet;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene;
        internal static Action pendingLoad;
        internal static bool building;
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<(int frame, Action action)> later = new List<(int, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Reset()
        {
            for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
                foreach (var go in objects.ToArray())
                    if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); comps.Clear(); routines.Clear(); doomed.Clear(); later.Clear(); scenes.Clear();
            Input.axes.Clear();
            AndroidJavaClass.Calls.Clear();
            PlayerPrefs.Forget();
            Time.Reset();
            Object.nextId = 0;
            activeScene = 0;
            pendingLoad = null;
            building = false;
        }

        public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

        public static void LoadScene(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else LoadScene(i);
        }

        public static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && !go.prefab && !go.keep) DestroyNow(go);
            activeScene = index;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.gameObject.live) Wake(mb);
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void RunSeconds(float s) { RunFrames((int)Math.Round(s * 50)); }

        public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

        public static GameObject Find(string name) { return objects.Find(go => go.InScene && go.name == name); }
        public static List<GameObject> SceneObjects() { return objects.FindAll(go => go.InScene); }

        public static void TriggerEnter(GameObject obj, GameObject other) { Trigger(obj, other, "OnTriggerEnter"); }
        public static void TriggerExit(GameObject obj, GameObject other) { Trigger(obj, other, "OnTriggerExit"); }

        /// <summary>
        /// Sends the message only to active, enabled scripts and needs no Rigidbody; Unity also
        /// sends trigger messages to disabled scripts and requires a Rigidbody on one side.
        /// </summary>
        static void Trigger(GameObject a, GameObject b, string message)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            foreach (var (go, with) in new[] { (a, cb), (b, ca) })
                foreach (var mb in go.GetComponents<MonoBehaviour>())
                    if (mb.isActiveAndEnabled) Send(mb, message, with);
        }

        public static bool Press(GameObject go)
        {
            var trigger = go.GetComponent<EventTrigger>();
            if (trigger == null) return false;
            foreach (var entry in trigger.triggers.ToArray())
                Safely(() => entry.callback.Invoke(new BaseEventData()), "EventTrigger " + go.name);
            return true;
        }

        public static void Drag(GameObject item, GameObject target)
        {
            var data = new PointerEventData();
            Handle<IBeginDragHandler>(item, h => h.OnBeginDrag(data));
            Handle<IDragHandler>(item, h => h.OnDrag(data));
            Handle<IDropHandler>(target, h => h.OnDrop(data));
            Handle<IEndDragHandler>(item, h => h.OnEndDrag(data));
        }

        static void Handle<T>(GameObject go, Action<T> call)
        {
            foreach (var h in go.GetComponents<T>())
                if (!(h is Behaviour b) || b.isActiveAndEnabled) Safely(() => call(h), h.GetType().Name);
        }

        public static void SetAxis(string name, float value) { Input.axes[name] = value; }

        public static List<(string obj, string text)> Screen()
        {
            var shown = new List<(string, string)>();
            foreach (var c in comps)
                if (c is Text t && t.isActiveAndEnabled) shown.Add((t.gameObject.name, t.text));
            return shown;
        }

        public static void Later(Action a) { later.Add((Time.frameCount + 1, a)); }

        static void Frame()
        {
            Time.frameCount++;
            Time.real += 0.02;
            Time.unscaledDeltaTime = 0.02f;
            double dt = 0.02 * Time.timeScale;
            Time.deltaTime = (float)dt;
            Time.t += dt;
            for (int i = 0; i < comps.Count; i++)
                if (comps[i] is MonoBehaviour mb && mb.awoken && !mb.started && mb.isActiveAndEnabled && !doomed.Contains(mb) && !doomed.Contains(mb.gameObject))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            Time.fixedLeft += dt;
            // No cap on fixed steps per frame, unlike Unity's Time.maximumDeltaTime: with
            // fixedDeltaTime 0.02 and timeScale 10, dt is 0.2 and FixedUpdate runs ten times in
            // one frame.
            while (Time.fixedDeltaTime > 0 && Time.fixedLeft + 1e-6 >= Time.fixedDeltaTime)
            {
                Time.fixedLeft -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Each("FixedUpdate");
                Time.inFixed = false;
            }
            // No LateUpdate is sent; Unity sends it later in each frame.
            Each("Update");
            foreach (var r in routines.ToArray())
                if (r.Ready && routines.Contains(r)) r.Step();
            foreach (var l in later.FindAll(l => l.frame <= Time.frameCount))
            {
                later.Remove(l);
                Safely(l.action, "Host.Later");
            }
            for (int i = 0; i < doomed.Count; i++) DestroyNow(doomed[i]);
            doomed.Clear();
            if (pendingLoad != null)
            {
                var load = pendingLoad;
                pendingLoad = null;
                load();
            }
        }

        static void Each(string message)
        {
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour mb && mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, message);
        }

        static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
            return methods[(type, name)] = m;
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var m = Method(mb.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                // Any message whose method returns an IEnumerator is started as a coroutine here,
                // Update included, which Unity refuses.
                if (m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (Exception e) { Fail(e, mb.GetType().Name + "." + message); }
        }

        static void Safely(Action a, string where)
        {
            try { a(); }
            catch (Exception e) { Fail(e, where); }
        }

        internal static void Fail(Exception e, string where)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (!mb.on && mb.enabled && !mb.destroyed && mb.gameObject.live)
            {
                mb.on = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void Sleep(MonoBehaviour mb)
        {
            if (!mb.on) return;
            mb.on = false;
            Send(mb, "OnDisable");
        }

        static List<GameObject> Subtree(GameObject go, List<GameObject> into = null)
        {
            into = into ?? new List<GameObject>();
            into.Add(go);
            foreach (var k in go.transform.kids) Subtree(k.gameObject, into);
            return into;
        }

        // Runs a change of activity or parent, then the OnEnable/OnDisable it causes below go.
        internal static void Change(GameObject go, Action change)
        {
            if (building) { change(); return; }
            var sub = Subtree(go);
            var was = sub.ConvertAll(g => g.live);
            change();
            for (int i = 0; i < sub.Count; i++)
            {
                if (sub[i].live == was[i]) continue;
                foreach (var c in sub[i].components.ToArray())
                    if (c is MonoBehaviour mb)
                    {
                        if (!was[i]) { Wake(mb); continue; }
                        Sleep(mb);
                        routines.RemoveAll(r => r.owner == mb);
                    }
            }
        }

        internal static void QueueDestroy(Object o)
        {
            if (o is null || o.destroyed) return;
            if (!doomed.Contains(o)) doomed.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                var all = Subtree(go);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb) Sleep(mb);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
                go.transform._parent?.kids.Remove(go.transform);
                foreach (var g in all)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                    foreach (var c in g.components)
                    {
                        c.destroyed = true;
                        comps.Remove(c);
                    }
                }
                routines.RemoveAll(r => r.owner.destroyed);
            }
            else if (o is Component c)
            {
                if (c is Transform) return;
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb);
                    if (mb.awoken) Send(mb, "OnDestroy");
                    routines.RemoveAll(r => r.owner == mb);
                }
                c.gameObject.components.Remove(c);
                comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var src = original as GameObject ?? (original as Component)?.gameObject;
            var made = new List<(Component from, Component to)>();
            var root = CopyTree(src, map, made);
            foreach (var (from, to) in made)
            {
                Serializer.Copy(from, to, map);
                Serializer.Defaults(to, 0);
            }
            root.name = src.name + "(Clone)";
            Transform rt = root.transform, st = src.transform;
            if (parent == null) { rt.lp = st.position; rt.lr = st.rotation; }
            else rt.SetParent(parent, false);
            if (position != null) { rt.position = position.Value; rt.rotation = rotation.Value; }
            if (!building)
                foreach (var g in Subtree(root))
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && g.live) Wake(mb);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<object, object> map, List<(Component, Component)> made)
        {
            var n = new GameObject(g.name) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
            if (g.transform is RectTransform r) n.SetTransform(new RectTransform { rect = r.rect });
            n.transform.lp = g.transform.lp;
            n.transform.lr = g.transform.lr;
            n.transform.ls = g.transform.ls;
            map[g] = n;
            map[g.transform] = n.transform;
            foreach (var c in g.components)
            {
                if (c is Transform) continue;
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                k.gameObject = n;
                n.components.Add(k);
                comps.Add(k);
                map[c] = k;
                made.Add((c, k));
            }
            foreach (var kid in g.transform.kids)
            {
                var t = CopyTree(kid.gameObject, map, made).transform;
                t._parent = n.transform;
                n.transform.kids.Add(t);
            }
            return n;
        }
    }
}
