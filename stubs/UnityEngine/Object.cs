// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject. Destroyed objects compare equal to null; Destroy is deferred
// to the end of the frame; Instantiate clones a hierarchy and remaps references into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Destroyed instances compare equal to null. GameObject keeps its transform at index zero of
    /// its component list, and Component forwards names, tags and lookups to its owner.
    /// Destruction, cloning, activation and coroutines go to Engine.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object o) { Destroy(o, 0f); }
        public static void Destroy(Object o, float t)
        {
            if (IsNull(o)) return;
            Engine.ScheduleDestroy(o, t);
        }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, null, true, position, rotation); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        // Assets (textures) are cloned member by member.
        internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The instance comes from new T() and gets no Awake or OnEnable call here, unlike Unity,
        /// which runs both and needs no parameterless constructor.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool dontDestroy;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            components.Add(new Transform { gameObjectRef = this });
            Engine.Register(this);
            foreach (Type t in types) AddComponent(t);
        }

        // A UI object's transform is a RectTransform: the plain one is swapped for it in place.
        internal void MakeRect()
        {
            Transform old = transform;
            if (old is RectTransform) return;
            RectTransform rt = new RectTransform { gameObjectRef = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale, parentRef = old.parentRef };
            rt.children.AddRange(old.children);
            foreach (Transform c in rt.children) c.parentRef = rt;
            List<Transform> siblings = old.parentRef != null ? old.parentRef.children : Engine.roots;
            siblings[siblings.IndexOf(old)] = rt;
            components[0] = rt;
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { for (Transform t = transform; t != null; t = t.parentRef) if (!t.gameObjectRef.activeSelfFlag) return false; return !destroyed; }
        }
        /// <summary>
        /// Any string is compared here, while Unity reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (!was && activeInHierarchy) Engine.OnActivated(this);
            else if (was && !activeInHierarchy) Engine.OnDeactivated(this);
        }
        /// <summary>
        /// Only this object changes here, unlike Unity, which also sets every child.
        /// </summary>
        public void SetActiveRecursively(bool value) { SetActive(value); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(RectTransform).IsAssignableFrom(type)) { MakeRect(); return transform; }
            if (type.Namespace == "UnityEngine.UI" || type.Namespace == "UnityEngine.EventSystems") MakeRect();
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObjectRef = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }

        public static GameObject Find(string name)
        {
            // A name with slashes is matched whole here, not walked as a hierarchy path as Unity
            // does.
            return Engine.AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
        public bool CompareTag(string t) { return gameObjectRef.tag == t; }
        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public Component GetComponent(Type t) { return gameObjectRef.GetComponent(t); }
        public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(transform, includeInactive, found, true);
            return found.ToArray();
        }
        // The object searched is always included; below it, a child that is itself switched off
        // is skipped with its subtree unless inactive ones are asked for.
        static void Collect<T>(Transform t, bool includeInactive, List<T> found, bool first)
        {
            // Unity skips the searched object too when it is inactive and inactive ones are not
            // asked for; this one keeps it.
            if (!first && !includeInactive && !t.gameObjectRef.activeSelfFlag) return;
            found.AddRange(t.gameObjectRef.components.OfType<T>());
            foreach (Transform c in t.children) Collect(c, includeInactive, found, false);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (value && this is MonoBehaviour mb) Engine.TryAwake(mb);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObjectRef.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int startFrame;
        internal object waitFor;
        internal float waitUntil;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    /// <summary>
    /// The arguments are dropped here, while Unity's Header and Range attributes keep them in
    /// readonly fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
