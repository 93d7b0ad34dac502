// Stand-in for the Unity engine: objects, components, game objects and their transforms.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // Copies the whole hierarchy of a game object into the current scene (see Host.Copy).
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Host.Copy((GameObject)(Object)original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // Removes a game object with its children at the end of the frame, or after t seconds of scaled time.
        public static void Destroy(Object obj, float t)
        {
            if (obj is GameObject gameObject)
                Host.Destroy(gameObject, t);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool destroyed;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
                Host.roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool inPrefab => transform.parent == null ? prefab : transform.parent.gameObject.inPrefab;

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
                Host.Enable(this);
            else if (was && !activeInHierarchy)
                Host.StopInactiveRoutines();
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // On an active object Awake and OnEnable run at once; on an inactive one they wait until it becomes active.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy && !inPrefab)
                Host.Wake(behaviour);
            return component;
        }

        // Finds active objects of the current scene only.
        public static GameObject Find(string name) => Host.Walk(Host.roots).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    // Position only, without scale; a child keeps its offset from its parent, so moving the parent moves it.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        internal Vector3 localPosition;

        public Vector3 eulerAngles { get; set; }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (value == parentTransform)
                    return;
                Vector3 world = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                else
                    Host.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                else if (!gameObject.prefab)
                    Host.roots.Add(gameObject);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers)
        {
            eulerAngles += eulers;
        }

        internal void Attach(Transform child)
        {
            child.parentTransform = this;
            children.Add(child);
        }
    }
}
