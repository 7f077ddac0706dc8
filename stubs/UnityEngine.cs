// Stand-in for the Unity engine (UnityEngine): objects, components, messages, time, PlayerPrefs,
// input and the application, as the game's scripts call them. It is not the engine: a host (the
// example or a test) builds each scene's objects and drives the frames through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's rule: a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object u ? this == u : base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add((obj, Time.time + t));

        internal virtual void Kill() => destroyed = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Host.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (active) c.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Deactivating sends no OnDisable to the scripts, unlike Unity, which does; only the
        /// coroutines owned by this object are removed.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) foreach (var c in components.ToArray()) c.Wake();
            else Host.routines.RemoveAll(r => r.owner.gameObject == this);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.active && o.tag == tag);

        // Calls the method on every script of this object, as Unity does for physics messages
        // and animation events.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray()) Host.Call(c, methodName, value);
        }

        internal override void Kill()
        {
            base.Kill();
            Host.objects.Remove(this);
            foreach (var c in components) c.destroyed = true;
            foreach (var child in transform.children.ToArray()) child.gameObject.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeSelf) return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (var child in t.children) Collect(child, found);
        }

        internal virtual void Wake() { }
        internal virtual void Tick() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            // Turning enabled back on calls no OnEnable here, unlike Unity, which sends it.
            set
            {
                if (isEnabled && !value) Disabled();
                isEnabled = value;
            }
        }

        internal virtual void Disabled() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal override void Wake()
        {
            if (!awake)
            {
                awake = true;
                Host.Call(this, "Awake");
            }
            if (enabled && gameObject.activeSelf) Host.Call(this, "OnEnable");
        }

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time });

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName = null)
        {
            foreach (var i in Host.invokes.Where(i => i.target == this && (methodName == null || i.method == methodName))) i.cancelled = true;
        }

        public void StartCoroutine(IEnumerator routine) => Host.Start(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName));

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 up => rotation * Vector3.up;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Translate(Vector3 translation) => position = position + rotation * translation;
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Transform target)
        {
            if (target != null) LookAt(target.position, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    // The shape is a sphere of this radius around the object's position.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public Collision(GameObject other) => gameObject = other;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest collider whose sphere the ray passes through; a ray that starts inside a
        // collider does not hit it, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var dir = System.Numerics.Vector3.Normalize(direction.N);
            float nearest = maxDistance;
            foreach (var o in Host.objects.Where(o => o.activeSelf))
            {
                var collider = o.GetComponent<Collider>();
                if (collider == null) continue;
                var to = o.transform.position.N - origin.N;
                float along = System.Numerics.Vector3.Dot(to, dir);
                if (to.Length() <= collider.radius || along < 0 || along > nearest || (to - dir * along).Length() > collider.radius) continue;
                nearest = along;
                hitInfo.transform = o.transform;
            }
            return hitInfo.transform != null;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0f;

        internal override void Tick()
        {
            foreach (var c in gameObject.components.ToArray()) Host.Call(c, "OnAnimatorMove");
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            played.Add(clip);
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            isPlaying = true;
        }

        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public bool isDone;
        public float progress;
        internal Scene scene;
        internal int steps;
    }

    public static class Time
    {
        public static float deltaTime, time;
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.pressed.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Host.released.Contains(key);
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string openedURL;
        public static bool quit;

        public static void OpenURL(string url) => openedURL = url;
        /// <summary>
        /// Only sets the flag that tests read; the program keeps running.
        /// </summary>
        public static void Quit() => quit = true;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static AsyncOperation LoadLevelAsync(string name) => SceneManager.LoadSceneAsync(name);
        public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the life of the process, unlike Unity, which stores them
        /// on disk.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent here does not add the required component, unlike
        /// Unity, which does.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
