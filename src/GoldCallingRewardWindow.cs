/*
 * Shows the results of a ten-draw in ten list slots. On init it attaches a draw item component to
 * each GoldCallingRewardItem child that lacks one, and on show it maps each entry of
 * DoResult.DoRewardList to its reward and best flag. The confirm button closes the window.
 */
using QWData;
using QWLib;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 捕鼠器抽奖
/// </summary>
public class GoldCallingRewardWindow : WindowBase
{
    List<GoldCallingDrawItem> _drawList = new List<GoldCallingDrawItem>();
    QWButton _confirmBtn;
   
    protected override void OnInitView()
    {
        base.OnInitView();
        _confirmBtn = Extension.FindChild<QWButton>(_window,"btnConfirm",false);
        int _drawIndex = 1;
        while (_drawIndex <= 10)
        {
            // Only components attached here enter _drawList, so a child that already carries one
            // gets no slot.
            if (Extension.FindChildObj(_window,string.Format("TableList/Viewport/Content/GoldCallingRewardItem{0}",_drawIndex),false).GetComponent<GoldCallingDrawItem>() == null)
            {
                _drawList.Add(Extension.FindChildObj(_window,string.Format("TableList/Viewport/Content/GoldCallingRewardItem{0}",_drawIndex),false).AddComponent<GoldCallingDrawItem>());
                
            }
            _drawIndex++;
        }
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _confirmBtn.onClickFunc = onClose;
    }
    protected override void onShow()
    {
        base.onShow();
        for (int i = 0; i < _drawList.Count; i++)
        {
            // DoRewardList entries are RewardList indices; DoRewardList must hold at least as many
            // entries as _drawList.
            if ((int)DataActivityBase<DataGoldCalling>.Instance.DoResult.DoRewardList[i] < DataActivityBase<DataGoldCalling>.Instance.RewardList.Count)
            {
                _drawList[i].SetData(DataActivityBase<DataGoldCalling>.Instance.RewardList[(int)DataActivityBase<DataGoldCalling>.Instance.DoResult.DoRewardList[i]].RewardId);
                if (DataActivityBase<DataGoldCalling>.Instance.RewardList[(int)DataActivityBase<DataGoldCalling>.Instance.DoResult.DoRewardList[i]].IsBest)
                {
                    _drawList[i].SetBest(true);
                }
                else
                {
                    _drawList[i].SetBest(false);
                }
            }
            else
            {
                QWDebug.Info("Cross domain");
                // An out-of-range index stops filling here, leaving this slot and all later ones
                // showing their previous data.
                return;
            }
        }
        
    }
}
