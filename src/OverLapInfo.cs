/*
 * Fills a lap summary's three Text fields from a LapdateArgs passed as object, formatting its time
 * through Help.FormatSeconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverLapInfo : MonoBehaviour {
    public Text lap;
    public Text time;
    public Text useNosAndCrash;

    public void Show(object obj) {
        LapdateArgs args = obj as LapdateArgs;
        lap.text = "Lap" + args.lap;
        time.text = Help.FormatSeconds(args.time);
        useNosAndCrash.text = string.Format("N2O used {0},Crash {1}", args.useNosNum, args.crashNum);
    }
}
