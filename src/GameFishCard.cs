/*
 * Runs the catch of a card fish. It plays whatever death effect and sounds the extra fish data
 * names, shows ticket info for the catcher using the config's DynScore, and starts a tween that
 * flies the fish to the catcher's seat lottery point. It then calls onDead without waiting for the
 * tween to finish.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using QWLib;
using ThinksquirrelSoftware.Utilities;
using DG.Tweening;
using QWData;

public class GameFishCard : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishCard() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onCatch(uint uin, uint score, int gunLevel) {
        // Each effect or sound plays only when its field is non-empty, and all of them are skipped
        // when there is no extra data.
        if (_dataFishEx != null) {
            if (!string.IsNullOrEmpty(_dataFishEx.Effect1)) {
                playDiedEffect(uin, score, _dataFishEx.Effect1);
            }

            if (!string.IsNullOrEmpty(_dataFishEx.CoinSound)) {
                // Coin and score sounds are looked up under "hit/", and fish voices under "fish/".
                // For example, a CoinSound of "coin" is played as "hit/coin".
                playSound(string.Format("hit/{0}", _dataFishEx.CoinSound));
            }

            if (!string.IsNullOrEmpty(_dataFishEx.ScoreSound)) {
                playSound(string.Format("hit/{0}", _dataFishEx.ScoreSound));
            }

            if (!string.IsNullOrEmpty(_dataFishEx.Sound1)) {
                playSound(string.Format("fish/{0}", _dataFishEx.Sound1));
            }

            if (!string.IsNullOrEmpty(_dataFishEx.Sound2)) {
                playSound(string.Format("fish/{0}", _dataFishEx.Sound2));
            }
        }

        // The base onCatch is not called. The amount shown comes from the config's DynScore, not
        // from the score argument.
        GameController.Instance.showTextMgr.ticketInfoMgr.show(uin, data.config.DynScore, gunLevel);
        playCatchEffect(uin);
        onDead();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void playCatchEffect(uint uin) {
        IRoomUser user = DataGame.Instance.room.getUserByUin(uin);
        // If the catcher or their seat cannot be found, the fly-away is skipped.
        if (user.IsNullOrDestroyed()) {
            return;
        }

        ISeatInfo seat = GameController.getUserSeat(user.seat);
        if (seat.IsNullOrDestroyed()) {
            return;
        }

        // The move, the scale to 0.4 and the 180° spin about z are all inserted at time 0 and each
        // last 1.5 s, so they play together. OnComplete fires when they end.
        Sequence seq = DOTween.Sequence();
        seq.Append(_transform.DOMove(seat.LotteryPoint, 1.5f));
        seq.Insert(0.0f, _transform.DOScale(new Vector3(0.4f, 0.4f, 0.4f), 1.5f));
        seq.Insert(0.0f, _transform.DORotate(new Vector3(0.0f, 0.0f, 180.0f), 1.5f));
        seq.OnComplete(OnComplete);
    }
}
