/*
 * Wires a two-button rating prompt in Awake: both buttons destroy the panel, then cancel plays the
 * confirm sound and rate calls GameManager.RateGame.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RatePanel : MonoBehaviour {

    public Button btnRate;
    public Button btnCanel;

    private void Awake() {
        btnCanel.onClick.AddListener(delegate {
            Destroy(this.gameObject);
            SoundManager.Instance.PlayAudio("confirm");
        });

        btnRate.onClick.AddListener(delegate {
            Destroy(this.gameObject);
            GameManager.RateGame();
        });
    }
}
