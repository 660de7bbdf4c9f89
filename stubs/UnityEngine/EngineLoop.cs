// Stands in for the engine's player loop: the one entry point through which the host runs frames, presses
// keys, sends application messages and clears the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public Action action;
        }

        internal static double now;
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        private static bool _inFrame, _sceneToLoad;

        // One frame: Start of new behaviours, Update of active enabled ones, then due Invoke timers, tweens
        // and coroutines.
        public static void Frame(float deltaTime)
        {
            _inFrame = true;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            Input.keysDown = _pressed;
            _pressed = new HashSet<KeyCode>();
            var behaviours = SceneGraph.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours)
                if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Call(b, FindMethod(b.GetType(), "Start"));
                }
            foreach (var b in behaviours)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, FindMethod(b.GetType(), "Update"));
            Timer timer;
            while ((timer = timers.Where(t => t.due <= now + 1e-5).OrderBy(t => t.due).FirstOrDefault()) != null)
            {
                timers.Remove(timer);
                timer.action();
            }
            foreach (var c in routines.ToList())
                if (c.Due && !c.owner.destroyed) Run(c.owner, c.Step);
            routines.RemoveAll(c => c.done);
            Input.keysDown.Clear();
            _inFrame = false;
            if (_sceneToLoad) LoadScene();
        }

        // Runs frames of 1/30 s for the given game time.
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds * 30 - 1e-3); i > 0; i--) Frame(1 / 30f);
        }

        // The key counts as pressed (Input.GetKeyDown) during the next frame.
        public static void PressKey(KeyCode key) { _pressed.Add(key); }

        // Sends a message such as OnApplicationPause(bool) or OnApplicationQuit to every active behaviour.
        public static void Broadcast(string methodName, params object[] args)
        {
            foreach (var b in SceneGraph.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
                if (b.awoken && !b.destroyed) Call(b, FindMethod(b.GetType(), methodName), args);
        }

        // A prefab: an object outside the scene (no Awake, Start, Update or Find) whose clones are live.
        public static GameObject Prefab(string name) { return new GameObject(name) { asset = true }; }

        // Destroys every object and drops every timer, tween and coroutine.
        public static void Reset()
        {
            foreach (var go in SceneGraph.objects.ToList()) SceneGraph.Destroy(go);
            SceneGraph.objects.Clear();
            timers.Clear();
            routines.Clear();
            _pressed.Clear();
            _sceneToLoad = false;
        }

        // A scene load happens at the end of the running frame, or at once between frames.
        internal static void LoadScene()
        {
            if (_inFrame)
            {
                _sceneToLoad = true;
                return;
            }
            Reset();
            SceneManagement.SceneManager.SceneLoader?.Invoke();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .OrderBy(m => m.GetParameters().Length).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                _methods[(type, name)] = method;
            }
            return method;
        }

        // Calls a message on a behaviour; as in the engine, an exception is logged and the loop goes on.
        internal static void Call(MonoBehaviour b, MethodInfo method, params object[] args)
        {
            if (method != null) Run(b, () => method.Invoke(b, method.GetParameters().Length == 0 ? null : args.Take(1).ToArray()));
        }

        internal static void Run(MonoBehaviour b, Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Debug.LogError((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e) + " (" + b.GetType().Name + ")");
            }
        }
    }
}
