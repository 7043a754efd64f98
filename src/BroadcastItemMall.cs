/*
 * Mall format for a line, which accepts exactly two '|' parts: "x|" shows x colored plus an empty
 * red part, and any other count shows nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BroadcastItemMall : BroadcastItem {

    protected override string msgFormat(string str) {
        string ret;
        string[] ss = str.Split('|');
        if(ss.Length == 2) {
            ret = string.Format("{0}{1}", ss[0].setRGB("00003C"), ss[1].setRGB("FF0000"));
        } else {
            ret = string.Empty;
        }

        return ret;
    }
}
