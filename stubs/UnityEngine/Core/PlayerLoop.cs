// Stand-in for Unity's player loop: the live objects, the MonoBehaviour messages (found by name) and one frame's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        static readonly List<GameObject> s_gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Object> s_pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> s_delayedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // Called once per frame after LateUpdate (the loading part completes its async operations here).
        internal static event Action LateFrameTasks;

        // ---- registry ----
        internal static void RegisterGameObject(GameObject go) { s_gameObjects.Add(go); }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            foreach (GameObject go in s_gameObjects.ToArray())
                if (!go.m_destroyed && IsInScene(go)) yield return go;
        }

        internal static IEnumerable<GameObject> RootGameObjects()
        {
            foreach (GameObject go in AllGameObjects())
                if (go.m_transform.m_parent == null) yield return go;
        }

        // An object under a root marked as an asset (a loaded prefab) is not in the scene: no messages, not found.
        internal static bool IsInScene(GameObject go)
        {
            return !go.m_transform.root.gameObject.m_isAsset;
        }

        internal static IEnumerable<Object> FindLive(Type type, bool first)
        {
            foreach (GameObject go in AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (Component c in go.m_components.ToArray())
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void RootChanged(GameObject go, bool isRoot) { }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_methods.TryGetValue(type, out byName)) s_methods[type] = byName = new Dictionary<string, MethodInfo>();
            string key = paramCount == 0 ? name : name + "/" + paramCount;
            MethodInfo found;
            if (byName.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition) { found = m; break; }
            byName[key] = found;
            return found;
        }

        internal static bool HasMethod(MonoBehaviour mb, string name) { return FindMethod(mb.GetType(), name, 0) != null; }

        // Calls a message by name; an exception is logged and the loop goes on. An IEnumerator result runs as a coroutine.
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return;
            object result;
            try { result = m.Invoke(mb, args == null || args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return; }
            catch (Exception e) { Debug.LogException(e); return; }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && mb.gameObject != null && mb.gameObject.activeInHierarchy) Scheduler.Start(mb, routine);
        }

        // ---- lifecycle ----
        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            s_behaviours.Add(mb);
            GameObject go = mb.gameObject;
            if (go.activeInHierarchy && IsInScene(go)) AwakeAndEnable(mb);
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy && !mb.m_enableCalled)
            {
                mb.m_enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_enableCalled) return;
            mb.m_enableCalled = false;
            Call(mb, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy || !IsInScene(mb.gameObject)) return;
            if (mb.enabled) AwakeAndEnable(mb); else Disable(mb);
        }

        // Sends Awake/OnEnable (or OnDisable) to the behaviours of the objects whose activeInHierarchy changed.
        internal static void HierarchyActivationChanged(GameObject go, bool active)
        {
            if (!IsInScene(go)) return;
            List<GameObject> changed = new List<GameObject>();
            CollectChanged(go, changed);
            foreach (GameObject g in changed)
            {
                if (g.m_destroyed || g.activeInHierarchy != active) continue;
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_destroyed) continue;
                    if (active) AwakeAndEnable(mb);
                    else { Disable(mb); Scheduler.StopAll(mb); }
                }
            }
        }

        static void CollectChanged(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform ch in go.m_transform.m_children)
                if (ch.gameObject.m_activeSelf) CollectChanged(ch.gameObject, into);
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f) s_delayedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!s_pendingDestroy.Contains(obj)) s_pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                DestroyComponent(c);
                if (c.gameObject != null) c.gameObject.m_components.Remove(c);
                return;
            }
            obj.m_destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Disable(mb);
                if (mb.m_awoken) Call(mb, "OnDestroy");
                Scheduler.StopAll(mb);
                Scheduler.CancelInvoke(mb, null);
            }
            c.m_destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            CollectSubtree(go, all);
            foreach (GameObject g in all)
                foreach (Component c in g.m_components.ToArray())
                    if (!c.m_destroyed) DestroyComponent(c);
            Transform p = go.m_transform.m_parent;
            if (p != null) p.m_children.Remove(go.m_transform);
            foreach (GameObject g in all) { g.m_destroyed = true; g.m_transform.m_destroyed = true; }
        }

        static void CollectSubtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform ch in go.m_transform.m_children.ToArray()) CollectSubtree(ch.gameObject, into);
        }

        static void ProcessDestroys()
        {
            for (int i = s_delayedDestroy.Count - 1; i >= 0; i--)
                if (s_delayedDestroy[i].Key <= Time.time)
                {
                    ScheduleDestroy(s_delayedDestroy[i].Value, 0f);
                    s_delayedDestroy.RemoveAt(i);
                }
            for (int guard = 0; s_pendingDestroy.Count > 0 && guard < 1000; guard++)
            {
                Object[] batch = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            s_gameObjects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
        }

        // ---- the frame ----
        static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_destroyed && mb.m_started && mb.isActiveAndEnabled && IsInScene(mb.gameObject);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (Runs(mb) && HasMethod(mb, message)) Call(mb, message);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_behaviours.ToArray())
                {
                    if (mb.m_started || mb.m_destroyed || !mb.m_awoken || !mb.isActiveAndEnabled || !IsInScene(mb.gameObject)) continue;
                    mb.m_started = true;
                    any = true;
                    Call(mb, "Start");
                }
                if (!any) return;
            }
        }

        internal static void RunFrame(float deltaTime)
        {
            // A negative step becomes zero, but there is no upper cap. Unity limits Time.deltaTime
            // by Time.maximumDeltaTime, so a long host step gives a larger deltaTime here than it
            // would in Unity.
            if (deltaTime < 0f) deltaTime = 0f;
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Application.s_frameClock += deltaTime;

            RunStarts();
            // FixedUpdate runs exactly once per frame with the frame's deltaTime. Unity calls it
            // zero or more times per frame, on the fixed timestep of Time.fixedDeltaTime.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            Scheduler.Resume(Scheduler.Phase.Update);
            Scheduler.RunInvokes();
            Broadcast("LateUpdate");
            Action tasks = LateFrameTasks;
            if (tasks != null)
            {
                try { tasks(); } catch (Exception e) { Debug.LogException(e); }
            }
            // OnGUI is called once per frame here. Unity calls it once per GUI event, at least for
            // layout and repaint, so it often runs several times a frame.
            Broadcast("OnGUI");
            Scheduler.Resume(Scheduler.Phase.EndOfFrame);
            ProcessDestroys();
        }

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && IsInScene(mb.gameObject) && FindMethod(mb.GetType(), message, args.Length) != null) Call(mb, message, args);
        }

        internal static void DestroyAll()
        {
            foreach (GameObject go in new List<GameObject>(RootGameObjects())) DestroyNow(go);
            ProcessDestroys();
        }
    }
}
