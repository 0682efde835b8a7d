/*
 * Declares callback signatures for UI registration: no argument, an int, a button, one or two
 * bools, a button with an index, a name, or a GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public delegate void RegisterNull();
public delegate void RegisterNum(int num);
public delegate void RegisterButton(Button btn);
public delegate void RegisterBool(bool b);
public delegate void RegisterTwoBool(bool b, bool b2);
public delegate void RegisterButtonInt(Button btn, int i);
public delegate void RegisterName(string btnName);
/// <summary>
/// VoidDelegate and RegisterGameObj share a signature but are distinct types, so one cannot be
/// assigned to the other directly.
/// </summary>
public delegate void VoidDelegate(GameObject go);
public delegate void RegisterGameObj(GameObject go);
