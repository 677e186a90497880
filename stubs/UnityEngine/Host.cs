// Stand-in for the Unity engine's player loop. Unity itself is not rebuilt: this is the host's
// side (used by example/ and tests/) that makes the calls the engine makes: Awake, Start,
// FixedUpdate with physics, Update, coroutines, `await` continuations, destroys and scene loads,
// one frame of 0.02 s unscaled time at a time, paced to real time.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameSeconds = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        private static readonly List<Func<bool>> updaters = new List<Func<bool>>();
        private static LoopContext context = new LoopContext();
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static double nextFrameAt;
        private static string pendingScene;

        internal static long frame;
        internal static long fixedSteps;
        internal static double time;
        internal static double fixedTime;
        internal static bool inFixedStep;
        internal static float timeScale = 1f;
        internal static float fixedDeltaTime = 0.02f;

        // Input that the host feeds: keys held, keys and buttons pressed in the next frame only.
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<int> clicked = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Vector3 mousePosition;

        /// <summary>Exceptions thrown by the scripts, logged and passed over as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Set by Application.Quit: the run loops stop.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>An empty world: no objects, time 0, timeScale 1, fixedDeltaTime 0.02, no input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            updaters.Clear();
            context = new LoopContext();
            pendingScene = null;
            frame = fixedSteps = 0;
            time = fixedTime = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            held.Clear();
            pressed.Clear();
            clicked.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
            Errors.Clear();
            QuitRequested = false;
            Physics.Clear();
            SceneManagement.SceneManager.Clear();
            Application.Clear();
        }

        /// <summary>Takes an object out of the world to serve as a prefab for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        public static void Hold(KeyCode key) => held.Add(key);

        public static void Release(KeyCode key) => held.Remove(key);

        /// <summary>The key is down in the next frame only.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        /// <summary>The mouse button is pressed in the next frame only, at the given screen point.</summary>
        public static void Click(int button, Vector3 position)
        {
            mousePosition = position;
            clicked.Add(button);
        }

        /// <summary>An axis such as "Mouse ScrollWheel" reads the value in the next frame only.</summary>
        public static void Axis(string name, float value) => axes[name] = value;

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds / FrameSeconds));

        /// <summary>Runs frames until done() holds or the seconds of unscaled time run out.</summary>
        public static bool RunUntil(Func<bool> done, float seconds)
        {
            for (int i = 0; i < seconds / FrameSeconds && !QuitRequested; i++)
            {
                if (done())
                {
                    return true;
                }
                Frame();
            }
            return done();
        }

        public static void Frame()
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                frame++;
                time += FrameSeconds * timeScale;

                ForEachBehaviour(EnsureStarted);
                while (fixedTime + fixedDeltaTime <= time + 1e-9)
                {
                    fixedTime += fixedDeltaTime;
                    fixedSteps++;
                    inFixedStep = true;
                    ForEachBehaviour(b => Call(b, "FixedUpdate"));
                    Physics.Step(fixedDeltaTime);
                    ResumeRoutines(true);
                    inFixedStep = false;
                }
                ForEachBehaviour(b => Call(b, "Update"));
                foreach (Func<bool> updater in updaters.ToArray())
                {
                    if (!updater())
                    {
                        updaters.Remove(updater);
                    }
                }
                ResumeRoutines(false);
                context.Drain();
                DestroyDue();
                LoadPendingScene();
                pressed.Clear();
                clicked.Clear();
                axes.Clear();
                Pace();
            }
            finally
            {
                inFixedStep = false;
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        private static void Pace()
        {
            nextFrameAt = Math.Max(nextFrameAt + FrameSeconds, clock.Elapsed.TotalSeconds - FrameSeconds);
            double wait = nextFrameAt - clock.Elapsed.TotalSeconds;
            if (wait > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
        }

        internal static void AddUpdater(Func<bool> updater) => updaters.Add(updater);

        internal static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

        private static void ForEachBehaviour(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour b in Behaviours().ToArray())
            {
                if (b && b.enabled && b.gameObject.activeInHierarchy)
                {
                    action(b);
                }
            }
        }

        private static void EnsureStarted(MonoBehaviour b)
        {
            if (!b.started)
            {
                b.started = true;
                if (Messages.Send(b, "Start") is IEnumerator routine)
                {
                    StartRoutine(b, routine);
                }
            }
        }

        private static void Call(MonoBehaviour b, string message)
        {
            EnsureStarted(b);
            if (b && b.enabled && b.gameObject.activeInHierarchy)
            {
                Messages.Send(b, message);
            }
        }

        // Awake for each behaviour under go that is active and not yet awake.
        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.awoken && go.activeInHierarchy)
                {
                    b.awoken = true;
                    Messages.Send(b, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void LogException(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutine(IEnumerator routine)
        {
            foreach (Coroutine c in routines.Where(c => routine != null && c.routine == routine))
            {
                c.done = true;
            }
        }

        internal static void StopInactiveRoutines()
        {
            foreach (Coroutine c in routines.Where(c => !c.owner || !c.owner.gameObject.activeInHierarchy))
            {
                c.done = true;
            }
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                LogException(e);
                return;
            }
            c.waitFor = c.routine.Current;
            c.yieldedFrame = frame;
            c.fixedStep = inFixedStep ? fixedSteps : fixedSteps + 1;
            if (c.waitFor is WaitForSeconds w)
            {
                c.until = (inFixedStep ? fixedTime : time) + w.seconds;
            }
        }

        private static void ResumeRoutines(bool afterFixedStep)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (!c.done && (!c.owner || !c.owner.gameObject.activeInHierarchy))
                {
                    c.done = true;
                }
                if (c.done)
                {
                    routines.Remove(c);
                    continue;
                }
                bool due = c.waitFor is WaitForFixedUpdate
                    ? afterFixedStep && fixedSteps >= c.fixedStep
                    : !afterFixedStep && frame > c.yieldedFrame && (!(c.waitFor is WaitForSeconds) || time + 1e-9 >= c.until)
                        && (!(c.waitFor is Coroutine inner) || inner.done);
                if (due)
                {
                    Advance(c);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj)
            {
                destroys.Add((obj, time + delay));
            }
        }

        private static void DestroyDue()
        {
            foreach (var d in destroys.ToArray())
            {
                if (time + 1e-9 >= d.at)
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.transform.Detach();
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b && b.awoken)
            {
                Messages.Send(b, "OnDestroy");
            }
            c.destroyed = true;
            routines.ForEach(r => r.done |= ReferenceEquals(r.owner, c));
        }

        internal static void RequestScene(string name) => pendingScene = name;

        private static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent is null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            SceneManagement.SceneManager.Loaded(name);
        }

        // Runs what `await` posts on the loop's thread, as Unity's context does.
        private sealed class LoopContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));

            public override SynchronizationContext CreateCopy() => this;

            internal void Drain()
            {
                int count = queue.Count;
                for (int i = 0; i < count && queue.TryDequeue(out var item); i++)
                {
                    try
                    {
                        item.Item1(item.Item2);
                    }
                    catch (Exception e)
                    {
                        LogException(e);
                    }
                }
            }
        }
    }
}
