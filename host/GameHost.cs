// The start: the engine's part of the game on this machine. It registers the scene builders,
// loads the Garage and runs frames, and acts as the player's finger and device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameHost
{
    /// <summary>A fresh start, as a new process: the engine, the game's statics and the scenes.</summary>
    public static void Start(string dataDir)
    {
        Engine.Reset(dataDir);
        ResetStatics();
        Engine.Scenes["Garage"] = GarageScene.Build;
        RaceScene.Register();
        Engine.LoadScene("Garage");
        Engine.Step();
        Engine.Step();
    }

    static void ResetStatics()
    {
        Assembly game = typeof(GameContext).Assembly;
        List<Type> types = game.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
        foreach (Type t in game.GetTypes())
            if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(PanelBase<>)) types.Add(t.BaseType);
        foreach (Type t in types)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null) RunAgain(t.TypeInitializer);
        }
    }

    // Reflection's Invoke does not run a type initializer that has already run; a call from IL does.
    static void RunAgain(ConstructorInfo typeInitializer)
    {
        DynamicMethod dm = new DynamicMethod("cctor", null, Type.EmptyTypes, typeInitializer.Module, true);
        ILGenerator il = dm.GetILGenerator();
        il.Emit(OpCodes.Call, typeInitializer);
        il.Emit(OpCodes.Ret);
        dm.Invoke(null, null);
    }

    /// <summary>Active objects by name; "NAME#k" picks the k-th of that name (from 1).</summary>
    public static IEnumerable<GameObject> Active(string name)
    {
        string[] parts = name.Split('#');
        IEnumerable<GameObject> found = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == parts[0]);
        return parts.Length > 1 ? found.Skip(int.Parse(parts[1]) - 1).Take(1) : found;
    }

    /// <summary>Taps a UI button by object name (the first active one that takes it), else a GUI button by its label.</summary>
    public static bool Click(string name)
    {
        foreach (GameObject go in Active(name))
        {
            Button b = go.GetComponent<Button>();
            if (b != null && Touchable(go) && b.interactable) return b.Click();
        }
        Engine.GuiClick = name;
        Engine.GuiClicked = false;
        Engine.Step();
        return Engine.GuiClicked;
    }

    public static bool Down(string name) { return Pointer(name, true); }
    public static bool Up(string name) { return Pointer(name, false); }
    static bool Pointer(string name, bool down)
    {
        // A finger is lifted from whatever it pressed, taking taps or not.
        GameObject go = down ? Active(name).FirstOrDefault(Touchable) : Active(name).FirstOrDefault();
        if (go == null) return false;
        if (down) UnityEngine.EventSystems.Pointer.Down(go, Vector2.zero); else UnityEngine.EventSystems.Pointer.Up(go, Vector2.zero);
        return true;
    }

    // A graphic that is not a raycast target lets a finger through.
    static bool Touchable(GameObject go)
    {
        Graphic g = go.GetComponent<Graphic>();
        return g == null || g.raycastTarget;
    }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>What a person sees: the active texts by panel, the buttons, the GUI and what the services did.</summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("== scene " + Engine.ActiveScene);
        foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject))
            Describe(root.transform, sb, 0);
        if (PlayerManager.Instance != null)
            sb.AppendLine(string.Format("balances: coins {0}, diamonds {1}, nos {2}", PlayerManager.Instance.Coins, PlayerManager.Instance.Tickets, PlayerManager.Instance.Nos));
        foreach (string g in Engine.GuiDrawn) sb.AppendLine(g);
        foreach (string e in Engine.Events) sb.AppendLine("service: " + e);
        Engine.Events.Clear();
        return sb.ToString();
    }

    static void Describe(Transform t, StringBuilder sb, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        Text text = t.GetComponent<Text>();
        Button button = t.GetComponent<Button>();
        bool panel = t.GetComponents<MonoBehaviour>().Any(m => m.GetType().Assembly == typeof(GameContext).Assembly && m.GetType().Name.EndsWith("View"));
        string line = panel ? "[" + t.name + "]" : button != null ? "(" + t.name + (button.interactable ? "" : " off") + ")" : text != null && !string.IsNullOrEmpty(text.text) ? t.name + ": " + text.text.Replace("\n", " ") : null;
        StringBuilder inner = new StringBuilder();
        foreach (Transform c in t) Describe(c, inner, line != null ? depth + 1 : depth);
        if (panel && inner.Length == 0) return;
        if (line != null) sb.Append(' ', depth * 2).AppendLine(line);
        sb.Append(inner);
    }

    /// <summary>Runs one command line; returns false at quit.</summary>
    public static bool Command(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "": break;
            case "click": if (!Click(arg)) Console.WriteLine("no button " + arg); break;
            case "down": if (!Down(arg)) Console.WriteLine("no object " + arg); break;
            case "up": if (!Up(arg)) Console.WriteLine("no object " + arg); break;
            case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Engine.Step(); break;
            case "slide":
                string[] nameAndValue = arg.Split(' ');
                Slider slider = Active(nameAndValue[0]).Select(g => g.GetComponent<Slider>()).FirstOrDefault(x => x != null);
                if (slider != null) slider.value = float.Parse(nameAndValue[1], System.Globalization.CultureInfo.InvariantCulture); else Console.WriteLine("no slider " + nameAndValue[0]);
                break;
            case "tilt": Input.acceleration = new Vector3(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture), 0, 0); break;
            case "wait": Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "screen": Console.Write(Screen()); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command " + parts[0]); break;
        }
        Engine.Step();
        return !Engine.QuitRequested;
    }
}
