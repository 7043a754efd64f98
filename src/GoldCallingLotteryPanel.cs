/*
 * Drives a ring of prize slots for the gold calling draw: on init one item component is attached
 * per reward entry, and on start each slot shows its reward and best flag. When the RecvOpActiDo
 * event arrives, the draw result in DataGoldCalling picks a single spin or a ten-draw sequence.
 * Both step a highlight every 0.05 seconds, counting _stopIndex down while _realTimeIndex wraps at
 * the slot count, so the slot reached at zero is the prize. A single spin then claims the reward,
 * while a ten-draw chains spins and finally opens GoldCallingRewardWindow.
 */
using QWData;
using QWLib;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 黄金捕鼠器抽奖2016/12/8
/// </summary>
public class GoldCallingLotteryPanel :QWMonoBehaviour
{
    /// <summary>
    /// Slot components in RewardList order, so a slot index is also a reward index.
    /// </summary>
    private List<GoldCallingLotteryItem> _itemList = new List<GoldCallingLotteryItem>(); //十二个item
    private uint _stopIndex;
    /// <summary>
    /// Lit slot; it is not reset between rounds of a ten-draw, so each round starts where the
    /// previous one landed.
    /// </summary>
    private int _realTimeIndex;
    private List<uint> _stopIndexList = new List<uint>();
    private int _playIndex;

    protected override void OnInitView()
    {
        base.OnInitView();
        _itemList.Clear();
        for (int i = 0; i < DataActivityBase<DataGoldCalling>.Instance.RewardList.Count; i++)
        {
            // Slots are found by 1-based child name, Select1 for reward 0.
            GameObject temp = Extension.FindChildObj(_transform, string.Format("Select{0}", i + 1), false);
            GoldCallingLotteryItem expSelectItem = temp.AddComponent<GoldCallingLotteryItem>();
            _itemList.Add(expSelectItem);
        }
    }

    protected override void onStart()
    {
        base.onStart();
        SetChildren();
      
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_GoldCalling.RecvOpActiDo, OnRecvOpActiDo);
    }
    
    // 帮助按钮点击函数
    void OnHelpBtnClick()
    {
    }

    void OnRecvOpActiDo(int nEvent, object param)
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            _itemList[i].SetSelect(false);
        }
        ResultModel resultModel = DataActivityBase<DataGoldCalling>.Instance.DoResult;
        // Any other DoType leaves every slot cleared and plays nothing.
        if (resultModel.DoType == 1)
        {
            OneResult(resultModel);
        }
        else if (resultModel.DoType == 10)//十连抽
        {
            TenResult(resultModel);
        }
    }
    void OneResult(ResultModel model)
    {
        _realTimeIndex = 0;
        // The 24 extra steps are two laps of twelve slots: starting at slot 0, reward 5 gives 29
        // steps and 29 wraps to slot 5.
        _stopIndex = model.DoRewardList[0]+24;
      PlayAnimation();

    }
    void TenResult(ResultModel model)
    {
        _stopIndexList.Clear();
        for (int i = 0; i < model.DoRewardList.Count; i++)
        {
            if (i == 0)
            {
                _stopIndexList.Add(model.DoRewardList[i] + 24);
            }
            else
            {
                // Later rounds start on the previous prize, so one lap plus the difference lands
                // on the new one: previous 7, next 3 gives 3+12-7 = 8 steps, and 7+8 wraps to 3.
                _stopIndexList.Add((model.DoRewardList[ i]+12)-model.DoRewardList[i-1]);
            }
        }
        _playIndex = 0;
        _realTimeIndex = 0;
        PlayAnimationTen();

    }
    void PlayAnimationTen()//十连抽
    {
        if (_playIndex < _stopIndexList.Count)
        {
            _stopIndex = _stopIndexList[_playIndex];
            Play();
        }
        else
        {
            // Reached only after every round has landed and been reported.
            WindowManager.AddWindow<GoldCallingRewardWindow>(CreateWinMode.KeepCurWin,true);
            EventSystem.SendEvent(Event_GoldCalling.HideReward);
            EventSystem.SendEvent(Event_GoldCalling.ActivationButton);
        }
        
    }
    // 中奖滚动动画  播放
    void Play()
    {
        if (_stopIndex>0)
        {
            _stopIndex--;
            _itemList[_realTimeIndex].SetSelectTrue();
            _realTimeIndex++;
            if (_realTimeIndex ==_itemList.Count)
            {
                _realTimeIndex -= _itemList.Count;
            }
            // Invoke finds the method by name, so renaming Play stops the loop without a compile
            // error.
            Invoke("Play", 0.05f);
        }
        else
        {
            // Move to the next round before it is scheduled half a second later.
            _playIndex++;
            _itemList[_realTimeIndex].SetSelectTrue2();
            Invoke("PlayAnimationTen", 0.5f);
            EventSystem.SendEvent(Event_GoldCalling.ActivationReward, DataActivityBase<DataGoldCalling>.Instance.RewardList[_realTimeIndex]);
        }

    }
    void PlayAnimation()
    {
        if (_stopIndex>0)
        {
            _stopIndex--;
            _itemList[_realTimeIndex].SetSelectTrue();
            _realTimeIndex++;
            if (_realTimeIndex ==_itemList.Count)
            {
                _realTimeIndex -= _itemList.Count;
            }
            Invoke("PlayAnimation", 0.05f);
        }
        else
        {
            // _realTimeIndex now points at the landed slot and doubles as the RewardList index.
            _itemList[_realTimeIndex].SetSelect(true);
            EventSystem.SendEvent(Event_GoldCalling.ActivationButton);
            RewardManager.Instance.getReward(DataActivityBase<DataGoldCalling>.Instance.RewardList[_realTimeIndex].RewardId, (item) =>
            {
                // The backpack lookup only runs when the reward holds at least one item.
                if (((RewardData)item).rewardItems.Count>0)
                {
                    ItemsManager.Instance.GetBackpackItemFromServer(((RewardData)item).rewardItem.itemId, (info) =>
                    {
                        if (!info.IsNullOrDestroyed())
                        {
                            // Only gold prizes get the toast; the buttons were re-enabled when the
                            // wheel stopped.
                            if (((ItemInfoModel)info).itemClass == ItemClass.Gold)
                            {
                                TipsManager.Instance.CreateToast(string.Format(LanguageManager.getValueEx(10510002), ((ItemInfoModel)info).itemName));
                            }

                        }
                        else
                        {
                            return;
                        }

                    });
                }
               
            });
        }

    }
    public void SetChildren()
    {//设置金老鼠标记
        for (int i = 0; i < _itemList.Count; i++)
        {
            // Slot i shows RewardList[i], so RewardList needs at least as many entries as there
            // are slots.
            _itemList[i].SetData(DataActivityBase<DataGoldCalling>.Instance.RewardList[i].RewardId);
            if (DataActivityBase<DataGoldCalling>.Instance.RewardList[i].IsBest)
            {
                _itemList[i].SetBest(true);
            }
            else
            {
                _itemList[i].SetBest(false);
            }
            _itemList[i].SetSelect(false);
            
        }
    }
}
