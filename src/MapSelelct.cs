/*
 * Fills a level-select tile with its name, map, lock state, stars and best time, and stores a
 * callback that OnClick calls with the tile's index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class MapSelelct : MonoBehaviour, IClick
{
    public Action<int> Click;

    public int index;
    public Image BG;
    public Image mapSprite;
    public Image[] stars;
    public Text levelName;
    public Text sceneName;
    public Text txtBestTime;
    public Sprite brightStar, darkStar;
    public Sprite unlockedSp, lockedSp;
    public GameObject Locked;
    public GameObject UnLocked;
    public Button btnClick;

    /// <summary>
    /// Resets every star to dark first so a reused tile keeps no earlier bright star. A locked tile
    /// disables the button and leaves the star visibility unchanged.
    /// </summary>
    public void Init(int index, bool locked, bool played, string levelname, Sprite map,string scenename, int starNum, string bestTime, Action<int> action)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].sprite = darkStar;
        }
        Click = action;
        this.index = index;
        mapSprite.sprite = map;
        sceneName.text = scenename;
        levelName.text = levelname;
        txtBestTime.transform.parent.gameObject.SetActive(played);
        if (locked)
        {
            btnClick.interactable = false;
            UnLocked.SetActive(false);
            Locked.gameObject.SetActive(true) ;
            BG.sprite = lockedSp;
        }
        else
        {
            BG.sprite = unlockedSp;
            btnClick.interactable = true;
            Locked.gameObject.SetActive(false);
            UnLocked.SetActive(true);
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].gameObject.SetActive(false);
            }
            if (played)
            {
                for (int i = 0; i < stars.Length; i++)
                {
                    stars[i].gameObject.SetActive(true);
                }
                // Brightens the first starNum stars. For example, starNum 2 of 3 gives two bright
                // stars and one dark. starNum must not exceed stars.Length.
                for (int i = 0; i < starNum; i++)
                {
                    stars[i].sprite = brightStar;
                }
                txtBestTime.text = bestTime;
            }
            else
            {
                txtBestTime.transform.parent.gameObject.SetActive(false);
            }
           
        }
    }

    public void OnClick()
    {
        if (Click != null)
        {
            Click(index);
        }
    }
}
