/*
 * Drives the pirate treasure ship effects from game events registered in onAwake. A ship arrival
 * shows a pooled ship object for three seconds, a card-ship reward opens the PirateShipResult
 * panel with the drawn cards, and a treasure reward is handed to the scene's score effect manager
 * as a bomb score. The ship object is created once, reused on later arrivals and returned to the
 * pool when this manager is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QWData;
using QWLib;

public class PirateBoatEffectMgr : BaseEffectMgr, IPirateBoatEffectMgr
{
    private GameObject _effectObj;
    private bool _alreadyShow;

    protected override void onAwake()
    {
        base.onAwake();
        _resPath = "GameScene/PirateBoat/";
        Register(Event_GAME.PirateBoatCome, OnCome);
        Register(Event_GAME.SceneEndChange, OnSceneChg);
        Register(Event_PirateShip.CardShipReward, ShowPirateCardReward);
        Register(Event_PirateShip.RecvTreasureRewardNotify, PlayTreasureRewardTurn);
    }

    private void OnSceneChg(int id, object param)
    {
        this._alreadyShow = false;
    }

    private void OnCome(int id, object param)
    {
        // The ship is taken from the pool only the first time or after it was destroyed; later
        // arrivals reactivate the same object.
        if (_effectObj.IsNullOrDestroyed())
        {
            _effectObj = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("GameScene/PirateBoat/PirateTreasureShip", 20);
            _effectObj.SetActive(true);
            UITools.addChild(_transform, _effectObj);
        }

        _effectObj.SetActive(true);

        // Invoke finds hideEffect by its name string, so renaming that method would stop the ship
        // from hiding.
        Invoke("hideEffect", 3.0f);
    }

    [Beebyte.Obfuscator.SkipRename]
    private void hideEffect()
    {
        if (_effectObj.IsNullOrDestroyed() == false)
        {
            _effectObj.SetActive(false);
        }
    }

    protected override void onDestroy()
    {
        base.onDestroy();

        // If the pool no longer exists, the ship object is left as is.
        if (MonoManagerBase<PoolManager, IPoolManager>.Instance.IsNullOrDestroyed())
        {
            return;
        }

        MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(_effectObj);
        _effectObj = null;
    }

    void ShowPirateCardReward(int id, object param)
    {
        var rewardInfo = param as CardShipRewardInfo;
        if (rewardInfo.IsNullOrDestroyed())
        {
            return;
        }
        playCardEffect(Vector3.zero, rewardInfo, "PirateShipResult");
    }

    public void playCardEffect(Vector3 pos, CardShipRewardInfo reward, string prefab)
    {
        StartCoroutine(playCardEffectProcByUin(pos, reward, prefab));
    }

    IEnumerator playCardEffectProcByUin(Vector3 pos, CardShipRewardInfo reward, string prefab)
    {
        var ani = getEffect<PirateShipResultEffect>(prefab);
        ani.play(reward); //展示效果    
        yield return new WaitForSeconds(2.5f);
    }

    private void PlayTreasureRewardTurn(int id, object param)
    {
        var rewardInfo = param as PirateTreasureRewardInfo;
        if (rewardInfo.IsNullOrDestroyed())
        {
            QWDebug.Info("PlayTreasureRewardTurn rewardInfo error");
            return;
        }
        // The treasure reward reuses the BombScore effect for the winner's uid, with true as the
        // last argument.
        GameController.getSceneMgr().ScoreEffectMgr.playEffect(Vector3.zero, rewardInfo.Uid, rewardInfo.Score, "BombScore", true);
    }
}
