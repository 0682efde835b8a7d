// Stand-in for what a Unity scene file holds (not a Unity API): while a scene is built, each
// unassigned serialized reference of a game component (a GameObject or a Component type, not an
// array) gets a new child object named after the field, carrying that component.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Not a Unity API: what the scene file holds for a component's references.</summary>
    public static class SceneFields
    {
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) return false;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        internal static void Fill(List<Component> created)
        {
            Dictionary<Component, int> depth = new Dictionary<Component, int>();
            for (int i = 0; i < created.Count; i++)
            {
                Component c = created[i];
                if (!(c is MonoBehaviour) || c.GetType().Assembly == typeof(Engine).Assembly || c.destroyed) continue;
                depth.TryGetValue(c, out int d);
                if (d >= 4) continue;
                int before = created.Count;
                Fill(c, c.transform);
                for (int k = before; k < created.Count; k++) depth[created[k]] = d + 1;
            }
        }

        /// <summary>Fills the component's unassigned references with new objects under the given parent.</summary>
        public static void Fill(Component c, Transform under)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (!IsSerialized(f) || (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) || ft.IsAbstract) continue;
                    if ((Object)f.GetValue(c) == null) f.SetValue(c, Make(under, f.Name, ft));
                }
            }
        }

        static object Make(Transform parent, string name, Type type)
        {
            GameObject go = new GameObject(name);
            if (parent is RectTransform) go.MakeRect();
            go.transform.SetParent(parent, false);
            if (type == typeof(GameObject)) return go;
            if (typeof(Transform).IsAssignableFrom(type)) { if (type == typeof(RectTransform)) go.MakeRect(); return go.transform; }
            Component c = go.AddComponent(type);
            if (c is UI.Button) new GameObject("Text", typeof(UI.Text)).transform.SetParent(go.transform, false);
            return c;
        }
    }
}
