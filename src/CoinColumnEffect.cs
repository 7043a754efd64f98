/*
 * Shows a column of coins that grows from a player's seat with the score on it, then hands itself
 * back to CoinColumnMgr. play looks up the seat, turns the column and label toward that side, and
 * tweens the column's height up from zero through getter and setter. After a one-second hold the
 * sequence calls hide, which asks the manager to remove this effect from the stored seat's list.
 */
using DG.Tweening;
using QWLib;
using QWData;
using UnityEngine;
using UnityEngine.UI;

public class CoinColumnEffect : BaseEffect
{
    private Text scoreText;
    private Image image;
    private RectTransform coins;
    private RectTransform score;

    /// <summary>
    /// Kept from play so hide can tell the manager which seat list holds this effect.
    /// </summary>
    private UserSeat seat;

    private Sequence mySquence;

    public CoinColumnEffect()
    {

    }
    protected override void onAwake()
    {
        coins = transform.Find("Coins").GetComponent<RectTransform>();
        score = transform.Find("Coins/Score").GetComponent<RectTransform>();
        scoreText = transform.Find("Coins/Score/Label").GetComponent<Text>();
        image = transform.Find("Coins/Score").GetComponent<Image>();
    }

    public void setImage(Sprite sprite)
    {
        if (sprite != null)
        {
            image.sprite = sprite;
        }
    }

    /// <summary>
    /// 播放显示
    /// </summary>
    public override void play(uint uin,int score,int gunLevel)
    {
        IRoomUser user = DataModule<DataGame>.Instance.room.getUserByUin(uin);

        seat = user.seat;

        setCoinsPivot(seat);

        scoreText.text = score.ToString();

        setScoreAnchor(seat);

        // Height is five units per coin: score 1000 at gun level 10 gives 65 coins and a height of
        // 325.
        play(getCoinNum(score, gunLevel) * 5);
        
    }

    /// <summary>
    /// 隐藏动画
    /// </summary>
    protected override void hide()
    {
        CancelInvoke();
        GameController.getSceneMgr().CoinColumnMgr.removeEffect(seat, this);
    }

    /// <summary>
    /// 设置扩散起点
    /// </summary>
    private void setCoinsPivot(UserSeat seat)
    {
        float pivotY = 0;
        switch (seat)
        {
            case UserSeat.leftTop:
            case UserSeat.rightTop:
                pivotY = 1;
                break;
            case UserSeat.rightBottom:
            case UserSeat.leftBottom:
                pivotY = 0;
                break;
            default:
                pivotY = 0.5f;
                break;
        }
        // Top seats pin the column's top edge so it grows downward, bottom seats pin the bottom
        // edge so it grows upward, and other seats grow both ways from the middle.
        coins.pivot = new Vector2(0.5f, pivotY);
    }

    /// <summary>
    /// 设置文本区锚点
    /// </summary>
    /// <param name="seat"></param>
    private void setScoreAnchor(UserSeat seat)
    {
        float y = 0;
        switch (seat)
        {
            case UserSeat.leftTop:
            case UserSeat.rightTop:
                y = 0;
                break;
            case UserSeat.rightBottom:
            case UserSeat.leftBottom:
                y = 1;
                break;
            default:
                y = 0.5f;
                break;
        }
        // The label is anchored to the column's moving edge and sits outside it: below the column
        // for top seats, above it for bottom seats.
        score.pivot = new Vector2(0.5f, 1 - y);

        score.anchorMin = new Vector2(0.5f, y);
        score.anchorMax = new Vector2(0.5f, y);
    }

    /// <summary>
    /// 播放显示动画
    /// </summary>
    private void play(int height)
    {
        coins.sizeDelta = new Vector2(coins.sizeDelta.x, 0);
        // Killing the running sequence stops a replay from having two tweens drive the height or
        // an older sequence calling hide.
        if (mySquence != null)
        {
            mySquence.Kill();
        }
        // Integer division gives back the coin count, so each coin adds 0.03 seconds: 65 coins
        // grow in 1.95 seconds.
        Tween tween = DOTween.To(getter, setter, height, height / 5 * 0.03F);
        mySquence = DOTween.Sequence();
        mySquence.Append(tween);
        mySquence.AppendInterval(1F);
        mySquence.OnComplete(hide);
    }

    private float getter()
    {
        return coins.sizeDelta.y;
    }

    private void setter(float value)
    {
        coins.sizeDelta = new Vector2(coins.sizeDelta.x, value);
    }

    /// <summary>
    /// 计算展示的coins数量
    /// </summary>
    private int getCoinNum(int score,int rm)
    {
        int num = 0;
        int s = score / rm;
        if (s >= 150)
        {
            num = 80;
        }
        else
        {
            // Coins grow with the score per gun level to the power 0.4: a ratio of 100 gives 65,
            // 149 gives 78, and from 150 up it is fixed at 80.
            num = (int)Mathf.Pow(s * 500, 0.4f) - 10;
        }
        return num;
    }

    public void move(Vector3 pos)
    {
        transform.DOMove(pos,0.5F);
    }
}
