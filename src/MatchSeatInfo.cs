/*
 * Seat view for match rooms that hides the lottery display and the join indicator. It shows the
 * gun down and up buttons only when the room has a previous or next gun for the local user's
 * current gun.
 */
using UnityEngine;
using UnityEngine.UI;
using QWData;
using QWLib;
using DG.Tweening;

public class MatchSeatInfo : BaseSeatInfo
{
    protected override void onStart()
    {
        base.onStart();
        _Lottery.gameObject.SetActive(false);
        _LotteryCount.gameObject.SetActive(false);

        IRoomUser user = DataModule<DataGame>.Instance.room.getSelf();
        LanvoVex.tDictGun preGun = DataModule<DataGame>.Instance.room.getSelfPreGun(user.curGun);

        _gunSub.gameObject.SetActive(preGun != null);
        LanvoVex.tDictGun nextGun = DataModule<DataGame>.Instance.room.getSelfNextGun(user.curGun);

        _gunAdd.gameObject.SetActive(nextGun != null);
        _showJoinTrans.gameObject.SetActive(false);
    }

    public override void showUserCanJoin(bool flag)
    {
        base.showUserCanJoin(flag);
        // The indicator is hidden again after the base call, so match seats keep it off whatever
        // flag says.
        _showJoinTrans.gameObject.SetActive(false);
    }
}
