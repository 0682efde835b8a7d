// Stand-in for the Unity player loop (not a Unity API): frames of simulated time, the message
// calls found by reflection (Awake, Start, FixedUpdate, Update, LateUpdate, OnGUI), coroutines,
// Invoke, deferred Destroy, cloning and scene loading through builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances exactly this much simulated time, so frame timing is the same on
        /// every run, unlike Unity, where a frame's length follows the real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        public const float FixedStep = 0.02f;

        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> building;
        static string pendingScene;
        static double fixedAccumulator;

        internal static double time, realtime;
        internal static bool inFixedUpdate;
        internal static float timeScale = 1f;
        internal static AsyncOperation pendingAsync;

        /// <summary>Scene builders by scene name, registered by the host: each creates that scene's objects.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>What the stand-in services did (ads, store pages, social), for the host's screen print.</summary>
        public static readonly List<string> Events = new List<string>();
        /// <summary>Errors and exceptions that the engine caught and logged, as Unity would.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static int FrameCount { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static string ActiveScene { get; internal set; } = "";
        public static string DataPath;
        /// <summary>The GUI button (by label or texture name) that the host clicks in the next OnGUI pass.</summary>
        public static string GuiClick;
        public static bool GuiClicked;
        public static readonly List<string> GuiDrawn = new List<string>();

        /// <summary>Destroys every object and clears the loop, the time and the input, for a fresh start.</summary>
        public static void Reset(string dataPath)
        {
            foreach (Transform t in roots.ToArray()) DestroyNow(t.gameObject);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            Events.Clear(); Errors.Clear(); GuiDrawn.Clear();
            building = null; pendingScene = null; pendingAsync = null; GuiClick = null;
            time = realtime = fixedAccumulator = 0; timeScale = 1f; FrameCount = 0;
            QuitRequested = false; ActiveScene = "";
            DataPath = dataPath;
            Input.Reset();
            PlayerPrefs.Reload();
            Resources.Clear();
            Android.Reset();
            // Seeds the generator with 1 on every reset, so random sequences repeat from run to
            // run, unlike Unity, which seeds it with a different value at each start.
            Random.InitState(1);
            Social.Scores.Clear(); Social.Progress.Clear();
        }

        public static void Log(string line)
        {
            Events.Add(line);
        }

        /// <summary>Loads a scene at once (the host's first scene).</summary>
        public static void LoadScene(string name) { LoadSceneNow(name); }

        public static void Step()
        {
            FrameCount++;
            realtime += FrameTime;
            time += FrameTime * timeScale;
            Android.Tick();
            Call("Start", true);
            fixedAccumulator += FrameTime * timeScale;
            while (timeScale > 0 && fixedAccumulator >= FixedStep - 1e-6)
            {
                fixedAccumulator -= FixedStep;
                inFixedUpdate = true;
                Call("FixedUpdate", false);
                inFixedUpdate = false;
            }
            Call("Update", false);
            RunInvokes();
            RunCoroutines();
            Call("LateUpdate", false);
            GuiDrawn.Clear();
            Call("OnGUI", false);
            GuiClick = null;
            RunDestroys();
            if (pendingAsync != null && pendingAsync.allowSceneActivation && pendingAsync.progress >= 0.9f)
            {
                AsyncOperation op = pendingAsync;
                pendingAsync = null;
                LoadSceneNow(op.sceneName);
                op.Finish();
            }
            else if (pendingAsync != null) pendingAsync.Advance();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadSceneNow(s); }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !QuitRequested; i++) Step();
        }

        // ---- objects ----
        internal static void Register(GameObject go)
        {
            roots.Add(go.transform);
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (Transform t in roots.ToArray()) Walk(t, all);
            return all;
        }
        static void Walk(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform c in t.children) Walk(c, all);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (building != null) building.Add(c);
            else if (c is MonoBehaviour m) TryAwake(m);
        }

        internal static void TryAwake(MonoBehaviour mb)
        {
            if (mb.awoken || building != null || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Invoke(mb, "Awake");
        }

        internal static void OnActivated(GameObject go)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(false).ToArray()) TryAwake(mb);
        }

        internal static void OnDeactivated(GameObject go)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner.gameObject == go || IsChildOf(c.owner.transform, go.transform)) c.done = true;
        }
        static bool IsChildOf(Transform t, Transform p)
        {
            for (; t != null; t = t.parentRef) if (t == p) return true;
            return false;
        }

        internal static void ScheduleDestroy(Object o, float delay)
        {
            destroys.Add((o, time + delay));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
            {
                if (d.due > time + 1e-6) continue;
                destroys.Remove(d);
                if (!d.target.destroyed) DestroyNow(d.target);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                Transform t = go.transform;
                if (t.parentRef != null) t.parentRef.children.Remove(t); else roots.Remove(t);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
            else o.destroyed = true;
        }
        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
            foreach (Coroutine co in coroutines) if (co.owner.gameObject == go) co.done = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        static object Invoke(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        static void Call(string message, bool start)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.awoken || !mb.enabledFlag || !mb.gameObject.activeInHierarchy) continue;
                if (start)
                {
                    if (mb.started) continue;
                    mb.started = true;
                    if (Invoke(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
                }
                else if (mb.started) Invoke(mb, message);
            }
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name, startFrame = FrameCount };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { c.done = true; return; }
            object yielded = c.routine.Current;
            c.waitFor = null;
            c.waitUntil = 0;
            // Any other yielded value, including null, resumes in the next frame's coroutine pass
            // after Update; Unity instead resumes WaitForEndOfFrame after rendering and
            // WaitForFixedUpdate after the physics step.
            if (yielded is WaitForSeconds w) c.waitUntil = (float)(time + w.seconds);
            else if (yielded is WWW || yielded is AsyncOperation || yielded is Coroutine) c.waitFor = yielded;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) c.done = true;
                if (c.done || c.startFrame == FrameCount) continue;
                if (c.waitUntil > time + 1e-5) continue;
                if (c.waitFor is WWW www && !www.isDone) continue;
                if (c.waitFor is AsyncOperation op && !op.isDone) continue;
                if (c.waitFor is Coroutine inner && !inner.done) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == owner && (name == null || c.methodName == name)) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, time + delay));
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.due > time + 1e-6) continue;
                invokes.Remove(i);
                if (!i.owner.destroyed) Invoke(i.owner, i.method);
            }
        }

        /// <summary>Calls a method by name on every MonoBehaviour of the named active object, as a message from the platform side.</summary>
        public static void SendMessage(string objectName, string method, params object[] args)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) { Debug.LogError("SendMessage: no object " + objectName); return; }
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) continue;
                try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        // ---- scenes ----
        internal static void RequestScene(string name) { pendingScene = name; }

        static void LoadSceneNow(string name)
        {
            if (!Scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (Transform t in roots.ToArray()) if (!t.gameObject.dontDestroy) DestroyNow(t.gameObject);
            ActiveScene = name;
            building = new List<Component>();
            try { build(); }
            finally
            {
                List<Component> created = building;
                SceneFields.Fill(created);
                building = null;
                foreach (Component c in created) if (c is MonoBehaviour mb) TryAwake(mb);
            }
        }

        // ---- cloning ----
        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.CloneAsset();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> created = building ?? new List<Component>();
            List<Component> outer = building;
            building = created;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray()) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
                Transform t = copy.transform;
                // When a parent is given, pos and rot are not applied even if placed is true,
                // whereas Unity's Instantiate with a position, a rotation and a parent puts the
                // clone at that world position and rotation.
                if (parent != null) t.SetParent(parent, false);
                else if (placed) { t.position = pos; t.rotation = rot; }
                else { t.position = source.transform.position; t.rotation = source.transform.rotation; }
            }
            finally { building = outer; }
            if (outer == null) foreach (Component c in created) if (c is MonoBehaviour mb) TryAwake(mb);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            if (source.transform is RectTransform) copy.MakeRect();
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = source.components[i];
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObjectRef = copy;
                copy.components.Add(n);
                if (n is MonoBehaviour mb) behaviours.Add(mb);
                building.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "children" || f.Name == "parentRef" || f.Name == "awoken" || f.Name == "started") continue;
                    bool engineField = t.Assembly == typeof(Engine).Assembly;
                    if (!engineField && !SceneFields.IsSerialized(f)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a && !(a is byte[]) && !(a is Color[]))
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Events.UnityEventBase e) return e.CloneFor(map);
            if (value is Delegate) return null;
            return value;
        }
    }
}
