// Stand-in for the Unity engine, not Unity's code. Host is the stand-in's own class for the host's
// part: stepping a frame, pressing input for the coming frame, the editor's gizmo pass and
// clearing everything. Time, Input, Cursor, Screen, Application, Debug and Gizmos are as the
// scripts in src/ call them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double time;
        internal static int frame;

        /// <summary>
        /// One frame: Start for new components, trigger messages, Update, due invokes and
        /// coroutines, the audio of the frame, then a requested scene load; input pressed for this
        /// frame is released.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;

            foreach (var component in ActiveComponents().Where(c => !c.started))
            {
                if (IsRunning(component))
                {
                    component.started = true;
                    Call(component, "Start");
                }
            }
            Physics.SendTriggerMessages();
            foreach (var component in ActiveComponents().Where(c => c.started))
            {
                if (IsRunning(component))
                {
                    Call(component, "Update");
                }
            }
            foreach (var invoke in invokes.Where(i => i.time <= time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.target)
                {
                    Call(invoke.target, invoke.method);
                }
            }
            foreach (var coroutine in coroutines.ToList())
            {
                bool due = coroutine.frame < frame && coroutine.resumeAt <= time;
                if (!IsRunning(coroutine.owner) || (due && !coroutine.Step()))
                {
                    coroutines.Remove(coroutine);
                }
            }
            AudioListener.Mix(deltaTime);
            SceneManager.LoadRequested();
            Input.Release();
        }

        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        public static void PressMouseButton(int button) => Input.buttons.Add(button);

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        public static void DrawGizmos()
        {
            foreach (var component in ActiveComponents())
            {
                Call(component, "OnDrawGizmos");
            }
        }

        public static void Reset()
        {
            foreach (var go in objects.ToList())
            {
                Object.Destroy(go);
            }
            coroutines.Clear();
            invokes.Clear();
            time = 0.0;
            frame = 0;
            Time.deltaTime = 0.0f;
            Input.Release();
            Cursor.lockState = CursorLockMode.None;
            Gizmos.color = Color.white;
            Application.Reset();
            SceneManager.Reset();
            AudioListener.Reset();
            Physics.Reset();
        }

        internal static List<Component> ActiveComponents() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

        static bool IsRunning(Component component) => component && component.gameObject.activeInHierarchy;

        /// <summary>
        /// Calls a message method by name, private ones too, when the component's class has one.
        /// </summary>
        internal static void Call(Component component, string method, params object[] args)
        {
            var info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(component, info.GetParameters().Length == 0 ? null : args);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.time;
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<int> buttons = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static bool GetMouseButtonDown(int button) => buttons.Contains(button);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0.0f;

        internal static void Release()
        {
            keys.Clear();
            buttons.Clear();
            axes.Clear();
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Screen
    {
        public static int width => 1920;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();

        internal static void Reset() => quitting = null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Nothing is drawn: each call writes what it was asked to draw to the console.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size) => Console.WriteLine($"Gizmos.DrawCube {color} at {center} size {size}");

        public static void DrawWireCube(Vector3 center, Vector3 size) => Console.WriteLine($"Gizmos.DrawWireCube {color} at {center} size {size}");
    }
}
