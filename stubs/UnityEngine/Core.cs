// Stand-in for the Unity engine's core (UnityEngine): objects, components, the hierarchy, scenes and the
// frame loop, run by whoever plays the host's part through Host.RunFrame. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a GameObject with its children and components; components of the copy get Awake.</summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Clone(null);

        /// <summary>Calls OnDestroy on the object's components and its children's, then treats them all as null.</summary>
        public static void Destroy(Object obj)
        {
            // Passing a Component throws InvalidCastException here, unlike Unity, which then
            // removes only that component. The object is also gone at once, not after the current
            // frame's updates as in Unity.
            var go = (GameObject)obj;
            go.ForEachInTree(g => g.components.ToList().ForEach(c => Host.Call(c, "OnDestroy")));
            lock (GameObject.all)
            {
                go.transform.SetParent(null);
                go.ForEachInTree(g =>
                {
                    GameObject.all.Remove(g);
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                });
            }
        }

        /// <summary>Moves a root object into the scene "DontDestroyOnLoad", which LoadScene leaves alone.</summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).ownScene = SceneManager.dontDestroyOnLoad;
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public sealed class GameObject : Object
    {
        /// <summary>Every live GameObject; also the lock for the object registries.</summary>
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal Scene ownScene = SceneManager.GetActiveScene();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            lock (all) all.Add(this);
        }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        /// <summary>A child belongs to the scene of its root.</summary>
        public Scene scene => parent != null ? parent.scene : ownScene;

        public Transform transform
        {
            get
            {
                lock (all) return (Transform)components[0];
            }
        }

        /// <summary>
        /// Only the flag changes here: no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>()
        {
            lock (all) return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component => (T)Attach((Component)Activator.CreateInstance(typeof(T), true));

        /// <summary>The object's own components, then those of its active descendants.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found)
        {
            lock (all)
            {
                found.AddRange(components.OfType<T>());
                foreach (var child in children.Where(c => c.activeSelf)) child.Collect(found);
            }
        }

        internal void ForEachInTree(Action<GameObject> action)
        {
            action(this);
            foreach (var child in children.ToList()) child.ForEachInTree(action);
        }

        /// <summary>
        /// Adds the component and calls its Awake. UI components get a RectTransform as the transform, and
        /// serialized UnityEvent fields left null are filled, as Unity's serializer does.
        /// </summary>
        private Component Attach(Component component)
        {
            lock (all)
            {
                component.gameObject = this;
                if (component is EventSystems.UIBehaviour && !(components[0] is RectTransform))
                    components[0] = new RectTransform { gameObject = this, position = transform.position, forward = transform.forward };
                components.Add(component);
            }
            foreach (var field in ScriptFields(component.GetType()))
                if (field.FieldType == typeof(Events.UnityEvent) && field.GetValue(component) == null
                    && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    field.SetValue(component, new Events.UnityEvent());
            // Awake runs here even when the object is inactive, unlike Unity, which delays it
            // until the object first becomes active.
            Host.Call(component, "Awake");
            return component;
        }

        internal GameObject Clone(GameObject newParent)
        {
            var copy = new GameObject(newParent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
            lock (all)
            {
                copy.components[0] = CopyFields(components[0], copy);
                if (newParent != null) copy.transform.SetParent(newParent.transform);
            }
            foreach (var component in components.Skip(1).ToList()) copy.Attach(CopyFields(component, copy));
            foreach (var child in children.ToList()) child.Clone(copy);
            return copy;
        }

        private static Component CopyFields(Component from, GameObject owner)
        {
            var to = (Component)Activator.CreateInstance(from.GetType(), true);
            foreach (var field in ScriptFields(from.GetType())) field.SetValue(to, field.GetValue(from));
            to.gameObject = owner;
            return to;
        }

        /// <summary>The instance fields a component type declares below Component, where the engine keeps its own state.</summary>
        private static IEnumerable<FieldInfo> ScriptFields(Type type)
        {
            for (; type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is stored as given and never combined with the parent's, so moving or
        /// reparenting a parent does not move its children, unlike Unity.
        /// </summary>
        public Vector3 position { get; set; }

        public Vector3 forward { get; set; } = new Vector3(0, 0, 1);

        public Transform parent => gameObject.parent?.transform;

        public int childCount => gameObject.children.Count;

        public Transform GetChild(int index) => gameObject.children[index].transform;

        public void SetParent(Transform newParent)
        {
            lock (GameObject.all)
            {
                gameObject.parent?.children.Remove(gameObject);
                gameObject.parent = newParent?.gameObject;
                newParent?.gameObject.children.Add(gameObject);
            }
        }

        /// <summary>Follows "a/b" names among the children, inactive ones too.</summary>
        public Transform Find(string path)
        {
            var current = gameObject;
            foreach (var part in path.Split('/'))
            {
                lock (GameObject.all) current = current?.children.FirstOrDefault(c => c.name == part);
            }
            return current?.transform;
        }

        /// <summary>Turns forward toward the point.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            var length = Vector3.Distance(worldPosition, position);
            if (length == 0) return;
            var d = worldPosition - position;
            forward = new Vector3(d.x / length, d.y / length, d.z / length);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }

    public class Camera : Component
    {
        /// <summary>The Camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                lock (GameObject.all)
                    return GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                        .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }
    }

    /// <summary>The engine's frame loop, driven by whoever plays the host's part.</summary>
    public static class Host
    {
        /// <summary>Sets Time.deltaTime, starts the components not started yet, then updates them all.</summary>
        public static void RunFrame(float deltaTime)
        {
            // A frame calls only Start and Update here; FixedUpdate, LateUpdate and the other
            // per-frame messages that Unity sends are never called.
            Time.deltaTime = deltaTime;
            foreach (var component in Live())
            {
                if (component.started || component.destroyed) continue;
                component.started = true;
                Call(component, "Start");
            }
            foreach (var component in Live())
                if (!component.destroyed) Call(component, "Update");
        }

        private static List<Component> Live()
        {
            lock (GameObject.all)
                return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
        }

        /// <summary>Calls a message method by name, whatever its access; an exception in it is logged, as Unity does.</summary>
        internal static void Call(Component component, string method)
        {
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                var info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (info == null) continue;
                try
                {
                    info.Invoke(component, null);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine(e.InnerException);
                }
                return;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        /// <summary>A folder "Data" beside the running program; streamingAssetsPath exists, as in a built player.</summary>
        public static readonly string dataPath = AppContext.BaseDirectory.Replace('\\', '/').TrimEnd('/') + "/Data";

        public static readonly string streamingAssetsPath = dataPath + "/StreamingAssets";

        static Application() => Directory.CreateDirectory(streamingAssetsPath);
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
            componentMenu = menuName;
        }

        public string componentMenu { get; }
    }
}
