// Not Unity API: the stand-in's own player loop. The example (and the tests through it) hand it scenes
// and prefabs, run frames and deliver input here, as Unity's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60;
        public static readonly List<string> Errors = new List<string>();
        static readonly Dictionary<string, Func<GameObject[]>> scenes = new Dictionary<string, Func<GameObject[]>>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<(Object obj, float due)> destroying = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneName = "";
        static string nextScene;
        static int nextSceneDelay;
        static AsyncOperation nextSceneOperation;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
        }

        // A scene is built anew each time it loads; build returns its root objects.
        public static void AddScene(string name, Func<GameObject[]> build)
        {
            scenes[name] = build;
        }

        public static void AddPrefab(string path, GameObject prefab)
        {
            Resources.prefabs[path] = prefab;
        }

        // The next frame sees this key pressed.
        public static void Press(KeyCode key)
        {
            Input.key = key;
        }

        // The next frame sees the finger leave the screen.
        public static void Release()
        {
            Input.mouseUp = true;
        }

        // Every active object of the active scene, parents before children.
        public static IEnumerable<GameObject> Objects()
        {
            var stack = new Stack<GameObject>(roots.Where(g => g.activeSelf && !g.destroyed).Reverse());
            while (stack.Count > 0)
            {
                var g = stack.Pop();
                yield return g;
                for (int i = g.transform.children.Count - 1; i >= 0; i--)
                {
                    var c = g.transform.children[i].gameObject;
                    if (c.activeSelf && !c.destroyed)
                        stack.Push(c);
                }
            }
        }

        // Forgets every object, scene, timer and saved preference: a new start of the game.
        public static void Reset()
        {
            roots.Clear();
            kept.Clear();
            destroying.Clear();
            invokes.Clear();
            routines.Clear();
            scenes.Clear();
            Resources.prefabs.Clear();
            Errors.Clear();
            sceneName = "";
            nextScene = null;
            Time.timeScale = 1;
            PlayerPrefs.Reset();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.time += FrameTime * Time.timeScale;
            Time.realtimeSinceStartup += FrameTime;
            var behaviours = Objects().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started && Live(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            if (Time.timeScale > 0)
                Each(behaviours, "FixedUpdate");
            Each(behaviours, "Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (!i.target.destroyed)
                    Call(i.target, i.method);
            }
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed)
                    routines.Remove(r);
                else if (r.frame < frame && Ready(r.body.Current))
                    Step(r);
            }
            Each(behaviours, "LateUpdate");
            Input.key = null;
            Input.mouseUp = false;
            DestroyDue();
            if (nextScene != null && nextSceneDelay-- == 0)
                LoadNow();
        }

        static bool Live(MonoBehaviour b)
        {
            return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
        }

        static void Each(List<MonoBehaviour> behaviours, string method)
        {
            foreach (var b in behaviours)
                if (Live(b))
                    Call(b, method);
        }

        // Calls a script's method, as a message or a wired button does; an exception is printed, as Unity logs it.
        public static void Call(MonoBehaviour target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A script without the method is skipped silently. Unity's SendMessage, with its
            // default options, reports an error when no component receives the message.
            if (info == null)
                return;
            try
            {
                info.Invoke(target, info.GetParameters().Length == 0 ? null : args);
            }
            catch (Exception e)
            {
                Fail(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        static void Fail(Exception e)
        {
            Errors.Add(e.ToString());
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // As in Unity, a coroutine runs at once up to its first yield.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        static void Step(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.body.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Fail(e);
                return;
            }
            r.frame = frame;
            routines.Add(r);
        }

        static bool Ready(object wait)
        {
            // A frame lasts a sixtieth of a second of real time for a request under way.
            if (wait is WWW www)
                return www.task.Wait(TimeSpan.FromSeconds(FrameTime));
            if (wait is AsyncOperation op)
                return op.isDone;
            return true;
        }

        // Awake on each active component of the object and below it, once it stands in the scene.
        internal static void Awake(GameObject g)
        {
            if (!g.activeInHierarchy || !roots.Contains(g.transform.root.gameObject))
                return;
            foreach (var b in g.GetComponents<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var c in g.transform.children.ToList())
                Awake(c.gameObject);
        }

        static void DestroyDue()
        {
            foreach (var d in destroying.Where(d => d.due <= Time.time).ToList())
            {
                destroying.Remove(d);
                DestroyNow(d.obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)obj;
            g.transform.SetParent(null, false);
            roots.Remove(g);
            kept.Remove(g);
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components)
                c.destroyed = true;
            foreach (var t in g.transform.children)
                MarkDestroyed(t.gameObject);
        }

        internal static void LoadScene(string name, int delay, AsyncOperation operation)
        {
            nextScene = name;
            nextSceneDelay = delay;
            nextSceneOperation = operation;
        }

        static void LoadNow()
        {
            var name = nextScene;
            nextScene = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Fail(new ArgumentException("Scene '" + name + "' is not in the build"));
                return;
            }
            foreach (var g in roots.Where(g => !kept.Contains(g)).ToList())
                DestroyNow(g);
            sceneName = name;
            var built = build();
            roots.AddRange(built);
            foreach (var g in built)
                Awake(g);
            if (nextSceneOperation != null)
                nextSceneOperation.isDone = true;
            DestroyDue();
        }

        // Copies the hierarchy and every component's public fields, pointing references that led into
        // the original at the copy's own objects.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            // Only public instance fields are carried over, so private fields marked for
            // serialization keep their defaults, whereas Unity's Instantiate copies those too.
            foreach (var pair in map.Where(p => p.Key is Component))
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            copy.transform.SetParent(parent, false);
            return copy;
        }

        static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name, g.activeSelf) { tag = g.tag };
            map[g] = copy;
            foreach (var c in g.components)
                map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var t in g.transform.children)
                Copy(t.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped))
                return mapped;
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy[i] = (Object)Remap(copy[i], map);
                return copy;
            }
            return value;
        }
    }
}
