// Stand-in for Unity's player loop, Time, Random and Application (Unity can't be had here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the active scene one frame at a time, in Unity's order (host).
    /// </summary>
    public static class Engine
    {
        internal static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        internal static bool inFrame;

        public static void Frame()
        {
            inFrame = true;
            Time.now += Time.deltaTime;
            Behaviours().ForEach(Begin);
            if (Time.timeScale > 0f)
            {
                // Here FixedUpdate and the physics step run exactly once per frame with the same
                // step, unlike Unity, where the number of fixed steps per frame depends on elapsed
                // time.
                Broadcast("FixedUpdate");
                Physics.Step(SceneManager.shown.ToList(), Time.deltaTime);
            }
            Broadcast("Update");
            foreach (var c in coroutines.ToList().Where(c => c.due <= Time.now + 1e-6))
            {
                coroutines.Remove(c);
                if (!c.owner.gameObject.destroyed)
                {
                    Resume(c.owner, c.routine);
                }
            }
            Broadcast("LateUpdate");
            foreach (var d in destroys.ToList().Where(d => d.due <= Time.now + 1e-6))
            {
                destroys.Remove(d);
                Remove(d.target);
            }
            Input.EndFrame();
            inFrame = false;
            SceneManager.LoadPending();
        }

        internal static void Clear()
        {
            coroutines.Clear();
            destroys.Clear();
            Physics.Clear();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())                                 //Runs to its next yield
            {
                // Yielding null or anything other than WaitForSeconds throws here, unlike Unity,
                // where yield return null resumes next frame.
                coroutines.Add((owner, routine, Time.now + ((WaitForSeconds)routine.Current).seconds));
            }
        }

        internal static void Send(MonoBehaviour script, string message, object argument = null)
        {
            if (!script.gameObject.activeInHierarchy)
            {
                return;                                             //Hidden objects get no messages
            }
            Begin(script);
            Invoke(script, message, argument);
        }

        private static void Begin(MonoBehaviour script)
        {
            if (!script.started)
            {
                script.started = true;                              //Start comes before any other message
                Invoke(script, "Start", null);
            }
        }

        private static void Invoke(MonoBehaviour script, string message, object argument)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().ToList();
        }

        private static void Broadcast(string message)
        {
            Behaviours().ForEach(script => Send(script, message));
        }

        private static void Remove(GameObject target)
        {
            target.destroyed = true;
            SceneManager.objects.Remove(target);
            target.transform.parent?.children.Remove(target.transform);
            target.transform.children.ToList().ForEach(child => Remove(child.gameObject));
        }
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1f;
        public static float deltaTime => 0.02f * timeScale;         //One fixed step a frame, 50 frames a second
        public static float time => (float)now;                     //Host: game time, for the screen
    }

    public static class Random
    {
        private static readonly System.Random numbers = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return numbers.Next(minInclusive, maxExclusive);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            // Only raises quitting, and nothing closes, unlike a Unity player build, which exits.
            quitting?.Invoke();
        }
    }
}
