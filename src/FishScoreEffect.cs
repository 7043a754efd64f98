/*
 * Shows a fish-catch score that floats from the catch point and then hides itself: play checks the
 * room user, sets the text and starts a DOTween sequence whose completion calls hide, which clears
 * the text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QWLib;
using QWData;

public class FishScoreEffect : ScoreEffect
{
    UnityEngine.UI.Text msgTxt;

    protected override void onAwake()
    {
        base.onAwake();
        msgTxt = this.gameObject.GetComponentInChildren<UnityEngine.UI.Text>();
    }

    public override void play(Vector3 from, uint uin, int score)
    {
        IRoomUser user = QWData.DataModule<QWData.DataGame>.Instance.room.getUserByUin(uin);
        if (user.IsNullOrDestroyed())
        {
            return;
        }

        transform.position = from;
        setText(score);

        // Bottom seats get -1 and other seats +1, so for a bottom seat the number waits 0.75 s and
        // then drops one unit over 1 s, while for a top seat it rises instead.
        float downMove = -1.0f;
        if (user.seat == UserSeat.rightBottom || user.seat == UserSeat.leftBottom)
        {
            downMove = -1.0f;
        }
        else
        {
            downMove = 1.0f;
        }
        float nowMove = downMove * 1f ;
        moveAndScale(nowMove,0.75f,1.0f);
    }

    /// <param name="msg">Message.</param>
    public bool setText(object msg)
    {
        if (msg.IsNullOrDestroyed())
        {
            return false;
        }
        if (msgTxt == null)
        {
            return false;
        }

        // Format turns any object, such as the int score, into its string form.
        msgTxt.text = string.Format("{0}", msg);
        return true;
    }
    
    protected override void hide()
    {
        setText(string.Empty);
        base.hide();
    }

    //dest 距离dest的位置
    //delay 停留的时间
    //moveTime 位移时间
    public void moveAndScale(float dest,float delay,float moveTime)
    {
        Sequence s = DOTween.Sequence();

        s.AppendInterval(delay);
        s.Append(transform.DOMoveY(transform.position.y + dest, moveTime));
        s.OnComplete(hide);
    }
}
