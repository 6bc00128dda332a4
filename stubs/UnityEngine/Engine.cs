// Stand-in for the Unity engine: the object registry, the lifecycle messages and the frame loop
// that the host drives. Nothing renders; a frame runs the scripts in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<MonoBehaviour> invoking = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> sleeping;
        static int buildingScene = -1;
        static double fixedTime;

        /// <summary>Every exception a script threw in a message or coroutine, as the engine logs and survives them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Called when a script asks the program to end (Application.Quit).</summary>
        public static bool QuitRequested;

        public static IEnumerable<GameObject> AllObjects() => objects.ToArray();

        /// <summary>Destroys everything and sets the clock back: a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go, false);
            objects.Clear();
            destroys.Clear();
            running.Clear();
            invoking.Clear();
            SceneManager.loading.Clear();
            Time.timeD = Time.unscaledTimeD = fixedTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            QuitRequested = false;
            Exceptions.Clear();
            // The generator is seeded with 0 at every reset, so each fresh start draws the same
            // numbers; Unity seeds it differently on each run.
            Random.InitState(0);
        }

        internal static void Register(GameObject go)
        {
            go.sceneIndex = buildingScene >= 0 ? buildingScene : SceneManager.GetActiveScene().buildIndex;
            objects.Add(go);
        }

        // ---- messages ----

        internal static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                }
            }
            messages[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a message the component's script declares, passing the argument if it takes one.</summary>
        public static object Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Message(c.GetType(), name);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine && c is MonoBehaviour mb && !mb.destroyed) mb.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e, c.GetType().Name + "." + name);
                return null;
            }
        }

        static void Report(Exception e, string where)
        {
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + " in " + where + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>Sends a message to every live script on the object.</summary>
        public static void SendToObject(GameObject go, string name, object arg = null)
        {
            foreach (Component c in go.components.ToArray())
            {
                // Only enabled Behaviours get the message here; Unity's SendMessage also reaches
                // disabled scripts.
                if (c is Behaviour b && b.enabled && !c.destroyed) Send(c, name, arg);
            }
        }

        static void CallAwake(Behaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void CallEnable(Behaviour b)
        {
            if (b.enabledCalled || !b.enabled || b.destroyed) return;
            b.enabledCalled = true;
            Send(b, "OnEnable");
        }

        internal static void CallDisable(Behaviour b)
        {
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            Send(b, "OnDisable");
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (sleeping != null) { sleeping.Add(c); return; }
            CallAwake(b);
            if (b.gameObject.activeInHierarchy) CallEnable(b);
        }

        static IEnumerable<GameObject> ActiveSubtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (!child.gameObject.activeSelf) continue;
                foreach (GameObject g in ActiveSubtree(child.gameObject)) yield return g;
            }
        }

        internal static void Activated(GameObject go)
        {
            if (sleeping != null) return;
            foreach (GameObject g in ActiveSubtree(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (!(c is Behaviour b)) { if (g.activeInHierarchy) c.HierarchyActivated(); continue; }
                    if (!g.activeInHierarchy) break;
                    CallAwake(b);
                    if (g.activeInHierarchy) CallEnable(b);
                }
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (GameObject g in ActiveSubtree(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    if (c is Behaviour b) CallDisable(b);
                }
            }
        }

        // ---- scenes ----

        /// <summary>Destroys the objects of the scene before (all but those kept over loads), builds and wakes the scene.</summary>
        internal static void Activate(int sceneIndex)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !RootOf(go).keptOverLoads) DestroyNow(go, true);
            }
            int before = objects.Count;
            sleeping = new List<Component>();
            buildingScene = sceneIndex;
            try
            {
                SceneManager.BuildSettings[sceneIndex]();
            }
            finally
            {
                buildingScene = -1;
            }
            List<GameObject> built = objects.GetRange(before, objects.Count - before);
            sleeping = null;
            // A loaded scene wakes as a whole: Awake for all, then OnEnable for all.
            List<Behaviour> woken = new List<Behaviour>();
            foreach (GameObject go in built)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b && !c.destroyed && go.activeInHierarchy) { CallAwake(b); woken.Add(b); }
                }
            }
            foreach (Behaviour b in woken)
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy) CallEnable(b);
            }
        }

        static GameObject RootOf(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        // ---- destroying and copying ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj.destroyPending) return;
            obj.destroyPending = true;
            destroys.Add((obj, Time.timeD + delay));
        }

        /// <summary>
        /// No OnDestroy message is sent to any script in this stub, while Unity calls OnDestroy on
        /// a destroyed script that was awoken.
        /// </summary>
        static void DestroyNow(Object obj, bool callDisable)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (callDisable && go.activeInHierarchy) Deactivated(go);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject, false);
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    c.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject, callDisable); return; }
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (callDisable && c is Behaviour b) CallDisable(b);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        /// <summary>Copies an object with its children and components; references inside the copy point into the copy.</summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> copies = new List<Component>();
            GameObject root = CopyTree(source, map, copies);
            foreach (Component c in copies) Remap(c, map);
            root.transform.parentTransform = null;
            if (parent != null) parent.AttachChild(root.transform);
            if (root.activeInHierarchy) Activated(root);
            return root;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActiveQuietly(source.activeSelf);
            copy.components = new List<Component>();
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component nc = (Component)c.ShallowCopy();
                nc.gameObject = copy;
                nc.destroyPending = false;
                if (nc is Transform t)
                {
                    t.children = new List<Transform>();
                    copy.ownTransform = t;
                }
                if (nc is Behaviour b) { b.awoken = false; b.enabledCalled = false; b.started = false; }
                if (nc is MonoBehaviour mb) { mb.coroutines = new List<Coroutine>(); mb.invokes = new List<(string, double)>(); }
                copy.components.Add(nc);
                copies.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map, copies);
                copy.transform.AttachChild(childCopy.transform);
            }
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Events.UnityEvent e) f.SetValue(c, e.CopyFor(x => x is Object xo && map.TryGetValue(xo, out Object m) ? m : x));
                    else if (value is IList list && !(value is Array) && f.FieldType.IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object item in list) copy.Add(item is Object io && map.TryGetValue(io, out Object m) ? m : item);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        // ---- coroutines ----

        internal static void StartRoutine(Coroutine co)
        {
            running.Add(co);
            Step(co);
        }

        static void Step(Coroutine co)
        {
            co.waitFrame = 0;
            co.waitTime = co.waitRealtime = -1;
            co.waitEndOfFrame = false;
            co.waitFor = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e, co.owner.GetType().Name + " coroutine");
                    co.Stop();
                    break;
                }
                if (co.done) break;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.Stop();
                    continue;
                }
                object current = top.Current;
                switch (current)
                {
                    case WaitForSeconds ws: co.waitTime = Time.timeD + ws.seconds; return;
                    case WaitForSecondsRealtime wr: co.waitRealtime = Time.unscaledTimeD + wr.seconds; return;
                    case WaitForEndOfFrame _: co.waitEndOfFrame = true; return;
                    case Coroutine other:
                        if (other.done) continue;
                        co.waitFor = other;
                        return;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    default: co.waitFrame = Time.frameCount + 1; return;
                }
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.waitFor != null) return co.waitFor.done;
            if (co.waitTime >= 0) return Time.timeD + 1e-6 >= co.waitTime;
            if (co.waitRealtime >= 0) return Time.unscaledTimeD + 1e-6 >= co.waitRealtime;
            return Time.frameCount >= co.waitFrame;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            running.RemoveAll(c => c.done);
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done || co.waitEndOfFrame != endOfFrame) continue;
                if (endOfFrame || Ready(co)) Step(co);
            }
        }

        // ---- the frame ----

        static List<Behaviour> Live()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Behaviour b && b.enabled && b.awoken && !c.destroyed) list.Add(b);
                }
            }
            return list;
        }

        static void Each(List<Behaviour> list, string message)
        {
            foreach (Behaviour b in list)
            {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message);
            }
        }

        /// <summary>Runs one frame: Start, FixedUpdate, contacts, Update, coroutines, Invoke, LateUpdate, end of frame.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = Time.frameStep;
            Time.deltaTime = Time.frameStep * Time.timeScale;
            Time.timeD += Time.deltaTime;
            Time.unscaledTimeD += Time.frameStep;

            foreach (Behaviour b in Live())
            {
                if (b.started || !b.enabled || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Send(b, "Start");
            }

            List<Behaviour> live = Live();
            float dt = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTime + Time.fixedDeltaTime <= Time.timeD + 1e-9)
            {
                fixedTime += Time.fixedDeltaTime;
                Each(live, "FixedUpdate");
            }
            Time.deltaTime = dt;
            // Contacts are worked out once per frame here, and not at all when the time scale
            // makes the frame's step zero.
            if (dt > 0f) Physics2D.Contacts();

            Each(Live(), "Update");
            ResumeCoroutines(false);
            RunInvokes();
            Each(Live(), "LateUpdate");
            ResumeCoroutines(true);

            foreach (var d in destroys.ToArray())
            {
                if (d.at > Time.timeD + 1e-9) continue;
                destroys.Remove(d);
                DestroyNow(d.obj, true);
            }
            SceneManager.AdvanceLoads();
            Input.EndFrame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) Frame();
        }

        static void RunInvokes()
        {
            invoking.RemoveAll(mb => mb.destroyed || mb.invokes.Count == 0);
            foreach (MonoBehaviour mb in invoking.ToArray())
            {
                foreach (var call in mb.invokes.ToArray())
                {
                    if (call.at > Time.timeD + 1e-9 || mb.destroyed) continue;
                    mb.invokes.Remove(call);
                    MethodInfo m = Message(mb.GetType(), call.method);
                    if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + call.method + " couldn't be called."); continue; }
                    Send(mb, call.method);
                }
            }
        }

        /// <summary>Notes a script with a pending Invoke, so the frame looks only at those.</summary>
        internal static void Invoked(MonoBehaviour mb)
        {
            if (!invoking.Contains(mb)) invoking.Add(mb);
        }

    }
}
