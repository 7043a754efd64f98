/*
 * Shows a scrolling ticker that cycles through a growing list of message strings, with one pooled
 * BoCakeBroadItem per message in the viewport. Items stack downward until the next one would
 * overflow the background height. From then on each new item is placed at the bottom and all items
 * tween up by its height. When the first viewport child's tween ends, that child is recycled or
 * left in place, and the next message is shown, so the list loops without end.
 */
using System.Collections.Generic;
using DG.Tweening;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class BoCakeBroadView : QWMonoBehaviour
{
    protected override void OnInitView()
    {
        base.OnInitView();
        this._backImg = this._gameObject.GetComponent<RectTransform>();
        this._viewportTransform = this._transform.FindChild<Transform>("Viewport", false);
        this._goNodata = this._transform.FindChildObj("NoData", false);
    }

    /// <summary>
    /// Each entry triggers SetBroadMsg right away, so before scrolling starts every entry appears
    /// at once; once scrolling, calls made while a scroll is running return without adding an item.
    /// </summary>
    public void SetListData(List<string> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            this._dataList.Add(data[i]);
            this.SetBroadMsg();
        }
    }

    public void AddData(string data)
    {
        this._dataList.Add(data);
        this.SetBroadMsg();
    }

    /// <summary>
    /// Shows the entry at _curData and advances the index, wrapping to 0 past the end; an empty
    /// entry returns without advancing.
    /// </summary>
    private void SetBroadMsg()
    {
        if (this._curData >= this._dataList.Count)
        {
            this._curData = 0;
        }
        string text = this._dataList[this._curData];
        if (text.IsNullOrEmpty())
        {
            return;
        }
        if (this._isRemoving && this._isScroll)
        {
            return;
        }
        this._goNodata.SetActive(false);
        this._isRemoving = true;
        this._curData++;
        BoCakeBroadItem broadItem = this.AddBroadItem();
        broadItem.text = text;
        // Before scrolling, _totalCount is the summed height of the stacked items, so the new item
        // goes directly below them.
        broadItem.position = new Vector3(15f, -this._totalCount, 0f);
        if (this._isScroll)
        {
            this.PlayAllAni(-broadItem.height);
        }
        else if (this._totalCount + broadItem.height > this._backImg.sizeDelta.y)
        {
            // On the first overflow, scroll mode is switched on for good and _totalCount is pinned
            // to the background height. For a 300-high background with 250 already stacked and a
            // 60-high item, the distance is -250-60+300 = -10, so every item moves up 10.
            this._isScroll = true;
            this._totalCount = this._backImg.sizeDelta.y;
            this.PlayAllAni(broadItem.transform.localPosition.y - broadItem.height + this._backImg.sizeDelta.y);
        }
        else
        {
            this._totalCount += broadItem.height;
        }
    }

    private void PlayObjAni(GameObject obj, Vector3 pos)
    {
        // Duration is the distance divided by tweenTime, which makes tweenTime a speed: moving 60
        // with tweenTime 30 takes 2 seconds.
        float num = Mathf.Abs((obj.transform.localPosition.y - pos.y) / this.tweenTime);
        Sequence sequence = DOTween.Sequence();
        // Only the first viewport child reports completion, giving one AniComplete per scroll
        // step.
        bool isfirstObj = this._viewportTransform.GetChild(0).gameObject == obj;
        // SetUpdate(true) makes the tween ignore Time.timeScale.
        sequence.Append(obj.transform.DOLocalMove(pos, num, false).SetUpdate(true).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            if (isfirstObj)
            {
                this.AniComplete(obj);
            }
        }));
    }

    private void PlayAllAni(float distance)
    {
        BoCakeBroadItem[] componentsInChildren = this._viewportTransform.GetComponentsInChildren<BoCakeBroadItem>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            GameObject gameObject = componentsInChildren[i].gameObject;
            this.PlayObjAni(gameObject, new Vector3(15f, componentsInChildren[i].gameObject.transform.localPosition.y - distance, 0f));
        }
    }

    protected virtual BoCakeBroadItem AddBroadItem()
    {
        GameObject itemObj = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("UIItem/BoCakeBroadcastItem", 20u);
        itemObj.SetActive(true);
        UITools.addChild(this._viewportTransform, itemObj, true);
        BoCakeBroadItem broadItem = itemObj.GetComponent<BoCakeBroadItem>();
        if (broadItem == null)
        {
            broadItem = itemObj.AddComponent<BoCakeBroadItem>();
        }
        return broadItem;
    }

    private void RemoveObj(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.SetActive(false);
        MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(obj, 0f);
        this._isRemoving = false;
        this.SetBroadMsg();
    }

    private void AniComplete(GameObject obj)
    {
        BoCakeBroadItem component = obj.GetComponent<BoCakeBroadItem>();
        // An item whose y is still below its own height stays in place, and the next message is
        // triggered without recycling it.
        if (component.transform.localPosition.y < component.height)
        {
            this._isRemoving = false;
            this.SetBroadMsg();
        }
        else
        {
            this.RemoveObj(obj);
        }
    }

    private List<string> _dataList = new List<string>();

    /// <summary>
    /// Divisor in PlayObjAni's duration, in units moved per second.
    /// </summary>
    protected float tweenTime;

    protected float _totalCount;

    /// <summary>
    /// Once set it is never cleared, so all later items trigger a scroll.
    /// </summary>
    protected bool _isScroll;

    private RectTransform _backImg;

    private int _curData;

    private Transform _viewportTransform;

    private bool _isRemoving;

    private GameObject _goNodata;
}
