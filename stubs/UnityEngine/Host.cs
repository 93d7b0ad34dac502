// Stand-in for the Unity engine: the engine loop that calls the scripts, and what a host program needs to drive it
// (registering and switching scenes, running frames, pressing the mouse and keys, listing a scene, making prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal string name;
            internal IEnumerator body;
            internal double due;
            internal int frame;
            internal bool done;
        }

        internal class Call
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double due;
        }

        const double Epsilon = 1e-6;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static double clock;
        static int frame;
        internal static string nextScene;
        internal static AsyncOperation nextLoad;
        internal static bool mouseDown;
        internal static Vector3 mousePosition;
        internal static KeyCode? keyDown;

        public static string sceneName { get; private set; }

        public static IReadOnlyList<GameObject> Roots => roots;

        public static void Register(string name, Action build)
        {
            scenes[name] = build;
        }

        // Switches at once: every object of the old scene is destroyed (statics stay) and the new scene is built.
        public static void LoadScene(string name)
        {
            if (!Known(name))
                return;
            foreach (GameObject gameObject in Walk(roots))
                gameObject.destroyed = true;
            roots.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            sceneName = name;
            scenes[name]();
        }

        // An object kept outside every scene, whose scripts get no messages; Instantiate copies it into the scene.
        public static GameObject Prefab(string name) => new GameObject(name, false) { prefab = true };

        // The left mouse button is down at that screen point for the next frame.
        public static void Click(float x, float y)
        {
            mouseDown = true;
            mousePosition = new Vector3(x, y, 0f);
        }

        // The key is pressed for the next frame.
        public static void Press(KeyCode key)
        {
            keyDown = key;
        }

        // One frame of `step` seconds: a pending scene switch, Start, Update, coroutines, Invoke, then Destroy.
        public static void Frame(float step)
        {
            if (nextScene != null)
            {
                string name = nextScene;
                AsyncOperation load = nextLoad;
                nextScene = null;
                nextLoad = null;
                LoadScene(name);
                if (load != null)
                    load.isDone = true;
            }
            frame++;
            Time.deltaTime = step * Time.timeScale;
            clock += Time.deltaTime;

            List<MonoBehaviour> behaviours = Walk(roots).Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Live(behaviour))
                    Send(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.done && routine.frame < frame && clock + Epsilon >= routine.due)
                    Step(routine);
            }
            routines.RemoveAll(r => r.done);
            foreach (Call call in invokes.Where(c => clock + Epsilon >= c.due).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.gameObject.destroyed)
                    CallMethod(call.owner, call.name);
            }
            foreach (KeyValuePair<GameObject, double> destroy in destroys.Where(d => clock + Epsilon >= d.Value).ToList())
            {
                destroys.Remove(destroy);
                Remove(destroy.Key);
            }
            mouseDown = false;
            keyDown = null;
        }

        internal static bool Known(string name)
        {
            if (scenes.ContainsKey(name))
                return true;
            Console.WriteLine("[error] Scene '" + name + "' is not registered");
            return false;
        }

        static bool Live(MonoBehaviour behaviour) => !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;

        // Each object, then its children in order, depth first.
        internal static IEnumerable<GameObject> Walk(IEnumerable<GameObject> from)
        {
            foreach (GameObject gameObject in from.ToList())
            {
                yield return gameObject;
                foreach (GameObject child in Walk(gameObject.transform.children.Select(t => t.gameObject)))
                    yield return child;
            }
        }

        internal static void Enable(GameObject gameObject)
        {
            if (gameObject.inPrefab)
                return;
            foreach (GameObject active in Walk(new[] { gameObject }).Where(g => g.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour behaviour in active.components.OfType<MonoBehaviour>().ToList())
                    Wake(behaviour);
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
        }

        internal static void StopInactiveRoutines()
        {
            foreach (Routine routine in routines)
            {
                if (!routine.owner.gameObject.activeInHierarchy || routine.owner.gameObject.destroyed)
                    routine.done = true;
            }
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            if (MonoBehaviour.Method(behaviour.GetType(), message, 0) != null)
                CallMethod(behaviour, message);
        }

        // Calls a method of a script by name; what it throws is printed as one line, as the engine's console does.
        internal static object CallMethod(MonoBehaviour behaviour, string name, params object[] arguments)
        {
            MethodInfo method = MonoBehaviour.Method(behaviour.GetType(), name, arguments.Length);
            if (method == null)
            {
                Console.WriteLine("[error] " + behaviour.GetType().Name + " has no method " + name);
                return null;
            }
            try
            {
                return method.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (body == null)
                return;
            Routine routine = new Routine { owner = owner, body = body, name = name };
            routines.Add(routine);
            Step(routine);
        }

        // Runs a coroutine up to its next yield: null resumes on the next frame, WaitForSeconds after that much scaled time.
        static void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                    routine.done = true;
            }
            catch (Exception e)
            {
                Report(e);
                routine.done = true;
            }
            if (routine.done)
                return;
            routine.frame = frame;
            // Any yielded value other than WaitForSeconds resumes on the next frame here, a nested
            // coroutine included, while Unity waits for a yielded Coroutine to finish first.
            routine.due = routine.body.Current is WaitForSeconds wait ? clock + wait.seconds : clock;
        }

        internal static void Destroy(GameObject gameObject, float time)
        {
            destroys.Add(new KeyValuePair<GameObject, double>(gameObject, clock + time));
        }

        static void Remove(GameObject gameObject)
        {
            if (gameObject.destroyed)
                return;
            foreach (GameObject removed in Walk(new[] { gameObject }))
                removed.destroyed = true;
            if (gameObject.transform.parent != null)
                gameObject.transform.parent.children.Remove(gameObject.transform);
            else
                roots.Remove(gameObject);
            StopInactiveRoutines();
        }

        // Copies a hierarchy into the current scene: names, children in order, each component with its fields,
        // references inside the copy pointing into the copy; then Awake and OnEnable run on its scripts.
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component component && !(component is Transform))
                    CopyFields(component, (Component)pair.Value, map);
            }
            roots.Add(copy);
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            if (copy.activeSelf)
                Enable(copy);
            return copy;
        }

        // Copies the serialized state of a component: value types, strings, engine objects and arrays of them,
        // with references into the copied hierarchy pointed at the copy.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                // Private fields are copied here whether or not they are serialized, while Unity's
                // Instantiate copies only serialized fields. Reference values that are neither
                // engine objects, arrays nor strings, such as a List, are not copied and keep what
                // the new component's initializer gave; Unity copies a serializable List.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    if (value is Object reference)
                        field.SetValue(to, map.TryGetValue(reference, out Object mapped) ? mapped : reference);
                    else if (value is Array array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object element && map.TryGetValue(element, out Object mappedElement))
                                copy.SetValue(mappedElement, i);
                        field.SetValue(to, copy);
                    }
                    else if (value == null || field.FieldType.IsValueType || value is string)
                        field.SetValue(to, value);
                }
            }
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                Component copied = (Component)Activator.CreateInstance(component.GetType());
                copied.gameObject = copy;
                copy.components.Add(copied);
                map[component] = copied;
            }
            foreach (Transform child in original.transform.children)
                copy.transform.Attach(Clone(child.gameObject, map).transform);
            return copy;
        }
    }
}
