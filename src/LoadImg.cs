/*
 * Shows the selected map's picture, name, description and a reward value, then loads that map's
 * scene in the background while filling a progress bar. The first Update starts the load with
 * activation held back. Later frames move the bar one percent per frame toward the reported
 * progress and activate the scene when it reaches 100.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// 加载进度条
/// </summary>
public class LoadImg : MonoBehaviour
{
    private AsyncOperation asyncOperation;
    public Image imgload;
    public Text txtName;
    public Text txtDesc;
    public Text txtPrice;
    public Sprite[] mapSprite;
    private int mProgress;
    private int mCur;
    private bool loading;
    private void Start()
    {
        // mapSprite is indexed by sceneId, so it needs an entry for every scene id used.
        GetComponent<Image>().sprite = mapSprite[MapManager.Instance.currentMap.sceneId];
        txtName.text = MapManager.Instance.currentMap.level_name;
        txtDesc.text = MapManager.Instance.currentMap.des;
        // Reads the third award entry, so award must have at least three items.
        txtPrice.text = MapManager.Instance.currentMap.award[2].ToString();
        imgload.fillAmount = 0;
        loading = false;

    }

    private void Update()
    {
        if (loading)
        {
            mCur = Convert.ToInt32(asyncOperation.progress * 100);
            // With activation held back, Unity reports progress that stops at 0.9. Mapping 90 to
            // 100 lets the bar finish.
            if (mCur == 90)
            {
                mCur = 100;
            }
            // The bar climbs at most one step per frame, so activation comes no sooner than 100
            // frames after Start's zero fill.
            if (mProgress == 100)
            {
                asyncOperation.allowSceneActivation = true;
            }
            else if (mProgress < mCur)
            {
                mProgress ++;
                imgload.fillAmount = mProgress / 100f;
            }
        }
        else
        {
            // The scene is loaded by a name equal to the id as text: sceneId 3 loads the scene
            // named "3".
            asyncOperation = SceneManager.LoadSceneAsync(MapManager.Instance.currentMap.sceneId.ToString());
            asyncOperation.allowSceneActivation = false;
            loading = true;
        }
    }
}
