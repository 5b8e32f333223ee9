// Stand-in for the Unity engine, written from the game's calls: the player loop, messages by
// name, scene loading, and the host's side of them (scene builders, frames, error count).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool loading;
        internal static readonly List<MonoBehaviour> looping = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly Dictionary<Type, bool> loops = new Dictionary<Type, bool>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string requestedScene;

        /// <summary>Errors and exceptions logged since the start.</summary>
        public static int ErrorCount { get; internal set; }
        public static bool QuitRequested { get; internal set; }
        public static string ActiveScene { get; private set; }
        public static IEnumerable<GameObject> SceneObjects => objects.Where(go => go.InScene).ToArray();

        public static void RegisterScene(string name, Action builder) => sceneBuilders[name] = builder;
        public static bool HasScene(string name) => sceneBuilders.ContainsKey(name);

        /// <summary>Drops every object and static engine state, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyTree(go);
            objects.Clear();
            looping.Clear();
            colliders.Clear();
            bodies.Clear();
            pendingDestroy.Clear();
            Physics2D.Reset();
            requestedScene = null;
            ErrorCount = 0;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
        }

        /// <summary>One frame: Start (also for behaviours made during it), FixedUpdate and physics, Update, then destroys and a requested scene load.</summary>
        public static void Frame()
        {
            Input.BeginFrame();
            for (int i = 0; i < looping.Count; i++) StartIfNeeded(looping[i]);
            // Exactly one FixedUpdate pass and one physics step run per frame while timeScale is
            // above zero, whereas Unity runs as many fixed steps as the elapsed time calls for,
            // which can be none or several.
            if (Time.timeScale > 0)
            {
                Time.inFixedStep = true;
                foreach (MonoBehaviour mb in Behaviours()) if (Live(mb)) Send(mb, "FixedUpdate");
                Physics2D.Step();
                Time.inFixedStep = false;
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                StartIfNeeded(mb);
                if (Live(mb)) Send(mb, "Update");
            }
            EndOfFrame();
            Time.EndFrame();
        }

        /// <summary>Runs the destroys and a scene load that are due.</summary>
        public static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            if (requestedScene != null)
            {
                string name = requestedScene;
                requestedScene = null;
                LoadNow(name);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                Physics2D.EndContacts(go);
                DestroyTree(go);
            }
            else if (obj is Component c) DestroyComponent(c);
        }

        static void LoadNow(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keptOnLoad) DestroyTree(go);
            pendingDestroy.Clear();
            int first = objects.Count;
            loading = true;
            try { sceneBuilders[name](); }
            finally { loading = false; }
            ActiveScene = name;
            foreach (GameObject go in objects.Skip(first).ToArray())
                foreach (Component c in go.components) Cloner.Deserialize(c);
            foreach (GameObject go in objects.Skip(first).ToArray())
                if (go.transform.parent == null) Refresh(go);
        }

        /// <summary>Keeps the components that frames and physics walk, in the order they were added.</summary>
        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Type type = mb.GetType();
                if (!loops.TryGetValue(type, out bool loop))
                    loops[type] = loop = new[] { "Start", "FixedUpdate", "Update" }.Any(m => FindMessage(type, m, 0) != null);
                if (loop) looping.Add(mb);
            }
            else if (c is Collider2D collider) colliders.Add(collider);
            else if (c is Rigidbody2D body) bodies.Add(body);
        }

        static MonoBehaviour[] Behaviours() => looping.ToArray();

        static bool Live(MonoBehaviour mb) =>
            !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.InScene && mb.gameObject.activeInHierarchy;

        static void StartIfNeeded(MonoBehaviour mb)
        {
            if (!mb.started && Live(mb))
            {
                mb.started = true;
                Send(mb, "Start");
            }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as the object's and its children's state asks.</summary>
        internal static void Refresh(GameObject go)
        {
            if (loading || !go.InScene) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (!mb.awoken && go.activeInHierarchy)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                bool shouldBeOn = mb.awoken && mb.enabled && go.activeInHierarchy && !mb.destroyed;
                if (shouldBeOn != mb.enableSent)
                {
                    mb.enableSent = shouldBeOn;
                    Send(mb, shouldBeOn ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
            Physics2D.Forget(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.enableSent)
                {
                    mb.enableSent = false;
                    Send(mb, "OnDisable");
                }
                Send(mb, "OnDestroy");
            }
            c.destroyed = true;
            looping.Remove(c as MonoBehaviour);
            colliders.Remove(c as Collider2D);
            bodies.Remove(c as Rigidbody2D);
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        /// <summary>Calls the message the behaviour's class declares under that name, private ones too.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo method = FindMessage(mb.GetType(), message, args.Length);
            if (method == null) return;
            try { method.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == argCount);
            return messages[(type, message)] = found;
        }
    }
}
