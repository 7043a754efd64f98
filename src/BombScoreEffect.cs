/*
 * Shows a bomb score popup: init parents the effect and sets its layer, then either play overload
 * shakes the camera and places the score at the player's seat bomb-coin point, with the fish name
 * label shown only when asked.
 */
using DG.Tweening;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class BombScoreEffect : ScoreEffect
{
    private Text _numberCount;
    private QWText _fishName;
    protected override void onAwake()
    {
        base.onAwake();
        _numberCount = UITools.findChild<Text>(transform, "Num/Count", false);
        _fishName = transform.FindChild<QWText>("FishName");
    }

    public override void init(Transform parent, UIDepth.SortingLayerName sortLayer, int order)
    {
        UITools.addChild(parent, gameObject);
        setDepth(gameObject, sortLayer, order);
        // The fish name stays hidden until a play call passes true.
        _fishName.gameObject.SetActive(false);
    }
    public override void play(Vector3 from, uint uin, int score)
    {
        base.play(from, uin, score);
        playSelfEffect(from, uin, score,false);
    }
    public override void play(Vector3 from, uint uin, int score, bool isShowFishName = false)
    {
        base.play(from, uin, score);
        playSelfEffect(from, uin, score, isShowFishName);
    }

    private void playSelfEffect(Vector3 from, uint uin, int score, bool isShowFishName = false)
    {
        _fishName.gameObject.SetActive(isShowFishName);
        ThinksquirrelSoftware.Utilities.CameraShake.Shake();
        var player = GameController.getUserSeat(uin);
        if (player.IsNullOrDestroyed())
        {
            return;
        }
        _numberCount.text = score.ToString();
        // The from position given to play is not used for placement; the seat's point is, so the
        // number lands at that player's station.
        transform.position = player.bombCoinPoint;
        gameObject.SetActive(true);
    }
}
