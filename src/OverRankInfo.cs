/*
 * Fills one row of a race ranking from an OverRankInfoArgs passed as object, drawing the player's
 * row in yellow and picking a rating sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverRankInfo : MonoBehaviour {
    public Image img;
    public Text rank;
    public Text playername;
    public Text carname;
    public Text time;
    public Image carrate;
    public Sprite[] sp;

    public void Show(object obj) {
        OverRankInfoArgs args = obj as OverRankInfoArgs;

        // Only the player's row is recoloured; other rows keep the colours they already have.
        if (args.isPlayer) {
            this.rank.color = Color.yellow;
            this.playername.color = Color.yellow;
            this.carname.color = Color.yellow;
            this.time.color = Color.yellow;
        }

        // args.cl is cast to int and used as the index into sp, so sp needs a sprite at every
        // index that value can reach.
        carrate.sprite = sp[(int)args.cl];

        rank.text = args.rank.ToString();
        playername.text = args.racername;
        carname.text = args.carname;
        time.text = args.time;
    }

}
