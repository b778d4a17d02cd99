// Not a Unity API: the stand-in's own engine loop, which plays the part of the Unity player. It holds
// the one scene, calls the lifecycle methods by name (private ones too, as Unity does), and runs
// frames and coroutines on simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool quitRequested;
        internal static KeyCode? keyDown;
        static int _frame;
        // Simulated seconds since the scene started.
        static double _time;

        // False once the application has quit.
        public static bool running { get; private set; }

        // A new start of the program: an empty scene, and the plug-ins' state as a new process has it.
        public static void NewScene()
        {
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            _time = 0;
            _frame = 0;
            quitRequested = false;
            keyDown = null;
            AudioListener.volume = 1;
            Soomla.Store.SoomlaStore.Reset();
            Area730.Notifications.AndroidNotifications.pending.Clear();
        }

        // Awake for every behaviour in the order they were added, then Start, then the first frame.
        public static void Start()
        {
            Send("Awake");
            Send("Start");
            running = true;
            Frame();
        }

        public static void Frame(float deltaTime = 0.02f)
        {
            _frame++;
            _time += deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                if (behaviours.Contains(behaviour) && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "Update");
            foreach (Routine routine in routines.ToArray())
                if (routines.Contains(routine) && routine.frame < _frame && _time >= routine.until - 1e-6)
                    Step(routine);
            keyDown = null;
            if (quitRequested)
                Quit();
        }

        // Frames of deltaTime until that many simulated seconds have passed, or the application quits.
        public static void Run(double seconds, float deltaTime = 0.02f)
        {
            double end = _time + seconds - 1e-6;
            while (running && _time < end)
                Frame(deltaTime);
        }

        // The key is down during the next frame.
        public static void Press(KeyCode key) => keyDown = key;

        public static void Pause(bool paused) => Send("OnApplicationPause", paused);

        public static void Quit()
        {
            Send("OnApplicationQuit");
            running = false;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = _frame;
            routine.until = _time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.transform.parent = null;
                behaviours.RemoveAll(b => b.gameObject == gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.RemoveComponent(component);
                behaviours.Remove(component as MonoBehaviour);
            }
            routines.RemoveAll(r => r.owner != null && !behaviours.Contains(r.owner));
        }

        static void Send(string method, params object[] args)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                if (behaviours.Contains(behaviour))
                    Send(behaviour, method, args);
        }

        static void Send(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                args.Select(a => a.GetType()).ToArray());
            if (info == null)
                return;
            // As in Unity, an exception in one script is logged and the others go on.
            try
            {
                info.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
