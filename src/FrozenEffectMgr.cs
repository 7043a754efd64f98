/*
 * Shows a frozen-scene overlay and pauses play while the scene is frozen. On start it plays the
 * freeze at once if the scene data already reports frozen, then registers for the ScenePause and
 * SceneResume events to play and end it. Playing runs a sound, shows the cached effect under this
 * object, pauses the game and calls EnableAnmator(false) on the fish currently on screen. Ending
 * reverses this: it resumes the game, calls EnableAnmator(true) on those fish and hides the
 * effect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

/// <summary>
/// 冰冻特效
/// </summary>
public class FrozenEffectMgr : BaseEffectMgr, IFrozenEffectMgr
{
    /// <summary>
    /// Effect instance created on the first ShowEffect and only deactivated by ReleasEffect, so
    /// later freezes reuse the same object.
    /// </summary>
    private BaseEffect _effect;

    protected override void onAwake()
    {
        base.onAwake();

        _resPath = "GameScene/FrozenEffect/";
    }

    protected override void onStart()
    {
        base.onStart();

        // 场景处于冰冻状态时才播放冰冻效果
        ISceneInfo scene = DataModule<DataGame>.Instance.scene;
        // The scene is checked for null or destroyed before isFrozen is read; a missing scene
        // simply skips the initial freeze.
        if (!scene.IsNullOrDestroyed() && scene.isFrozen)
        {
            PlayEffect();
        }

        // Registered after the initial check, so a scene that is already frozen is handled here
        // and later pauses come through OnBegin.
        Register(Event_GAME.ScenePause, OnBegin);
        Register(Event_GAME.SceneResume, OnEnd);
    }

    /// <summary>
    /// 开始 包含冰冻鱼
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    private void OnBegin(int id, object param)
    {
        PlayEffect();
    }

    /// <summary>
    /// 结束
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    private void OnEnd(int id, object param)
    {
        EndEffect();
    }

    #region 冰冻

    /// <summary>
    /// 冰冻游戏
    /// </summary>
    public void PlayEffect()
    {
        //音效
        SoundManager.Instance.playGame("hit/timebomb", 1.0f);

        // 显示冰冻效果
        ShowEffect();

        // 暂停游戏
        ControllerBase<GameController>.Instance.PauseGame();

        // 冰冻鱼
        FrozenFish(false);
    }

    #endregion

    #region 融化

    /// <summary>
    /// 结束冰冻效果
    /// </summary>
    public void EndEffect()
    {
        // 恢复游戏
        ControllerBase<GameController>.Instance.ResumeGame();

        // 解冻鱼
        FrozenFish(true);

        ReleasEffect();
    }

    #endregion

    #region 显示冰冻效果

    private void ShowEffect()
    {
        // If getEffect fails, the method returns without showing anything, but PlayEffect still
        // goes on to pause the game and stop the fish.
        if (_effect.IsNullOrDestroyed())
        {
            _effect = getEffect("FrozenEffect");
            if (_effect.IsNullOrDestroyed())
            {
                return;
            }
            // The effect is parented to this manager at local origin, so it appears wherever the
            // manager sits.
            _effect.transform.SetParent(transform);
            _effect.transform.localPosition = Vector3.zero;
        }
        _effect.gameObject.SetActive(true);
    }

    #endregion

    /// <summary>
    /// 获得粒子特效名字
    /// </summary>
    /// <param name="prefab"></param>
    protected override string getClassName(string prefab)
    {
        // Returns the prefab name unchanged, for example "FrozenEffect" gives "FrozenEffect".
        return string.Format("{0}", prefab);
    }

    /// <summary>
    /// 释放粒子
    /// </summary>
    private void ReleasEffect()
    {
        if (!_effect.IsNullOrDestroyed())
        {
            _effect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 冰冻鱼
    /// </summary>
    /// <param name="flag"> 回复冰冻鱼 </param>
    private void FrozenFish(bool flag)
    {
        // A new list is built on each call and filled by reference, so only fish on screen at that
        // moment are toggled.
        List<GameFish> _fishList = new List<GameFish>();

        GameSceneMgr.Instance.FishMgr.getInFullscreenFish(ref _fishList);
        for (int i = 0; i < _fishList.Count; i++)
        {
            _fishList[i].EnableAnmator(flag);
        }
    }
}
