// Stand-in for Unity's coroutine and Invoke scheduling, resumed by the frame loop (PlayerLoop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scheduler
    {
        internal enum Phase { Update, EndOfFrame }

        sealed class Running
        {
            public Coroutine handle;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitFor;
            public int yieldFrame;
            public float waitUntil;
        }

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        static readonly List<Running> s_running = new List<Running>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly Dictionary<Type, PropertyInfo> s_isDone = new Dictionary<Type, PropertyInfo>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine handle = new Coroutine { m_Owner = owner, m_Routine = routine };
            Running r = new Running { handle = handle };
            r.stack.Push(routine);
            s_running.Add(r);
            Step(r);
            return handle;
        }

        // Runs the coroutine until it waits on something not yet ready, or ends.
        static void Step(Running r)
        {
            while (r.stack.Count > 0 && !r.handle.m_Done)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(r);
                    return;
                }
                if (r.handle.m_Done) return;
                if (!moved) { r.stack.Pop(); continue; }
                object y = top.Current;
                // A nested IEnumerator (a CustomYieldInstruction is one too: MoveNext is keepWaiting) runs as a sub-coroutine.
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { r.stack.Push(nested); continue; }
                Coroutine other = y as Coroutine;
                if (other != null && other.m_Done) continue;
                r.waitFor = y;
                r.yieldFrame = Time.frameCount;
                WaitForSeconds wfs = y as WaitForSeconds;
                if (wfs != null) r.waitUntil = Time.time + wfs.m_Seconds;
                return;
            }
            Finish(r);
        }

        static void Finish(Running r)
        {
            r.handle.m_Done = true;
            r.stack.Clear();
            s_running.Remove(r);
        }

        static bool Ready(Running r, Phase phase)
        {
            object y = r.waitFor;
            if (y is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.Update || Time.frameCount <= r.yieldFrame) return false;
            if (y == null) return true;
            if (y is WaitForSeconds) return Time.time >= r.waitUntil;
            Coroutine c = y as Coroutine;
            if (c != null) return c.m_Done;
            // AsyncOperation, WWW-like and any other object with a public bool isDone: wait until it is true.
            PropertyInfo isDone = IsDoneProperty(y.GetType());
            // A yielded object of any type with a public bool isDone is waited on until it turns
            // true, whereas Unity resumes after one frame for a yielded type it does not know.
            if (isDone != null)
            {
                try { return (bool)isDone.GetValue(y, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return true; }
            }
            return true; // null-like: a MonoBehaviour or any other object waits one frame
        }

        static PropertyInfo IsDoneProperty(Type t)
        {
            PropertyInfo p;
            if (!s_isDone.TryGetValue(t, out p))
            {
                p = t.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.PropertyType != typeof(bool)) p = null;
                s_isDone[t] = p;
            }
            return p;
        }

        internal static void Resume(Phase phase)
        {
            foreach (Running r in s_running.ToArray())
            {
                if (r.handle.m_Done) continue;
                MonoBehaviour owner = r.handle.m_Owner;
                if (owner.m_destroyed) { Finish(r); continue; }
                if (!Ready(r, phase)) continue;
                r.waitFor = null;
                Step(r);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Running r in s_running.ToArray())
                if (r.handle.m_Owner == owner && r.handle.m_Routine == routine) Finish(r);
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            foreach (Running r in s_running.ToArray())
                if (r.handle == routine) Finish(r);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Running r in s_running.ToArray())
                if (ReferenceEquals(r.handle.m_Owner, owner)) Finish(r);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        internal static void RunInvokes()
        {
            foreach (Invocation i in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(i) || i.due > Time.time) continue;
                if (i.owner.m_destroyed) { s_invokes.Remove(i); continue; }
                if (i.repeat > 0f) i.due += i.repeat; else s_invokes.Remove(i);
                if (PlayerLoop.FindMethod(i.owner.GetType(), i.method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else PlayerLoop.Call(i.owner, i.method);
            }
        }
    }
}
