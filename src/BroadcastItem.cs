/*
 * Shows one scrolling broadcast line. init places it and fills its Text child with the message,
 * split on '|' and colored by segment. lengthOfText measures the raw message so the manager knows
 * how far to scroll it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BroadcastItem : MonoBehaviour {
    private Text text;

    private string msg;

    void Awake() {
        text = (transform.Find("Text") as Transform).GetComponent<Text>();
    }

    public bool init(Vector3 pos, string str) {
        msg = str;

        transform.localPosition = pos;
        
        text.text = msgFormat(str);

        return true;
    }

    protected virtual string msgFormat(string str) {
        string ret;
        // One to three parts are colored alternately, while any other count gives an empty string.
        // For example, "a|b" becomes a in E6FF00 followed by b in FF0000.
        string[] ss = str.Split('|');
        int len = ss.Length;
        if(len == 1) {
            ret = string.Format("{0}", ss[0].setRGB("E6FF00"));
        } else if(len == 2) {
            ret = string.Format("{0}{1}", ss[0].setRGB("E6FF00"), ss[1].setRGB("FF0000"));
        } else if(len == 3) {
            ret = string.Format("{0}{1}{2}", ss[0].setRGB("E6FF00"), ss[1].setRGB("FF0000"), ss[2].setRGB("E6FF00"));
        } else {
            ret = string.Empty;
        }

        return ret;
    }

    /// <summary>
    /// This measures the stored raw message, not the color-tagged text.
    /// </summary>
    public virtual float lengthOfText() {
        return text.lengthOfText(msg);
    }
}
