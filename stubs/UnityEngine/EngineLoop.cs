// Stand-in for the game engine's player loop: one thread, a fixed step of 1/30 s game time, Unity's call order.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float Step = 1f / 30f;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly ConcurrentQueue<Action> mainThread = new ConcurrentQueue<Action>();
        static readonly List<(float at, Action action)> delayed = new List<(float, Action)>();
        static int pending;

        /// <summary>Work started elsewhere (an HTTP request) that the frame loop should wait for in "wait".</summary>
        public static int Pending => pending;
        public static void BeginPending() => System.Threading.Interlocked.Increment(ref pending);
        /// <summary>Runs the action on the main thread at the next frame, and ends one pending piece of work.</summary>
        public static void PostCompleted(Action action) { mainThread.Enqueue(() => { System.Threading.Interlocked.Decrement(ref pending); action(); }); }
        public static void Post(Action action) => mainThread.Enqueue(action);
        /// <summary>Whether work waits for the next frame on the main-thread queue.</summary>
        public static bool Posted => !mainThread.IsEmpty;
        public static event Action BeforeUpdate;

        public static IReadOnlyList<GameObject> Roots => roots;
        internal static void AddRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) => roots.Remove(g);
        internal static IEnumerable<GameObject> AllObjects() => roots.ToList().SelectMany(r => r.transform.SelfAndDescendants(true)).Select(t => t.gameObject);
        internal static void Delayed(float at, Action action) => delayed.Add((at, action));

        static IEnumerable<MonoBehaviour> Behaviours(GameObject g, bool includeInactive) =>
            g.transform.SelfAndDescendants(includeInactive).SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Awake and OnEnable for a new component or a new tree, when active.</summary>
        internal static void Awaken(Object o)
        {
            if (o is GameObject g) { if (g.activeInHierarchy) foreach (var b in Behaviours(g, false)) Awaken(b); return; }
            if (!(o is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy || mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            foreach (var b in Behaviours(g, true))
            {
                if (b.gameObject.activeInHierarchy != active) continue;
                if (active) { if (!b.awoken) Awaken(b); else if (b.enabled) Call(b, "OnEnable"); }
                else { if (b.awoken && b.enabled) Call(b, "OnDisable"); b.StopAllCoroutines(); }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (enabled) { if (!mb.awoken) Awaken(mb); else Call(mb, "OnEnable"); }
            else Call(mb, "OnDisable");
        }

        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.SelfAndDescendants(true).Reverse().ToList())
                    foreach (var c in t.gameObject.components.ToList()) DestroyComponent(c);
                foreach (var t in g.transform.SelfAndDescendants(true).ToList()) t.gameObject.destroyed = true;
                if (g.transform.parent != null) g.transform.parent.Children.Remove(g.transform); else roots.Remove(g);
            }
            else if (o is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                mb.StopAllCoroutines();
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>Start-up: invokes every static method of the game marked [RuntimeInitializeOnLoadMethod].</summary>
        public static void Boot(Assembly game)
        {
            // Every marked method runs here at once, in reflection order, whatever load type its
            // attribute names; Unity runs each at the start-up point its load type selects.
            foreach (var m in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                    try { m.Invoke(null, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Destroys every root object that is not kept between scenes.</summary>
        public static void ClearScene()
        {
            foreach (var r in roots.ToList()) if (!r.keepOnLoad) DestroyNow(r);
        }

        /// <summary>One frame: main-thread work, time, Start, Update, coroutines, LateUpdate, destruction.</summary>
        public static void RunFrame()
        {
            while (mainThread.TryDequeue(out var a)) Guard(a);
            Time.Advance(Step);
            foreach (var d in delayed.Where(d => d.at <= Time.time).ToList()) { delayed.Remove(d); Guard(d.action); }
            BeforeUpdate?.Invoke();
            // No FixedUpdate message is ever called in this loop, whereas Unity calls it on its
            // fixed timestep before Update.
            var live = roots.ToList().SelectMany(r => Behaviours(r, false)).ToList();
            foreach (var b in live) if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (var b in live) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            foreach (var b in live) if (!b.destroyed) foreach (var c in b.coroutines.ToList()) c.Step();
            foreach (var b in live) if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate");
            foreach (var o in destroyQueue.ToList()) { destroyQueue.Remove(o); DestroyNow(o); }
        }

        static void Guard(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Find(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(t, name)] = m;
        }

        /// <summary>Calls a message method (Awake, Start, Update, ...) if the component has one; a returned IEnumerator runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour b, string name)
        {
            var m = Find(b.GetType(), name);
            if (m == null) return;
            try
            {
                var r = m.Invoke(b, null);
                // A returned IEnumerator becomes a coroutine for any message here; Unity runs
                // Start that way but does not run Awake, Update or LateUpdate as coroutines.
                if (r is System.Collections.IEnumerator e) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
