/*
 * Stores a single Action, with each RegisterClick replacing the last, and OnClick calls it only
 * when one is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MyButton : MonoBehaviour, IClick
{
    Action Click;

    public void RegisterClick(Action action)
    {
        Click = action;
    }
    public void OnClick()
    {
        if (Click != null)
        {
            Click();
        }
    }
}
