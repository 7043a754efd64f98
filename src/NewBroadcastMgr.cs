/*
 * Runs a scrolling broadcast ticker for one screen position. Play pulls the next message for that
 * position and, when there is none or it can't be shown, retries after one second. Otherwise it
 * takes a pooled item that matches the message style and places it at the right edge of the normal
 * or fish panel. After a short delay the item moves left until fully hidden, is recycled, and Play
 * runs again, so each finished scroll starts the next. In the hall, a gold-rain effect is
 * restarted for gold-calling broadcasts and activity results.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using QWData;
using LanvoVex;
using System.Security;
using QWLib;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

public class NewBroadcastMgr : QWMonoBehaviour
{
    /// <summary>
    /// Selects which broadcast queue Play reads and whether the gold-rain effect is looked up at
    /// all.
    /// </summary>
    [SerializeField]
    //广播位置：后导出
    QWData.BroadcastPos pos = QWData.BroadcastPos.Hall;
    GameObject _goNormal;
    GameObject _goFish;
    RectTransform _normalMask; //大图标mask

    RectTransform _fishMask;//小鱼的mask
    /// <summary>
    /// Cached once in OnInitView; half the width is both the start x and part of the end x of each
    /// scroll.
    /// </summary>
    Vector2 _normalSizeDelta;   //大面板的长，宽
    Vector2 _fishSizeDelta; //小面板的长，宽
    Animator _fishAnimator; //小鱼的animator
    /// <summary>
    /// Seconds each scroll takes, set to 12 in OnInitView regardless of item length, so longer
    /// items move faster.
    /// </summary>
    float tweenTime;//tween 花费的时间 

    //金币台活动
    GameObject _goldRainEff;//金币天女散花特效

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnInitView()
    {
        base.OnInitView();
        tweenTime = 12;

        _goNormal = Extension.FindChildObj(transform, "Normal");
        _goFish = Extension.FindChildObj(transform, "Fish");
        _normalMask = transform.FindChild("Normal/Mask").GetComponent<RectTransform>();
        _fishMask = transform.FindChild("Fish/Mask").GetComponent<RectTransform>();
        _fishAnimator = _transform.FindChild<Animator>("Fish");
        // Sizes are read here, after the masks are found, and are not refreshed later, so later
        // mask resizes don't affect scroll distances.
        _normalSizeDelta = _normalMask.sizeDelta;
        _fishSizeDelta = _fishMask.sizeDelta;

        _goNormal.SetActive(false);
        _goFish.SetActive(false);

        // Only hall managers look up the effect; elsewhere the field stays unassigned.
        if (pos == BroadcastPos.Hall)
        {
            _goldRainEff = Extension.FindChildObj(_transform, "GoldRainEff");
            if (!_goldRainEff.IsNullOrDestroyed())
            {
                _goldRainEff.SetActive(false);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_GoldCalling.RecvOpActiDo, OnRecvOpActiDo);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnRecvOpActiDo(int nEvent, object param)
    {
        // Toggling the object off then on makes the effect replay from its start even if it is
        // already showing.
        if (DataActivityBase<DataGoldCalling>.Instance.IsBest)
        {
            if (!_goldRainEff.IsNullOrDestroyed())
            {
                _goldRainEff.SetActive(false);
                _goldRainEff.SetActive(true);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onStart()
    {
        base.onStart();
        Play();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Play()
    {
        BroadcastModel model = DataNewBroadcast.Instance.GetData(pos, false);
        if (model == null)
        {
            // Only the mall hides both panels when idle; other positions leave the last panel as
            // it was.
            if (pos == BroadcastPos.Mall)
            {
                _goFish.SetActive(false);
                _goNormal.SetActive(false);
            }
            DelayPlay();
            return;
        }

        // For big-fish hits the fifth content entry is parsed as a fish type id. If no config
        // matches, nothing is shown and Play runs again after one second.
        if (model.style == BroadcastStyle.HitLargeRateFish && model.contentList.Count >= 5)
        {
            tDictFish cfg = ManagerBase<DictManager, IDictManager>.Instance.getConfigById<tDictFish>(tDictFish.ItemDefine.FishTypeID, uint.Parse(model.contentList[4]));
            if (cfg == null)
            {
                DelayPlay();
                return;
            }
        }

        // Returns null for any style other than the four handled in GetBroadcastItem, which also
        // falls back to a delayed retry.
        BroadcastItemBase item = GetBroadcastItem(model.style);

        if (null == item)
        {
            DelayPlay();
            return;
        }

        if (model.style == BroadcastStyle.Normal)
        {
            // Setting the fish animator's ON flag to false before the normal panel is shown
            // switches the fish panel's animation off.
            if (_goFish.activeInHierarchy)
            {
                _fishAnimator.SetBool("ON", false);
            }
            if (!_goNormal.activeInHierarchy)
            {
                _goNormal.SetActive(true);
            }
            item.SetData(model);
        }
        else if (model.style == BroadcastStyle.HitLargeRateFish
            || model.style == BroadcastStyle.GuessingPirateShipFish
            || model.style == BroadcastStyle.PokerCardType)
        {
            _goNormal.SetActive(false);
            if (!_goFish.activeInHierarchy)
            {
                _goFish.SetActive(true);
            }
            _fishAnimator.SetBool("ON", true);
            item.SetData(model);
        }

        if (model.func == BroadcastFunc.GoldCalling && pos == BroadcastPos.Hall && DataSwitch.Instance.SwitchFlag(SwitchDefine.GOLD_CALLING))
        {
            // The effect is skipped when the message has exactly one content entry.
            if (!_goldRainEff.IsNullOrDestroyed() && model.contentList.Count != 1)
            {
                _goldRainEff.SetActive(false);
                _goldRainEff.SetActive(true);
            }
        }

        // The item is measured only after the coroutine's delay rather than in this frame.
        StartCoroutine(DelayGetItemLength(item, model));
    }

    /// <summary>
    /// Waits briefly, then scrolls the item out by its length.
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="model">Model.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator DelayGetItemLength(BroadcastItemBase item, BroadcastModel model)
    {
        yield return new WaitForSeconds(0.2f);
        Vector3 endPos = Vector3.zero;
        if (model.style == BroadcastStyle.Normal)
        {
            // Worked example: mask width 800 and item length 300 give start x 400 and end x
            // −400−300 = −700, a 1100-unit move that just clears the left edge.
            endPos = new Vector3(-_normalSizeDelta.x / 2 - item.ItemLength(), 0, 0);
        }
        else if (model.style == BroadcastStyle.HitLargeRateFish
            || model.style == BroadcastStyle.GuessingPirateShipFish
            || model.style == BroadcastStyle.PokerCardType)
        {
            endPos = new Vector3(-_fishSizeDelta.x / 2 - item.ItemLength(), 0, 0);
        }
        PlayAnimation(item, endPos);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PlayAnimation(BroadcastItemBase item, Vector3 pos)
    {
        var mySequence = DOTween.Sequence();
        // SetUpdate(true) makes the move ignore Time.timeScale, so scrolling continues while the
        // game is paused or slowed.
        mySequence.Append(item.transform.DOLocalMove(pos, tweenTime)
            .SetUpdate(true).SetEase(Ease.Linear).OnComplete(()=>
            {
                // If the item was destroyed before the tween ended, OnComplete is not called and
                // Play is not re-entered from here.
                if(!item.IsNullOrDestroyed())
                OnComplete(item.gameObject);
            }));

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    BroadcastItemBase GetBroadcastItem(BroadcastStyle style)
    {
        BroadcastItemBase item = null;
        Vector3 normalPos = new Vector3(_normalSizeDelta.x / 2, 0, 0);
        Vector3 fishPos = new Vector3(_fishSizeDelta.x / 2, 0, 0);

        if (style == BroadcastStyle.Normal)
        {
            // Each style has its own pooled prefab; a component is added if the prefab lacks the
            // matching item script, so a non-null item is always returned for these styles.
            GameObject normalgo = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("UIItem/BroadcastItemNormal", 20);
            UITools.addChild(_normalMask.transform, normalgo, true);
            item = normalgo.GetComponent<BroadcastItemNormal>();
            if (item == null)
            {
                item = normalgo.AddComponent<BroadcastItemNormal>();
            }
            // Every item starts at the panel's right edge, half the mask width from centre.
            item.InitPos(normalPos);
            normalgo.SetActive(true);
        }
        else if (style == BroadcastStyle.HitLargeRateFish)
        {
            GameObject fishgo = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("UIItem/BroadcastItemFish", 20);
            UITools.addChild(_fishMask.transform, fishgo, true);
            item = fishgo.GetComponent<BroadcastItemFishing>();
            if (item == null)
            {
                item = fishgo.AddComponent<BroadcastItemFishing>();
            }
            item.InitPos(fishPos);
            fishgo.SetActive(true);
        }
        else if (style == BroadcastStyle.GuessingPirateShipFish)
        {
            GameObject fishgo = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("UIItem/BroadcastItemTreasureShip", 20);
            UITools.addChild(_fishMask.transform, fishgo, true);
            item = fishgo.GetComponent<BroadcastItemTreasureShip>();
            if (item == null)
            {
                item = fishgo.AddComponent<BroadcastItemTreasureShip>();
            }
            item.InitPos(fishPos);
            fishgo.SetActive(true);
        }
        else if (style == BroadcastStyle.PokerCardType)
        {
            GameObject fishgo = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("UIItem/BroadcastItemCardFish", 20);
            UITools.addChild(_fishMask.transform, fishgo, true);
            item = fishgo.GetComponent<BroadcastItemCardFish>();
            if (item == null)
            {
                item = fishgo.AddComponent<BroadcastItemCardFish>();
            }
            item.InitPos(fishPos);
            fishgo.SetActive(true);
        }
        return item;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnComplete(GameObject obj)
    {
        if (obj != null)
        {
            // The object is deactivated and returned to the pool before Play fetches the next
            // item.
            obj.SetActive(false);
            MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(obj);
            Play();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void DelayPlay()
    {
        StartCoroutine(RePlay());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator RePlay()
    {
        // One-second back-off that keeps polling while the queue is empty or the message can't be
        // shown.
        yield return new WaitForSeconds(1);
        Play();
    }
}
