/*
 * When this object starts, it fills the map name, description and coin award from the current map,
 * hides the game views, starts the level through GamePlay and runs the intro coroutine. That
 * coroutine plays the scene-look camera, slides the info panel in and back, shows three countdown
 * fonts each with a sound and a fade, then calls GameMgr.Instance.GameStart and destroys the fonts
 * and this object. ImageAlpha and ImageAlphaInOut fade the shared image over 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIStart : MonoBehaviour
{
    public RectTransform info, infoPos;
    public Image image;
    public Text txtName, txtDesc, txtPrice;
    void Start()
    {
        txtName.text = MapManager.Instance.currentMap.level_name;
        txtDesc.text = MapManager.Instance.currentMap.des;
        txtPrice.text = MapManager.Instance.currentMap.award[2].ToString();//金币是2
        PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
        PanelBase<GameView>.Instance.Hide();
        // StartGame must run before the coroutine, because the sequence reads
        // GamePlay.Instance.csa and currentLevel, which StartGame sets.
        GamePlay.Instance.StartGame();
        StartCoroutine(StartGame());
    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <returns></returns>
    IEnumerator StartGame()
    {
        var wait = new WaitForSeconds(0.5f);//时间
        Vector3 backPosition = info.localPosition;
        Vector3 targetPosition = infoPos.localPosition;
        StartCoroutine(GamePlay.Instance.cls.LookScene());
        // Yielding a float waits only one frame, since it is not a yield instruction; the camera
        // coroutine keeps running alongside.
        yield return 1f;//相机的动画
        UIAnimation.Instance.TransformPosition(info, backPosition, targetPosition, 0.3f);//info动画
        yield return new WaitForSeconds(GamePlay.Instance.cls.timer);//这两个相机动画时间
        StartCoroutine(ImageAlphaInOut());//图标的动画
        Color alpha = new Color(1, 1, 1, 0);
        //摄像机的动画
        yield return wait;
        GamePlay.Instance.cls.cameraTran.gameObject.SetActive(false);
        Destroy(GamePlay.Instance.cls.gameObject);
        GamePlay.Instance.StarGame();
        UIAnimation.Instance.TransformPosition(info, targetPosition, backPosition, 0.3f);//info动画
        RCC_Camera.Instance.cam.enabled = false;
       
        SoundManager.Instance.PlayAudio("go1");
        GamePlay.Instance.csa.fonts[0].gameObject.SetActive(true);
        GamePlay.Instance.csa.fonts[1].gameObject.SetActive(false);
        GamePlay.Instance.csa.fonts[2].gameObject.SetActive(false);
        // Each countdown step shows one font, waits 1.5 s, fades the image to black over 0.5 s,
        // then resets alpha to 0 so the next step starts clear.
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(ImageAlpha());
        yield return wait;
        image.color = alpha;
        SoundManager.Instance.PlayAudio("go1");
        GamePlay.Instance.csa.fonts[0].gameObject.SetActive(false);
        GamePlay.Instance.csa.fonts[1].gameObject.SetActive(true);
        GamePlay.Instance.csa.fonts[2].gameObject.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(ImageAlpha());
        yield return wait;
        image.color = alpha;
        SoundManager.Instance.PlayAudio("go1");
        GamePlay.Instance.csa.fonts[0].gameObject.SetActive(false);
        GamePlay.Instance.csa.fonts[1].gameObject.SetActive(false);
        GamePlay.Instance.csa.fonts[2].gameObject.SetActive(true);
        // The engine sound starts on the last countdown step, before the race begins.
        SoundManager.Instance.PlayAudioUninterrupted("engine", false);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(ImageAlpha());
        yield return wait;
        image.color = alpha;
        GameMgr.Instance.GameStart();
        SoundManager.Instance.PlayAudio("go4");
        for (int i = 0; i < GamePlay.Instance.csa.fonts.Length; i++)
            Destroy(GamePlay.Instance.csa.fonts[i]);
        yield return wait;
        if (GamePlay.Instance.currentLevel.fireStartPos)
            GamePlay.Instance.currentLevel.fireStartPos.gameObject.SetActive(false);
        // Destroying this object also stops any of its coroutines still running.
        Destroy(gameObject);
    }
    /// <summary>
    /// 图片渐亮
    /// </summary>
    /// <returns></returns>
    IEnumerator ImageAlpha()
    {
        float dt = 0;
        Color targetColor = new Color(0, 0, 0, 1);
        Color backColor = new Color(0, 0, 0, 0);
        // On the last pass dt/0.5 goes past 1; Color.Lerp clamps t, so alpha ends at exactly 1.
        while (dt < 0.5f)
        {
            dt += Time.deltaTime;
            image.color = Color.Lerp(backColor, targetColor, dt / 0.5f);
            yield return 1f;
        }
    }
    /// <summary>
    /// 图片先渐亮再渐暗
    /// </summary>
    /// <returns></returns>
    IEnumerator ImageAlphaInOut()
    {
        float dt = 0;
        Color backColor = new Color(0, 0, 0, 0);
        Color targetColor = new Color(0, 0, 0, 1);

        while (dt < 0.5f)
        {
            dt += Time.deltaTime;
            image.color = Color.Lerp(backColor, targetColor, dt / 0.5f);
            yield return 1f;
        }
        dt = 0;
        // The second loop runs the same 0.5 s ramp in reverse, from opaque back to transparent.
        while (dt < 0.5f)
        {
            dt += Time.deltaTime;
            image.color = Color.Lerp(targetColor, backColor, dt / 0.5f);
            yield return 1f;
        }
    }
}
