/*
 * Adds a pirate-ship card display to the main panel: four icon slots under BtnPirateBoat, each
 * showing a suit sprite and a count. Details are requested on start and again at the midnight
 * notification. The slots are filled when details arrive, or after a delay when a catch or reward
 * notice arrives. All visibility changes go through SetVisible, which runs the Show coroutine to
 * hold the animator's show flag for five seconds, and clicking the button toggles it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;
using DG.Tweening;
/// <summary>
/// 海盗船
/// </summary>
public class PirateShipGameMainPanel : BaseGameMainPanel
{
    private QWButton _btnPirateBoat;
    /// <summary>
    /// Both lists are filled in Icon1 to Icon4 order, so index i in either list and in a card list
    /// refers to the same slot.
    /// </summary>
    private List<Image> _colorList = new List<Image>();
    private List<QWText> _numList = new List<QWText>();
    private Animator _pirateBoatAnimator;
    /// <summary>
    /// True while Show holds the show flag. The click handler reads it to decide between hiding and
    /// showing.
    /// </summary>
    private bool _isPlayAnimator = false;
    protected override void OnInitView()
    {
        base.OnInitView();
        _goGameHelp.SetActive(true);
        _pirateBoat.SetActive(true);
        _btnPirateBoat = transform.FindChild<QWButton>("BtnPirateBoat/Button");
        _pirateBoatAnimator = transform.FindChild<Animator>("BtnPirateBoat");
        _btnPirateBoat.onClickFunc = OnBtnPirateBoatClick;

        for (int i = 1; i <= 4; i++)
        {
            _colorList.Add(transform.FindChild<Image>(string.Format("BtnPirateBoat/Container/Icon{0}", i)));
            _numList.Add(transform.FindChild<QWText>(string.Format("BtnPirateBoat/Container/Icon{0}/QWText", i)));
        }

        // The shared CardPointList is cleared before the four icon world positions are added, so
        // running the setup again does not append duplicates.
        DataActivityBase<DataPirateShip>.Instance.CardPointList.Clear();
        for (int i = 1, j = 4; i <= j; i++)
        {
            DataActivityBase<DataPirateShip>.Instance.CardPointList.Add(transform.FindChild<Transform>(string.Format("BtnPirateBoat/Container/Icon{0}", i)).position);
        }
    }
    protected override void AddEventListeners()
    {
        base.AddEventListeners();

        Register(Event_PirateShip.RecvOpActiDetial, OnRecvPirateShipDetial);
        Register(Event_PirateShip.RecvOpActiNotice, OnRecvPirateShipActiNotice);
        Register(Event_Commen.NotifyTime_00_00, OnNotifyTime_00_00);
    }
    protected override void onStart()
    {
        base.onStart();
        ReqPirateShipDetial();
    }
    //请求海盗船活动详细
    private void ReqPirateShipDetial()
    {
        // Details are requested only when the PIRATE_SHIP switch is on and the activity exists;
        // otherwise nothing is sent.
        if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.PIRATE_SHIP))
        {
            if (ActivityMgrBase<PirateShipManager, IPirateShipManager>.Instance.IsActivityExits())
                ActivityMgrBase<PirateShipManager, IPirateShipManager>.Instance.ReqOpActiDetial();
        }
    }
    private void OnBtnPirateBoatClick()
    {
        // A click while the boat is shown hides it at once; otherwise it restarts the five-second
        // show.
        if (_isPlayAnimator)
            SetVisible(false);
        else
            SetVisible(true);

    }

    private void OnRecvPirateShipActiNotice(int nEvent, object param)
    {
        PirateShipNoticeModel _model = (PirateShipNoticeModel)param;
        switch (_model.NoticeType)
        {
            case PirateShipNoticeType.NoticeCardShipStart:
                {
                    ControllerBase<GameController>.Instance.inputMgr.curInput.setAutoFire(false);
                    WindowManager.AddWindow<PirateShipWindow>(CreateWinMode.CloseCurWin, false, true);
                    break;
                }
            // The captured card list is applied after 1.9 s here and after 2.5 s for rewards.
            // These coroutines are never stopped, so overlapping notices each apply their own list
            // when their delay ends.
            case PirateShipNoticeType.NoticeCatchCardShipForPersonal:
                //自己捞到的时候
                {
                    SetVisible(true);
                    StartCoroutine(WaitForUpdateCardNum(1.9f, _model.CardList));
                    break;
                }
            case PirateShipNoticeType.NoticeCardShipReward:
                {
                    StartCoroutine(WaitForUpdateCardNum(2.5f, _model.CardList));
                    break;
                }
            default:
                break;
        }
    }
    private void OnRecvPirateShipDetial(int nEvent, object param)
    {
        List<CardInfoModel> cardList = (List<CardInfoModel>)param;
        // A null list, or any count other than four, is logged and ignored, which leaves the slots
        // and visibility unchanged.
        if (cardList != null)
        {
            if (cardList.Count != 4)
            {
                QWDebug.Error("OnRecvPirateShipDetial error cardList");
                return;
            }
        }
        else
        {
            QWDebug.Error("OnRecvPirateShipDetial error cardList");
            return;
        }

        //是否参与过活动
        string _value = QWLib.Utility.SettingTool.ReadString("PIRATE_SHIP", string.Empty);
        // A saved setting marks the first valid detail event. It is saved before the help window
        // opens, so later detail events skip the window.
        if (_value != "Participated")//没有参与过海盗船活动
        {
            QWLib.Utility.SettingTool.Save("PIRATE_SHIP", "Participated");
            //弹出引导窗口
            WindowManager.AddWindow<PirateShipHelpWindow>(CreateWinMode.CloseCurWin, true, true);
        }
        // The boat is shown on every valid detail event, including each midnight refresh.
        SetVisible(true);

        SetCardNum(cardList);
    }
    private void OnNotifyTime_00_00(int nEvent, object param)
    {
        // The midnight notification re-requests details through the same switch and activity
        // checks.
        ReqPirateShipDetial();
    }

    /// <summary>
    /// Waits the given number of seconds, then writes the list that was captured when the notice
    /// arrived.
    /// </summary>
    IEnumerator WaitForUpdateCardNum(float waitTime,List<CardInfoModel> list )
    {
        yield return new WaitForSeconds(waitTime);
        SetCardNum(list);
    }
    private void SetCardNum(List<CardInfoModel> cardList)
    {
        if (cardList != null)
        {
            if (cardList.Count != 4)
            {
                QWDebug.Error("SetCardNum error cardList");
                return;
            }

            // With four slots, the count check above keeps cardList[i] in range.
            for (int i = 0; i < _colorList.Count; i++)
            {
                string spriteName = string.Empty;
                CardInfoModel _model = cardList[i];
                // Each known suit maps to one sprite. Unknown and any other value leave the name
                // empty, which blanks the slot below.
                switch (_model.Color)
                {
                    case ColorEnum.Spade:
                        spriteName = "Fish_306Icom_4";
                        break;
                    case ColorEnum.Heart:
                        spriteName = "Fish_306Icom_3";
                        break;
                    case ColorEnum.Club:
                        spriteName = "Fish_306Icom_2";
                        break;
                    case ColorEnum.Diamond:
                        spriteName = "Fish_306Icom_1";
                        break;
                    case ColorEnum.Unknown:
                        break;
                    default:
                        break;
                }
                if (spriteName.IsNullOrEmpty())
                {
                    // Alpha 0 hides the icon and the count text is cleared, so an Unknown card
                    // shows as an empty slot.
                    _colorList[i].color = new Color(255, 255, 255, 0);
                    _numList[i].text = string.Empty;
                }
                else
                {
                    // A known suit shows its count (for example, Num 3 becomes "3"), makes the
                    // icon opaque and loads the suit's sprite from the atlas.
                    _numList[i].text = string.Format("{0}", _model.Num);
                    _colorList[i].color = new Color(255, 255, 255, 255);
                    _colorList[i].setPic("Atlas/PirateTreasureShip/Fish_306Icom", spriteName);
                }
            }
        }
        else
        {
            QWDebug.Error("SetCardNum error cardList");
            return;
        }
    }
    private void SetVisible(bool visible)
    {
        if (visible)
        {
            // Show is started by name so that StopCoroutine("Show") can find it. Stopping before
            // starting restarts the five-second timer rather than running two timers at once.
            StopCoroutine("Show");
            StartCoroutine("Show");
        }
        else
        {
            // Stopping Show here prevents its pending timer from hiding the boat later, after a
            // new show has begun.
            StopCoroutine("Show");
            _pirateBoatAnimator.SetBool("show", false);
            _isPlayAnimator = false;
        }
    }
    IEnumerator Show()
    {
        //播动画表示显示海盗船
        _pirateBoatAnimator.SetBool("show", true);
        _isPlayAnimator = true;

        // After five seconds the boat hides itself, unless Show was restarted or stopped in the
        // meantime.
        yield return new WaitForSeconds(5.0f);

        SetVisible(false);
    }
}
