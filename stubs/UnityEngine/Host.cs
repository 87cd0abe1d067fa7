// Stand-in for the Unity player's loop: a host that no registry serves. It holds the scenes in build
// order, runs Awake, OnEnable, Start, FixedUpdate with the physics, Update, Invoke, coroutines and
// LateUpdate frame by frame, and takes the keys and touches of a frame from the example or a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Everything the game logged, in order; echoed to the console while Echo is on.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool Echo = true;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static readonly List<Touch> nextTouches = new List<Touch>();
        static int building, frame, pendingScene = -1;
        static float fixedTime;

        internal static int activeScene = -1;

        /// <summary>Registers the next scene of the build order, with the action that builds its objects.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static string SceneName(int index) { return scenes[index].Key; }

        internal static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count)
                throw new ArgumentException("Scene " + index + " is not in the build settings");
            pendingScene = index;
        }

        internal static void LoadScene(string name)
        {
            LoadScene(scenes.FindIndex(s => s.Key == name));
        }

        /// <summary>Starts the game as the player does: scene 0 of the build order.</summary>
        public static void LoadFirstScene() { LoadNow(0); }

        public static void PressKey(KeyCode key) { nextKeys.Add(key); }

        public static void AddTouch(int fingerId, TouchPhase phase, Vector2 position)
        {
            nextTouches.Add(new Touch { fingerId = fingerId, phase = phase, position = position });
        }

        /// <summary>Plays one frame of dt unscaled seconds; keys pressed before it go down and up in it.</summary>
        public static void Step(float dt = FrameTime)
        {
            frame++;
            Input.keysDown.Clear();
            Input.keysDown.UnionWith(nextKeys);
            Input.keysUp.Clear();
            Input.keysUp.UnionWith(nextKeys);
            Input.touches = nextTouches.ToArray();
            nextKeys.Clear();
            nextTouches.Clear();

            float delta = dt * Time.timeScale;
            Time.time += delta;
            foreach (Behaviour b in Live<Behaviour>())
            {
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            fixedTime += delta;
            // Every fixed step owed by a long dt runs here, with no cap, unlike Unity, which
            // limits the steps of one frame by Time.maximumDeltaTime.
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = delta;
            Call("Update");
            RunTimers();
            Call("LateUpdate");

            foreach (Object o in destroyQueue.ToArray())
                DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadNow(index);
            }
        }

        /// <summary>Plays frames for the given unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds; t += FrameTime)
                Step();
        }

        /// <summary>Ends the run: every object goes, and the engine's state starts afresh.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            scenes.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Log.Clear();
            nextKeys.Clear();
            nextTouches.Clear();
            pendingScene = activeScene = -1;
            Time.timeScale = 1f;
            Time.time = 0f;
            PlayerPrefs.DeleteAll();
            Application.platform = RuntimePlatform.Android;
            Social.Clear();
            UnityEngine.Purchasing.StandInStore.Clear();
        }

        internal static void Print(string line)
        {
            Log.Add(line);
            if (Echo)
                Console.WriteLine(line);
        }

        internal static T Instantiate<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map, null);
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            // The clone is made active even when the original is inactive, unlike Unity, where an
            // inactive original gives an inactive clone.
            copy.active = true;
            if (position.HasValue)
                copy.transform.position = position.Value;
            Awaken(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map, Transform parent)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                    map[c] = copy.Attach(c.GetType());
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map, copy.transform);
            return copy;
        }

        /// <summary>Copies public and [SerializeField] fields; references into the copied tree point at the copies.</summary>
        static void CopyFields(object source, object copy, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Public and [SerializeField] fields are copied by reference here, apart from
                    // arrays, which MapValue rebuilds. Unity also skips [NonSerialized] fields and
                    // gives the clone its own copies of serialized lists and serializable classes,
                    // where here such a List or object is shared. Fields of types Unity cannot
                    // serialize, such as a Dictionary, are copied here, where in Unity they keep
                    // the clone's own initial value.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly)
                        f.SetValue(copy, MapValue(f.GetValue(source), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null)
                return null;
            if (map.TryGetValue(value, out mapped))
                return mapped;
            Array array = value as Array;
            if (array == null)
                return value;
            Array copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++)
                copy.SetValue(MapValue(array.GetValue(i), map), i);
            return copy;
        }

        /// <summary>Awake, then OnEnable, for each script of an active object that has not had them; deferred while a scene is built.</summary>
        internal static void Awaken(GameObject go)
        {
            if (building > 0 || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || !b.Alive)
                    continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.enabled && go.activeInHierarchy)
                    TurnOn(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
                Awaken(child.gameObject);
        }

        /// <summary>OnDisable for each script that had OnEnable, and its coroutines stop.</summary>
        internal static void Disable(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                TurnOff(c as Behaviour);
                foreach (Coroutine co in coroutines)
                {
                    if (co.owner == c)
                        co.done = true;
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Disable(child.gameObject);
        }

        /// <summary>OnEnable, unless the script has had it since its last OnDisable.</summary>
        internal static void TurnOn(Behaviour b)
        {
            if (b.enableSent)
                return;
            b.enableSent = true;
            Send(b, "OnEnable");
        }

        /// <summary>OnDisable, for a script that has had OnEnable.</summary>
        internal static void TurnOff(Behaviour b)
        {
            if (b == null || !b.enableSent)
                return;
            b.enableSent = false;
            Send(b, "OnDisable");
        }

        /// <summary>
        /// No OnDestroy message is sent to a destroyed script, here or in MarkDestroyed, unlike
        /// Unity, which calls OnDestroy on each awoken script of a destroyed object.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (!o.Alive)
                return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                TurnOff(c as Behaviour);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            Disable(go);
            go.transform.SetParent(null);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        static void LoadNow(int index)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.persistent)
                    DestroyNow(go);
            }
            activeScene = index;
            Print("[scene " + index + ": " + scenes[index].Key + "]");
            building++;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                building--;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                    Awaken(go);
            }
        }

        /// <summary>The enabled components of type T on active objects, in creation order.</summary>
        internal static List<T> Live<T>() where T : Component
        {
            var live = new List<T>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (c is T && (b == null || (b.enabled && b.awoken)))
                        live.Add((T)c);
                }
            }
            return live;
        }

        static void Call(string message)
        {
            foreach (Behaviour b in Live<Behaviour>())
            {
                if (b.started && b.Alive && b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, message);
            }
        }

        /// <summary>Calls a script's method by name; an exception in it is logged and the frame goes on, as in Unity.</summary>
        internal static void Send(Component target, string method, params object[] args)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + method + "/" + args.Length;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != typeof(Component); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(candidate => candidate.Name == method && candidate.GetParameters().Length == args.Length);
                }
                methods[key] = m;
            }
            if (m == null)
                return;
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Print("Exception in " + type.Name + "." + method + ": " + Brief(e.InnerException));
            }
        }

        /// <summary>The exception and the line of the game's code that threw it.</summary>
        static string Brief(Exception e)
        {
            string[] lines = e.ToString().Split('\n');
            return lines[0].Trim() + (lines.Length > 1 ? " " + lines[1].Trim() : "");
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(Tuple.Create(owner, method, Time.time + time));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.routine == routine)
                    co.done = true;
            }
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.done = true;
                Print("Exception in coroutine of " + co.owner.GetType().Name + ": " + Brief(e));
                return;
            }
            // Only WaitForSeconds delays the next resume here; any other yielded value, a nested
            // Coroutine or WaitForEndOfFrame included, resumes the next frame, where Unity waits
            // for the nested coroutine to finish or for the end of the frame.
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.frame = frame;
            co.resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
        }

        static void RunTimers()
        {
            foreach (var due in invokes.Where(i => i.Item3 <= Time.time).OrderBy(i => i.Item3).ToArray())
            {
                invokes.Remove(due);
                if (due.Item1.Alive)
                    Send(due.Item1, due.Item2);
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.owner.Alive && co.frame != frame && co.resumeAt <= Time.time)
                    Advance(co);
            }
            coroutines.RemoveAll(co => co.done || !co.owner.Alive);
        }
    }
}
