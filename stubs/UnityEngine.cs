// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): a plain replacement with only the
// members that src/ and the example call, so that the game's scripts build and run without the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool kept;
        float destroyAt = float.PositiveInfinity;

        // The engine's null rule: a destroyed object compares == null and is false as a bool.
        internal virtual bool Alive => Time.time < destroyAt;
        static Object Live(Object obj) => obj is null || !obj.Alive ? null : obj;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object obj) => Live(obj) is not null;

        // Gone once that much game time has passed.
        public static void Destroy(Object obj, float t = 0) => obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
        public static void DontDestroyOnLoad(Object target) => target.kept = true;
        /// <summary>
        /// Copies only the name and tag; Unity clones every component and adds a (Clone) suffix to
        /// the name.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => new GameObject(original.name) { tag = original.tag };
    }

    public class GameObject : Object
    {
        public static List<GameObject> all = new List<GameObject>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// A tag nobody uses gives an empty array here, while Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g && g.activeSelf && g.tag == tag).ToArray();

        // Calls the method on every script of this object, enabled or not.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A message nobody handles is ignored here, while Unity's default logs an error
                // for it.
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        internal override bool Alive => base.Alive && gameObject.Alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() =>
            gameObject.GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class Transform : Component
    {
        public Transform parent;
        internal IEnumerable<Transform> children => GameObject.all.Select(g => g.transform).Where(t => ReferenceEquals(t.parent, this));
        public Transform GetChild(int index) => children.ElementAt(index);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }
    public class Light : Behaviour { }
    public class Animator : Behaviour { }
    public class NavMeshAgent : Behaviour { }
    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class SphereCollider : Collider { }
    public class BoxCollider : Collider { }
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }
    public class Renderer : Component
    {
        public Material material;
    }
    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public int plays;
        public AudioClip lastClip;
        public void Play() => PlayOneShot(null);
        public void PlayOneShot(AudioClip clip)
        {
            plays++;
            lastClip = clip;
            Console.WriteLine($"sound: {gameObject.name} plays {clip?.name}");
        }
    }

    public class ParticleSystem : Component
    {
        public float time;
        public void Simulate(float t, bool withChildren, bool restart) => time = (restart ? 0 : time) + t;
    }

    public static class Time
    {
        public static float timeScale = 1, time, unscaledDeltaTime;
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Holds the level name; Unity's loadedLevel is the level index.
        /// </summary>
        public static string loadedLevel;
        public static void LoadLevel(string name)
        {
            loadedLevel = name;
            Console.WriteLine("level loaded: " + name);
            foreach (GameObject g in GameObject.all.Where(g => !g.kept))
            {
                Object.Destroy(g);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
