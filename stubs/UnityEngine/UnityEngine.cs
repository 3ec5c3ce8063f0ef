// Stands in for Unity's UnityEngine namespace: only the types and members that the game's scripts call,
// behaving as in Unity where a job depends on it. The engine's own part (frames, messages) is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    public class SpaceAttribute : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            all.Add(this);
            // Every object gets a RectTransform here, whereas Unity gives a plain GameObject a
            // Transform.
            transform = AddComponent<RectTransform>();
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        // Awake (then OnEnable) runs at once on an active object, else when it is first activated, as in Unity.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Engine.Deserialize(component);
            components.Add(component);
            if (activeSelf) Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Each component gets OnEnable or OnDisable here, including disabled behaviours, which
            // Unity skips.
            foreach (var component in components.ToList())
                if (value) Engine.Wake(component);
                else Engine.Message(component, "OnDisable");
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList()) Engine.Message(component, methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled sends no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
        /// <summary>
        /// There is no parent hierarchy: position is simply localPosition.
        /// </summary>
        public Vector3 position { get => localPosition; set => localPosition = value; }
        public Vector3 InverseTransformPoint(Vector3 position) => position - this.position;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing here; no animation state is entered.
        /// </summary>
        public void Play(string stateName) { }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets a flag when a clip is assigned; nothing plays, and isPlaying stays true until
        /// Stop, whereas Unity clears it when the clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class Collider2D : Behaviour { }
    public class Sprite : Object { }
    public class AudioClip : Object { public float length { get; set; } }
    public class TextAsset : Object { public string text { get; internal set; } }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        // Unity compares vectors to within 1e-5.
        public static bool operator ==(Vector3 a, Vector3 b) { var d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        internal static int frameCount;
    }

    public static class Input
    {
        internal static bool click, up;
        /// <summary>
        /// Only button 0 ever reports a release here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        // Loads Resources/<path>.* beside the running assembly; null where there is no such file.
        public static T Load<T>(string path) where T : Object, new()
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var directory = Path.GetDirectoryName(full);
            var file = Directory.Exists(directory) ? Directory.GetFiles(directory, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            var asset = new T { name = Path.GetFileName(path) };
            if (asset is TextAsset textAsset) textAsset.text = File.ReadAllText(file);
            return asset;
        }
    }

    public static class JsonUtility
    {
        // Writes the public and [SerializeField] fields, as Unity's serializer does.
        public static string ToJson(object obj) => JsonSerializer.Serialize(Engine.SerializedFields(obj).ToDictionary(f => f.Name, f => f.GetValue(obj)));
    }
}
