// Stand-in for the Unity player loop: Awake once when a component's object is or becomes active in the
// hierarchy; Start once before its first Update (a Start returning IEnumerator runs as a coroutine);
// then Update, coroutines and LateUpdate each frame, for enabled behaviours on active objects.
// Coroutines wait in scaled time, so Time.timeScale 0 holds them. StandIn.Frame is the only member that
// is not Unity's: the host calls it to run one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static double time;
        static int frame;

        public static void Frame(float seconds)
        {
            frame++;
            time += seconds * Time.timeScale;
            SendAll("Start");
            SendAll("Update");
            foreach (Routine routine in routines.ToList())
                if (routine.frame < frame && time >= routine.until)
                {
                    routines.Remove(routine);
                    Step(routine);
                }
            SendAll("LateUpdate");
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps) => Step(new Routine { owner = owner, steps = steps });

        static void Step(Routine routine)
        {
            if (!routine.owner || !routine.owner.gameObject.activeInHierarchy || !routine.steps.MoveNext()) return;
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.until = time + (wait == null ? 0 : wait.seconds);
            routine.frame = frame;
            routines.Add(routine);
        }

        // Start goes to the behaviours not started yet; Update and LateUpdate to the started ones.
        static void SendAll(string message)
        {
            foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.started == (message != "Start"))
                {
                    behaviour.started = true;
                    Send(behaviour, message);
                }
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            object result = method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            if (result is IEnumerator) behaviour.StartCoroutine((IEnumerator)result);
        }
    }
}
