/*
 * Shows a torpedo strike when another player's item use is reported. The item's backpack model is
 * looked up, and its detail model is loaded first if it is missing. The torpedo effect then plays,
 * and its callback marks the hit fish dead, plays their catch and shows coins and score at the
 * user's seat. Reports are ignored while the switch read at awake is off.
 */
using System;
using DG.Tweening;
using LanvoVex;
using QWLib;
using QWPacket;
using UnityEngine;
using QWData;
using UnityEngine.Networking.Types;
using Random = UnityEngine.Random;

public class TorpedoBombEfftMgr : BaseEffectMgr, ITorpedoBombEfftMgr
{
    private bool _bTorpedoEnable;

    protected override void onAwake()
    {
        base.onAwake();

        _resPath = "GameScene/Torpedo/";

        // Read only once, at awake; onGoldBarbetteUsed checks this cached value.
        _bTorpedoEnable = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.SEND_PROPEDO, false);

        Register(Event_UI.recvOtherUsePropsResponse, onGoldBarbetteUsed);
    }

    public void playEffect(string iconSpriteName, uint uin, uint price, Action action)
    {
        TorpedoBombEfft effect = getEffect<TorpedoBombEfft>("TorpedoBomb");
        if (effect == null)
            return;
        effect.SetTorpedoIcon(iconSpriteName);
        effect.play(uin, price, action);
    }

    private void onGoldBarbetteUsed(int id, object param)
    {
        if (!_bTorpedoEnable)
            return;

        // The cast throws if the event carries any other type.
        UserUseItem useItem = (UserUseItem)param;

        if (useItem.IsNullOrDestroyed())
            return;

        var torpedo = DataModule<DataBackpack>.Instance.GetBackpackItemInfoModelByItemId(useItem.ItemType);

        if (torpedo.IsNullOrDestroyed())
            return;

        // The detail model holds sellPrice, which Play and PlayGetCoin read, so it is fetched
        // first when absent.
        if (torpedo.itemInfoDetailModel.IsNullOrDestroyed())
            torpedo.GetBackpackItemInfoDetailModel(o =>
            {
                Play(useItem, torpedo);
            });
        else
            Play(useItem, torpedo);
    }

    private void Play(UserUseItem useItem, BackpackItemInfoModel torpedo)
    {
        // The dead-fish and coin steps are handed to the effect as its callback rather than run
        // here.
        playEffect(torpedo.itemIcon, useItem.uin, torpedo.itemInfoDetailModel.sellPrice, () => {
            PlayDeadFish(useItem, (int)useItem.gunId);
            PlayGetCoin(useItem, torpedo);
        });
    }

    private void PlayDeadFish(QWPacket.UserUseItem useItem, int gunId)
    {
        // Falls back to level 1 when no gun config matches gunId.
        int gunLevel = 1;
        LanvoVex.tDictGun gun = DictManager.Instance.getConfigById<tDictGun>(tDictGun.ItemDefine.Gun_ID, (uint)gunId);
        if (!gun.IsNullOrDestroyed())
            gunLevel = gun.Gun_level;
        ISceneInfo scene = DataModule<DataGame>.Instance.scene;
        int count = useItem.fishs.Count;
        for (int j = 0; j < count; j++)
        {
            HitFishScore hitFishScore = useItem.fishs[j];

            // The fish is recorded dead even when the fish manager below is missing; continue
            // skips only the catch animation.
            if (!scene.IsNullOrDestroyed())
                scene.addDeadFish(hitFishScore.fishId);

            if (ControllerBase<GameController>.Instance.IsNullOrDestroyed()
                || GameController.getSceneMgr().IsNullOrDestroyed()
                || GameController.getSceneMgr().FishMgr.IsNullOrDestroyed())
                continue;

            var result = GameController.getSceneMgr().FishMgr.getFish(hitFishScore.fishId, false);
            if (!result.IsNullOrDestroyed())
            {
                result.onCatchByTorpedo(useItem.uin, hitFishScore.score, gunLevel);
            }
        }
    }

    private void PlayGetCoin(UserUseItem useItem, BackpackItemInfoModel torpedo)
    {
        ISeatInfo seatInfo = GameController.getUserSeat(useItem.uin);
        if (seatInfo.IsNullOrDestroyed())
            return;

        // Score popup offset: zero for bottom seats, 1.5 units up for the two top seats.
        Vector3 scorePoint = new Vector3(0f, 0f, 0f);
        if (seatInfo.seat == UserSeat.leftTop || seatInfo.seat == UserSeat.rightTop)
        {
            scorePoint = new Vector3(0f, 1.5f, 0f);
        }

        // Coin count is sellPrice times 0.005, truncated: 1000 gives 5, and anything under 200
        // gives 0.
        GameController.getSceneMgr().CoinEffectMgr.playEffect(Vector3.zero, seatInfo.coinPoint, (int)(torpedo.itemInfoDetailModel.sellPrice * 0.005), 1, "GoldCoin5");

        // No score popup for a zero price.
        if (torpedo.itemInfoDetailModel.sellPrice > 0)
        {
            ((IBaseEffectMgr)GameController.getSceneMgr().ScoreEffectMgr).playEffect(scorePoint, useItem.uin, (int)torpedo.itemInfoDetailModel.sellPrice, "FishScore");
        }
    }
}
