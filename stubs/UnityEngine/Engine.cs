// Stand-in for Unity's player loop and scene manager: one deterministic frame loop that the host and the tests step,
// the scene builders that the host registers per screen, prefabs, Invoke, coroutines, plain 2D triggers, and a world reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 30f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<string> Errors = new List<string>();
        public static string CurrentScene { get; private set; }
        public static bool QuitRequested { get; private set; }

        internal static bool loading;
        internal static string pendingLevel;
        internal static float levelLoadTime;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static int frame;

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        public static IReadOnlyList<GameObject> SceneObjects
        {
            get { return scene; }
        }

        public static void Start(string sceneName)
        {
            Load(sceneName);
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        public static void RegisterPrefab(string resourcesPath, GameObject go)
        {
            MakeAsset(go);
            prefabs[resourcesPath] = go;
        }

        public static void MakeAsset(GameObject go)
        {
            foreach (GameObject part in Tree(go))
            {
                part.inScene = false;
                scene.Remove(part);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameStep); i > 0 && !QuitRequested; i--)
            {
                Step(FrameStep);
            }
        }

        public static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (AsyncOperation op in operations)
            {
                // A pending load here finishes after a fixed four frames, and the new scene
                // replaces the old one at the end of that frame, unlike Unity, where progress
                // follows the actual loading work.
                op.progress = Math.Min(1f, op.progress + 0.25f);
                if (op.progress >= 1f && !op.isDone)
                {
                    op.isDone = true;
                    pendingLevel = op.sceneName;
                }
            }

            List<Behaviour> live = Live();
            foreach (Behaviour b in live)
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (Behaviour b in live)
            {
                if (b.started && Running(b))
                {
                    Call(b, "Update", null);
                }
            }

            RunInvokes();
            RunCoroutines();
            // Physics runs once per frame, after Update, invokes and coroutines, unlike Unity,
            // which steps 2D physics on its own fixed timestep ahead of Update.
            RunPhysics();
            RunDestroys();
            keys.Clear();
            if (pendingLevel != null)
            {
                string next = pendingLevel;
                pendingLevel = null;
                Load(next);
            }
        }

        // Application.Quit: Unity sends OnApplicationQuit to the active scripts before the program ends.
        internal static void Quit()
        {
            foreach (Behaviour b in Live())
            {
                Call(b, "OnApplicationQuit", null);
            }
            QuitRequested = true;
        }

        static List<Behaviour> Live()
        {
            List<Behaviour> live = new List<Behaviour>();
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is Behaviour b && b.enabled)
                        {
                            live.Add(b);
                        }
                    }
                }
            }
            return live;
        }

        public static void Reset()
        {
            DestroyRoots(true);
            scene.Clear();
            prefabs.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            touching.Clear();
            operations.Clear();
            keys.Clear();
            Errors.Clear();
            pendingLevel = null;
            CurrentScene = null;
            QuitRequested = false;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            levelLoadTime = 0f;
            Random.rng = new System.Random(1);
            AudioController.Reset();
            NativeDialogs.Shown.Clear();
            AndroidDialog.Current = null;
        }

        static bool Running(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void Load(string sceneName)
        {
            DestroyRoots(false);
            operations.Clear();
            touching.Clear();
            CurrentScene = sceneName;
            levelLoadTime = Time.time;
            int first = scene.Count;
            loading = true;
            try
            {
                Scenes[sceneName]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in scene.GetRange(first, scene.Count - first))
            {
                Activate(go);
            }
        }

        // The root objects with their trees: all of them, or those that a scene load takes (not DontDestroyOnLoad).
        static void DestroyRoots(bool all)
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && (all || !go.keep))
                {
                    DestroyNow(go);
                }
            }
            scene.RemoveAll(go => go.destroyed);
        }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject part in Tree(child.gameObject))
                {
                    yield return part;
                }
            }
        }

        #region Life cycle

        internal static void Activate(GameObject go)
        {
            if (!go.inScene || loading)
            {
                return;
            }
            foreach (GameObject part in Tree(go))
            {
                if (part.activeInHierarchy)
                {
                    foreach (Component c in part.components.ToArray())
                    {
                        if (c is Behaviour b)
                        {
                            Activate(b);
                        }
                    }
                }
            }
        }

        internal static void Activate(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Call(b, "OnEnable", null);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject part in Tree(go))
            {
                foreach (Component c in part.components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        Disable(b);
                    }
                }
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Call(b, "OnDisable", null);
            }
        }

        // Calls a method by name at any access level, as Unity's messages, Invoke and SendMessage do;
        // a method without parameters also takes a message that carries an argument.
        internal static object Call(object target, string methodName, object argument)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == methodName && m.GetParameters().Length <= 1)
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                methods[(type, methodName)] = found;
            }
            if (found.Length == 0)
            {
                return null;
            }
            MethodInfo method = found[0];
            foreach (MethodInfo m in found)
            {
                if (m.GetParameters().Length == (argument == null ? 0 : 1))
                {
                    method = m;
                    break;
                }
            }
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                string message = type.Name + "." + methodName + ": " + e.InnerException;
                Errors.Add(message);
                Console.Error.WriteLine(message);
                return null;
            }
        }

        #endregion

        #region Invoke and coroutines

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            Invocation[] due = invokes.FindAll(i => i.due <= Time.time).ToArray();
            Array.Sort(due, (a, b) => a.due.CompareTo(b.due));
            foreach (Invocation i in due)
            {
                if (!invokes.Contains(i))
                {
                    continue;
                }
                if (i.owner.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (i.rate < 0f)
                {
                    invokes.Remove(i);
                }
                else
                {
                    i.due += Math.Max(i.rate, FrameStep / 2f);
                }
                Call(i.owner, i.method, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.frame = frame;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Errors.Add(co.owner.GetType().Name + " coroutine: " + e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, a Coroutine
            // included, resumes it on the next frame, whereas Unity waits for a yielded coroutine
            // to finish.
            co.waitUntil = Time.time + (wait != null ? wait.seconds : 0f);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(co);
                }
                else if (co.frame != frame && co.waitUntil <= Time.time)
                {
                    Advance(co);
                }
            }
        }

        #endregion

        #region Physics

        static void RunPhysics()
        {
            List<BoxCollider2D> colliders = new List<BoxCollider2D>();
            foreach (GameObject go in scene.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody2D body)
                    {
                        // The kept velocity moves the object with no gravity, drag or collision
                        // response, unlike a dynamic Rigidbody2D in Unity.
                        go.transform.position += body.velocity * Time.deltaTime;
                    }
                    else if (c is BoxCollider2D box && box.enabled)
                    {
                        colliders.Add(box);
                    }
                }
            }
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            List<(BoxCollider2D, BoxCollider2D)> entered = new List<(BoxCollider2D, BoxCollider2D)>();
            // Any two enabled box colliders raise OnTriggerEnter2D here, whether or not either is
            // a trigger or has a Rigidbody2D, both of which Unity requires; OnTriggerStay2D and
            // OnTriggerExit2D are not sent.
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (Overlap(colliders[i], colliders[j]))
                    {
                        (BoxCollider2D, BoxCollider2D) pair = (colliders[i], colliders[j]);
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            entered.Add(pair);
                        }
                    }
                }
            }
            touching = now;
            foreach ((BoxCollider2D a, BoxCollider2D b) in entered)
            {
                if (!a.destroyed && !b.destroyed)
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position;
            Vector3 pb = b.transform.position;
            // Boxes are centred on the transform position and use size alone, so collider offset,
            // rotation and scale are ignored, unlike Unity; boxes that only meet at an edge do not
            // count as overlapping.
            return Math.Abs(pa.x - pb.x) * 2f < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2f < a.size.y + b.size.y;
        }

        #endregion

        #region Instantiate and Destroy

        internal static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            foreach (GameObject part in Tree(copy))
            {
                Register(part);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.active = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.rotation = source.transform.rotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.owner = go;
                    go.components.Add(n);
                    map[c] = n;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        // Copies what Unity serializes: public and [SerializeField] fields of value types, strings, Unity objects
        // (pointing into the copied tree where they pointed into the original), arrays and lists of those.
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields of other reference types, such as instances of [Serializable]
                    // classes, stay as the copy's constructor left them, whereas Unity also copies
                    // [Serializable] class fields into the clone.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && CopyValue(f.FieldType, f.GetValue(source), map, out object value))
                    {
                        f.SetValue(copy, value);
                    }
                }
            }
            if (source is Behaviour b)
            {
                ((Behaviour)copy).enabled = b.enabled;
            }
        }

        static bool CopyValue(Type type, object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out Object mapped))
                {
                    result = mapped;
                }
                return true;
            }
            if (value == null || type.IsValueType || value is string)
            {
                return !typeof(Delegate).IsAssignableFrom(type);
            }
            if (value is Array array)
            {
                Type element = type.GetElementType();
                Array copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    CopyValue(element, array.GetValue(i), map, out object item);
                    copy.SetValue(item, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    CopyValue(element, item, map, out object copied);
                    copy.Add(copied);
                }
                result = copy;
                return true;
            }
            return false;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value <= Time.time || d.Key.destroyed)
                {
                    destroys.Remove(d);
                    if (!d.Key.destroyed)
                    {
                        DestroyNow(d.Key);
                    }
                }
            }
            scene.RemoveAll(go => go.destroyed);
        }

        static void DestroyNow(Object obj)
        {
            // Destroying an object or component sends OnDisable but not OnDestroy, which Unity
            // sends to each destroyed script.
            if (obj is GameObject go)
            {
                Deactivate(go);
                foreach (GameObject part in Tree(go))
                {
                    part.destroyed = true;
                    foreach (Component c in part.components)
                    {
                        c.destroyed = true;
                    }
                }
                go.transform.parent = null;
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        #endregion
    }
}
