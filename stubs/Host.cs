// The engine stand-in's host side: Unity's player loop and scene loader, which the example and
// the tests drive. Each frame runs Start, Update (and the engine's own components), Invoke,
// coroutines and LateUpdate, then the end-of-frame destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // Scene names in build order, and the host's builder for a scene that is loaded.
        public static string[] scenes = { };
        public static Action<string> sceneLoaded;

        internal static Scene scene;
        internal static Scene? next;
        internal static AsyncOperation loading;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Action> later = new List<Action>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, rate;
            public bool cancelled;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
            public bool done;
        }

        // The key counts as pressed, or released, during the next frame.
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Release(KeyCode key) => released.Add(key);

        // Fills a field, private or static ones too, as Unity's scene loader fills serialized ones.
        public static void SetField(object target, string field, object value)
        {
            var type = target as Type ?? target.GetType();
            type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target is Type ? null : target, value);
        }

        // A scene object with a script: built inactive, its fields set, then activated, as a scene
        // load does.
        public static T Make<T>(string name, Action<T> set = null, string tag = "Untagged", bool active = true) where T : Component, new()
        {
            var go = new GameObject(name) { tag = tag };
            go.SetActive(false);
            var script = go.AddComponent<T>();
            set?.Invoke(script);
            go.SetActive(active);
            return script;
        }

        // An empty scene object, such as a panel or a spawn point.
        public static GameObject Empty(string name, bool active = true)
        {
            var go = new GameObject(name);
            go.SetActive(active);
            return go;
        }

        public static GameObject[] Empties(string name, int count, bool active = true) => Enumerable.Range(1, count).Select(i => Empty(name + i, active)).ToArray();

        // Runs frames of step seconds for the given time, or until the condition holds.
        public static void Run(float seconds, Func<bool> until = null, float step = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f && !(until?.Invoke() ?? false); t += step) Frame(step);
        }

        public static void Frame(float step = 0.02f)
        {
            frame++;
            // Each frame lasts exactly step seconds scaled by Time.timeScale, unlike Unity, where
            // deltaTime is the measured length of the last frame.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var action in later.ToArray())
            {
                later.Remove(action);
                action();
            }
            var components = objects.ToArray().SelectMany(o => o.components.ToArray()).ToArray();
            foreach (var m in components.OfType<MonoBehaviour>().Where(m => Live(m) && !m.started))
            {
                m.started = true;
                if (Call(m, "Start") is IEnumerator body) Start(m, body);
            }
            foreach (var c in components.Where(Live))
            {
                if (c is MonoBehaviour m && m.started) Call(m, "Update");
                c.Tick();
            }
            foreach (var i in invokes.ToArray())
            {
                while (!i.cancelled && Time.time + 1e-4f >= i.due)
                {
                    i.cancelled = i.target.destroyed || i.rate <= 0;
                    i.due += i.rate;
                    if (!i.target.destroyed) Call(i.target, i.method);
                }
            }
            invokes.RemoveAll(i => i.cancelled);
            foreach (var r in routines.ToArray().Where(r => !r.done && r.frame < frame && Ready(r))) Step(r);
            foreach (var m in components.OfType<MonoBehaviour>().Where(m => Live(m) && m.started)) Call(m, "LateUpdate");

            pressed.Clear();
            released.Clear();
            foreach (var d in destroys.ToArray().Where(d => Time.time + 1e-4f >= d.time))
            {
                destroys.Remove(d);
                d.obj.Kill();
            }
            // Loading advances a fixed tenth of progress per frame whatever the scene, then holds
            // at 0.9 until allowSceneActivation is set, as Unity does.
            if (loading != null && loading.progress < 0.9f) loading.progress = ++loading.steps / 10f;
            else if (loading != null && loading.allowSceneActivation)
            {
                loading.isDone = true;
                loading.progress = 1f;
                next = loading.scene;
            }
            if (next is Scene s) Load(s);
        }

        // A fresh process: no objects, time at 0, empty PlayerPrefs, fresh ad and store stand-ins.
        public static void Reset()
        {
            foreach (var o in objects.ToArray()) o.Kill();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            later.Clear();
            next = null;
            loading = null;
            scene = default;
            scenes = new string[0];
            sceneLoaded = null;
            Time.time = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.openedURL = null;
            Application.quit = false;
            GoogleMobileAds.Api.MobileAds.Reset();
            AudienceNetwork.AdView.Reset();
            Advertisements.Advertisement.Reset();
            ChartboostSDK.Chartboost.Reset();
            StartApp.StartAppWrapper.Reset();
            Purchasing.UnityPurchasing.Reset();
            iTween.fade = 0f;
        }

        static void Load(Scene s)
        {
            foreach (var o in objects.ToArray()) o.Kill();
            next = null;
            loading = null;
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            scene = s;
            sceneLoaded?.Invoke(s.name);
        }

        static bool Live(Component c) => !c.destroyed && c.gameObject.activeSelf && (!(c is Behaviour b) || b.enabled);

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static bool Ready(Routine r)
        {
            if (r.owner.destroyed || !r.owner.gameObject.activeSelf)
            {
                r.done = true;
                routines.Remove(r);
                return false;
            }
            var wait = r.body.Current;
            // Any other yielded value resumes the routine in a later frame: WaitForEndOfFrame
            // waits a whole frame, and a nested IEnumerator is never run, unlike Unity, which
            // resumes at the end of the same frame and waits for a nested routine to finish.
            return wait is WaitForSeconds ? Time.time + 1e-4f >= r.until : !(wait is AsyncOperation op) || op.isDone;
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            if (!r.body.MoveNext())
            {
                r.done = true;
                routines.Remove(r);
            }
            else if (r.body.Current is WaitForSeconds w) r.until = Time.time + w.seconds;
        }

        internal static object Call(Component c, string name, object arg = null)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // DoNotWrapExceptions lets an exception from a script leave Frame and stop the run,
            // unlike Unity, which logs it and goes on with the other scripts.
            return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }
    }
}
