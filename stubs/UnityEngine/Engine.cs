// Stand-in for the Unity player itself: the scene's root objects, activation, the frame loop and level loading.
// The host (the example, or a test) composes scenes through composeScene and drives frames with Frame().
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Composes the named scene's objects; called by LoadScene while no message runs.</summary>
        public static Action<string> composeScene;
        /// <summary>While true, new objects get no Awake or OnEnable until the scene is composed.</summary>
        public static bool composing;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string pendingLevel;

        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at;
        }

        internal static void AddRoot(GameObject go)
        {
            roots.Add(go);
        }

        /// <summary>Takes a composed object out of the scene: it becomes a prefab template that only Instantiate copies.</summary>
        public static void MakeTemplate(GameObject go)
        {
            roots.Remove(go);
        }

        static bool Live(GameObject go)
        {
            return !composing && !go.destroyed && roots.Contains(go.transform.root.gameObject) && go.activeInHierarchy;
        }

        /// <summary>Awake (the first time) and OnEnable for each behaviour of an active, live subtree.</summary>
        internal static void Activate(GameObject go)
        {
            if (!Live(go)) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Awaken(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!Live(mb.gameObject)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.CallMessage("Awake", null, false);
            }
            if (mb.enabled && !mb.IsDead) mb.CallMessage("OnEnable", null, false);
        }

        /// <summary>OnDisable for the enabled behaviours of a subtree that is going inactive; their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    mb.StopAllCoroutines();
                    if (mb.enabled) mb.CallMessage("OnDisable", null, false);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.IsDead) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && c.gameObject.activeInHierarchy) mb.CallMessage("OnDisable", null, false);
                    mb.CallMessage("OnDestroy", null, false);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            Deactivate(go);
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken) mb.CallMessage("OnDestroy", null, false);
                t.gameObject.destroyed = true;
            }
            roots.Remove(go);
            go.transform.Detach();
        }

        /// <summary>Unloads the current scene (all roots not kept by DontDestroyOnLoad), then composes and awakens the named one.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.keepOnLoad) DestroyNow(root);
            Application.loadedLevelName = name;
            var before = new HashSet<GameObject>(roots);
            composing = true;
            try { composeScene?.Invoke(name); }
            finally { composing = false; }
            foreach (GameObject root in roots.ToArray())
                if (!before.Contains(root)) Activate(root);
        }

        /// <summary>Behaviours of the live scene, in hierarchy order.</summary>
        internal static List<MonoBehaviour> Behaviours() { return FindAll<MonoBehaviour>(); }

        /// <summary>Components of type T on active objects of the live scene, in hierarchy order.</summary>
        internal static List<T> FindAll<T>() where T : class
        {
            var list = new List<T>();
            foreach (GameObject root in roots.ToArray()) list.AddRange(root.GetComponentsInChildren<T>());
            return list;
        }

        /// <summary>One frame: Start, Update, due Invokes and coroutines, OnGUI, end-of-frame coroutines, deferred
        /// destroys, a pending level load, then the clock.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.enabled && mb.awoken && !mb.IsDead && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    mb.CallMessage("Start", null, false);
                }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && !mb.IsDead && mb.gameObject.activeInHierarchy) mb.CallMessage("Update", null, false);
            foreach (Invocation i in invokes.ToArray())
                if (i.at <= Time.time && invokes.Remove(i) && !i.owner.IsDead) i.owner.CallMessage(i.method, null, false);
            StepAll(false);
            GUI.Frame();
            StepAll(true);
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
            Time.Advance();
        }

        static void StepAll(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.IsDead) { coroutines.Remove(co); continue; }
                if ((co.wait is WaitForEndOfFrame) != endOfFrame) continue;
                Step(co);
            }
        }

        /// <summary>Runs a coroutine to its next yield; exceptions end it and are logged.</summary>
        internal static void Step(Coroutine co)
        {
            try
            {
                while (co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext()) { co.stack.Pop(); continue; }
                    if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                    co.wait = top.Current;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message + " in a coroutine of " + co.owner.GetType().Name + "\n" + e.StackTrace);
            }
            co.done = true;
            coroutines.Remove(co);
        }

        /// <summary>Empties the scene and the queues and restores the time scale (between games).</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingLevel = null;
            Time.Reset();
        }
    }
}
