// Stands in for the part that the Unity engine itself plays: loading a scene's serialized fields, the message
// methods (Awake, OnEnable, Start, Update, ...) found by name, frames, coroutines, Invoke and a mouse click.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float resumeAt;
        }

        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Loading another scene: the objects, coroutines and Invokes of the last one are gone.
        public static void NewScene()
        {
            GameObject.all.Clear();
            routines.Clear();
            invokes.Clear();
        }

        // A click: Input.GetMouseButtonUp(0) is true during the next frame only.
        public static void Click() => Input.click = true;

        // Runs one frame: Start once, then Update, of each enabled behaviour of each active object, then the
        // coroutines and Invokes that are due.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Input.up = Input.click;
            Input.click = false;
            var behaviours = GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled && b.awake).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Message(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeSelf)) Message(behaviour, "Update");
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && routine.frame < Time.frameCount && Time.time >= routine.resumeAt) Resume(routine);
            foreach (var invoke in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                Message(invoke.owner, invoke.method);
            }
            Input.up = false;
        }

        // Fills a scene object's serialized field, as a loaded scene would.
        public static T SetField<T>(this T target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
            return target;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(object obj) =>
            obj.GetType().GetFields(Members).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));

        // Unity's serializer never leaves a list, array, UnityEvent or [Serializable] class field null.
        internal static void Deserialize(Component component)
        {
            foreach (var field in SerializedFields(component).Where(f => f.GetValue(component) == null))
            {
                var type = field.FieldType;
                if (type.IsArray) field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsSerializable && type.IsClass && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type))
                    field.SetValue(component, Activator.CreateInstance(type, true));
            }
        }

        internal static void Wake(Component component)
        {
            if (!component.awake)
            {
                component.awake = true;
                Message(component, "Awake");
            }
            Message(component, "OnEnable");
        }

        internal static void Message(Component component, string method, object value = null)
        {
            var info = component.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
            info?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 1 ? new[] { value } : null, null);
        }

        // Runs a coroutine to its first yield at once, as Unity does.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = Time.frameCount;
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }
}
