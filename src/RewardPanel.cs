/*
 * Shows a reward prompt whose dim backdrop and popup appear only after waitTime seconds. Cancel
 * destroys the panel, while the get button only sets GameMgr.adGetType to DoubleReward.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RewardPanel : MonoBehaviour {
    #region ui
    public Button btnCanel;
    public Button btnGet;
    public Image img;
    public GameObject TanKuang;

    #endregion
    private float timer;
    public float waitTime=2f;
    private void Awake() {
        btnCanel.onClick.AddListener(delegate {
            Destroy(this.gameObject);
            SoundManager.Instance.PlayAudio("confirm");
        });
        btnGet.onClick.AddListener(delegate {
            GameMgr.adGetType = AdGetType.DoubleReward;
        });

        TanKuang.gameObject.SetActive(false);
        // The backdrop starts fully transparent and the popup hidden until Update reveals both.
        img.color = new Color(0, 0, 0, 0);

    }

    private void Update() {
	    timer += Time.deltaTime;
        // With waitTime 2, the reveal happens on the first frame after two seconds; disabling the
        // component then stops Update, so it runs once.
        if (timer>waitTime) {
            img.color = new Color(0, 0, 0, 0.6901961f);
            TanKuang.gameObject.SetActive(true);
            this.enabled = false;
        }
    }
}
