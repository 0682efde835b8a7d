// Small helpers for the scene builders: plain and UI objects, buttons, texts, images and blank
// placeholder sprites, as the scene files and prefabs would hold them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class SceneKit
{
    public static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    public static GameObject UI(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    public static GameObject Off(GameObject go) { go.SetActive(false); return go; }

    /// <summary>A button with an image and a label child.</summary>
    public static Button Btn(string name, Transform parent, string label = "")
    {
        GameObject go = UI(name, parent, typeof(Image));
        Button b = go.AddComponent<Button>();
        UI("Text", go.transform, typeof(Text)).GetComponent<Text>().text = label;
        return b;
    }

    public static Text Txt(string name, Transform parent, string text = "")
    {
        Text t = UI(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Img(string name, Transform parent) { return UI(name, parent).AddComponent<Image>(); }

    /// <summary>Blank placeholder art.</summary>
    public static Sprite Spr(string name) { return Sprite.Create(new Texture2D(4, 4) { name = name }); }
    public static Sprite[] Sprs(string name, int count) { return Enumerable.Range(0, count).Select(i => Spr(name + i)).ToArray(); }

    /// <summary>A panel: the component on an active object, its widgets under the child "UI".</summary>
    public static T Panel<T>(string name, Transform canvas, out Transform ui) where T : Component
    {
        GameObject go = UI(name, canvas);
        T panel = go.AddComponent<T>();
        ui = UI("UI", go.transform).transform;
        typeof(T).GetField("UIGameObject").SetValue(panel, ui.gameObject);
        return panel;
    }

    public static void Set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }
}
