/*
 * Generic base for singleton-style UI panels. Awake stores the T component of this object in the
 * static Instance, and Show and Hide toggle UIGameObject. The RegisterBtn overloads add onClick
 * listeners whose lambdas capture the arguments passed at registration.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBase<T> : MonoBehaviour
{

    public GameObject UIGameObject;

    /// <summary>
    /// Static per closed generic type, so each panel class has its own Instance; if several objects
    /// of one type run Awake, the last one is kept.
    /// </summary>
    public static T Instance;

    /// <summary>
    /// Awake
    /// </summary>
    public virtual void Awake()
    {
        Instance = this.GetComponent<T>();
    }

    /// <summary>
    /// 开启UI
    /// </summary>
    public virtual void Show()
    {
        UIGameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    public virtual void Hide()
    {
        UIGameObject.SetActive(false);
    }

    #region 常规按钮方法注册
    public void RegisterBtn(Button btn, RegisterGameObj register, GameObject go)
    {
        btn.onClick.AddListener(() => { register(go); });
    }

    public void RegisterBtn(Button btn, RegisterNull register)
    {
        btn.onClick.AddListener(() => { register(); });
    }

    public void RegisterBtn(Button btn, RegisterName register)
    {
        // The lambda reads btn.name when the click happens, not when the listener is registered.
        btn.onClick.AddListener(() => { register(btn.name); });
    }

    public void RegisterBtn(Button btn, RegisterNum register, int num)
    {
        btn.onClick.AddListener(() => { register(num); });
    }

    public void RegisterBtn(Button btn, RegisterBool register, bool b)
    {
        btn.onClick.AddListener(() => { register(b); });
    }


    public void RegisterBtn(Button btn, RegisterButton register)
    {
        btn.onClick.AddListener(() => { register(btn); });
    }
    public void RegisterBtn(Button btn, RegisterButtonInt register, int i)
    {
        btn.onClick.AddListener(() => { register(btn, i); });
    }

    public void RegisterBtn(Button btn, RegisterTwoBool reg, bool b1, bool b2)
    {
        btn.onClick.AddListener(() => { reg(b1, b2); });
    }
    #endregion
}
