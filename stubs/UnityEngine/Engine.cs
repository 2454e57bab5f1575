// Stands in for the Unity engine's player loop: the host starts a scene and plays its frames here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        // An empty scene: no objects, time 0, nothing held.
        public static void NewScene()
        {
            objects.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Input.Hold(new Dictionary<string, float>(), new string[0]);
            Input.NextFrame();
        }

        // One frame: Start once on each new MonoBehaviour, then Update on each, then LateUpdate on each.
        public static void Frame(float deltaTime)
        {
            // Unlike Unity's player loop, a frame here runs no FixedUpdate and no physics step.
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            behaviours.ForEach(behaviour => Call(behaviour, "Update"));
            behaviours.ForEach(behaviour => Call(behaviour, "LateUpdate"));
            Input.NextFrame();
        }

        private static void Call(MonoBehaviour behaviour, string message)
        {
            // Only public methods are found, while Unity calls Start, Update and LateUpdate
            // whatever their access.
            behaviour.GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(behaviour, null);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        private static Dictionary<string, float> axes = new Dictionary<string, float>();

        private static HashSet<string> held = new HashSet<string>();

        private static HashSet<string> heldLastFrame = new HashSet<string>();

        // What the player holds from this frame on: these axes and buttons, and nothing else.
        public static void Hold(Dictionary<string, float> axes, IEnumerable<string> buttons)
        {
            Input.axes = axes;
            held = new HashSet<string>(buttons);
        }

        internal static void NextFrame()
        {
            heldLastFrame = new HashSet<string>(held);
        }

        public static float GetAxis(string axisName)
        {
            // An axis or button never held reads 0 or false here, where Unity throws for a name
            // not set up in its input settings.
            axes.TryGetValue(axisName, out float value);
            return value;
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return held.Contains(buttonName) && !heldLastFrame.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return !held.Contains(buttonName) && heldLastFrame.Contains(buttonName);
        }
    }
}
