// Stand-in for the Unity engine's player loop (the engine is not available here): it keeps the
// live GameObjects, sends the life-cycle messages (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable, OnDestroy) by name, runs Invoke and coroutines, and destroys at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Exception> Errors = new List<Exception>();
        internal static bool endOfFrame;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
        }

        internal static void Clear()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            Objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            Errors.Clear();
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
                foreach (GameObject go in Tree(child.gameObject))
                    yield return go;
        }

        // Brings the messages of a subtree in line with its state: Awake once when first active,
        // OnEnable when active and enabled, OnDisable when no longer so.
        internal static void Refresh(GameObject root)
        {
            foreach (GameObject go in Tree(root).ToArray())
            {
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed)
                        continue;
                    if (active && !c.awoken)
                    {
                        c.awoken = true;
                        c.EngineAwake();
                        Call(c, "Awake");
                    }
                    Behaviour b = c as Behaviour;
                    bool shouldLive = active && c.awoken && (b == null || b.enabled) && !c.destroyPending;
                    if (shouldLive && !c.live)
                    {
                        c.live = true;
                        Call(c, "OnEnable");
                    }
                    else if (!shouldLive && c.live)
                    {
                        c.live = false;
                        Call(c, "OnDisable");
                        if (!go.activeInHierarchy && c is MonoBehaviour)
                            StopCoroutines((MonoBehaviour)c, r => true);
                    }
                }
            }
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            var key = (type, name);
            MethodInfo found;
            if (messages.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethod)
                    .OrderBy(m => m.GetParameters().Length)
                    .FirstOrDefault();
            }
            messages[key] = found;
            return found;
        }

        // Sends a message by name, whatever its access; returns whether the component has it.
        internal static bool Call(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour))
                return false;
            MethodInfo m = FindMessage(c.GetType(), name);
            if (m == null)
                return false;
            int count = m.GetParameters().Length;
            if (count > args.Length)
                return false;
            try
            {
                object result = m.Invoke(c, args.Take(count).ToArray());
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                    StartCoroutine((MonoBehaviour)c, routine, name);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void SendToObject(GameObject go, string name, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed)
                    Call(c, name, args);
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return Objects.ToArray().SelectMany(go => go.components.ToArray())
                .OfType<MonoBehaviour>().Where(b => b.live && !b.destroyed);
        }

        internal static void RunStarts()
        {
            foreach (MonoBehaviour b in LiveBehaviours().Where(b => !b.started).ToArray())
            {
                if (!b.live || b.started)
                    continue;
                b.started = true;
                Call(b, "Start");
            }
        }

        internal static void RunUpdates(string message)
        {
            foreach (MonoBehaviour b in LiveBehaviours().ToArray())
            {
                if (b.live && b.started && !b.destroyed)
                    Call(b, message);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => i.target == target && (method == null || i.method == method));
        }

        internal static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Contains(i))
                    continue;
                if (i.target == null)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (i.repeat > 0)
                    i.due += i.repeat;
                else
                    invokes.Remove(i);
                Call(i.target, i.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine(owner, routine, methodName);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            routines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in routines.Where(r => r.owner == owner && which(r)).ToArray())
            {
                co.done = true;
                routines.Remove(co);
            }
        }

        static void Advance(Coroutine co)
        {
            co.wait = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    more = false;
                    co.stack.Clear();
                    co.stack.Push(top);
                }
                if (co.done)
                    return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        routines.Remove(co);
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = current;
                co.resumeFrame = Time.frameCount + 1;
                WaitForSeconds seconds = current as WaitForSeconds;
                if (seconds != null)
                    co.resumeTime = Time.time + seconds.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool atEndOfFrame)
        {
            object wait = co.wait;
            if (wait is WaitForEndOfFrame)
                return atEndOfFrame;
            if (atEndOfFrame)
                return false;
            if (wait is WaitForSeconds)
                return Time.time + 1e-5f >= co.resumeTime;
            Coroutine other = wait as Coroutine;
            if (other != null)
                return other.done;
            return Time.frameCount >= co.resumeFrame;
        }

        internal static void RunCoroutines(bool atEndOfFrame)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done || !routines.Contains(co))
                    continue;
                if (co.owner == null)
                {
                    routines.Remove(co);
                    continue;
                }
                if (Ready(co, atEndOfFrame))
                    Advance(co);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            if (delay <= 0)
                obj.destroyPending = true;
        }

        internal static void RunDestroys()
        {
            foreach (var pair in destroys.Where(p => p.Value <= Time.time + 1e-5f).ToArray())
            {
                destroys.Remove(pair);
                if (pair.Key != null)
                    DestroyNow(pair.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                foreach (GameObject g in Tree(go).Reverse().ToArray())
                {
                    foreach (Component c in g.components.ToArray())
                        DestroyComponent(c);
                    g.destroyed = true;
                    Objects.Remove(g);
                }
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                DestroyComponent(comp);
                comp.gameObject.RemoveComponent(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed)
                return;
            if (c.live)
            {
                c.live = false;
                Call(c, "OnDisable");
            }
            if (c.awoken)
                Call(c, "OnDestroy");
            c.destroyed = true;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                StopCoroutines(b, r => true);
                CancelInvoke(b, null);
            }
        }
    }
}
