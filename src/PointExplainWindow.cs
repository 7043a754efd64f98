/*
 * Shows an explanation panel in one of three modes, chosen by the integer passed as window data:
 * red packet points (0), giving torpedoes (1) and tipping torpedoes (2). onShow stores the mode
 * and raises the wait indicator. onStart picks the CDN explanation image for that mode, subscribes
 * to the user present info event and sends the request. When the notify arrives,
 * UserPresentInfoNotify formats the mode's text into both the list text and the fallback
 * description, resizes the list text and hides the wait indicator. Which of the two text areas is
 * visible depends on whether an image URL exists.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using QWLib;
using static QWLib.Utility;
using QWData;
using QWPacket;
using ValbeRo;

/// <summary>
/// 发红包积分说明
/// 赠送鱼雷说明
/// 打赏鱼雷说明
/// </summary>
public class PointExplainWindow : WindowBase
{
    // 0:红包, 1:赠送鱼雷, 2:打赏鱼雷
    private GameObject _goNoticeList;
    /// <summary>
    /// Holds the formatted explanation inside the notice list; its height is reset to the text's
    /// preferred height after each update.
    /// </summary>
    private Text _txtExplain;
    private Image _imgExplain;
    /// <summary>
    /// Shown instead of the notice list when no image URL is available; it receives the same text
    /// as _txtExplain.
    /// </summary>
    private Text _txtExplainDesc;
    private QWButton _btnRecharge;
    /// <summary>
    /// Stays 0 (points mode) when the window is shown with null data.
    /// </summary>
    private int _type = 0;
    protected override void OnInitView()
    {
        base.OnInitView();
        _goNoticeList = _window.FindChild("NoticeList").gameObject;
        _txtExplain = UITools.findChild<Text>(_window, "NoticeList/Content/Explain");
        _imgExplain = UITools.findChild<Image>(_window, "NoticeList/Content/Image");

        _txtExplainDesc = UITools.findChild<Text>(_window, "ExplainDesc");
        _btnRecharge = UITools.findChild<QWButton>(_window, "BtnRecharge");

        _btnRecharge.onClickFunc = OnBtnRechargeClick;
    }

    protected override void onShow()
    {
        base.onShow();
        // The wait indicator stays up until UserPresentInfoNotify hides it, which it does on both
        // its null path and its normal path.
        WaitWindow.Instance.show(0f, false, null);
        if (data != null)
        {
            // Unboxing cast, so data must be a boxed int; any other type throws here.
            _type = (int)data;
        }
    }

    /// <summary>
    /// Keeps the locally saved URL in step with the rule data: the rule's URL always wins and is
    /// saved whenever it differs, so an empty or null rule URL also replaces the saved one.
    /// </summary>
    private void SetPointExplainImg()
    {
        string curUrl = QWLib.Utility.SettingTool.ReadString("CONST_POINT_EXPLAIN_URL_EX", string.Empty);
        string newUrl = DataModule<DataRule>.Instance.GetUrlByRuleType(RuleType.Type_PointExplainEx);

        if (!curUrl.Equals(newUrl))
        {
            curUrl = newUrl;
            QWLib.Utility.SettingTool.Save("CONST_POINT_EXPLAIN_URL_EX", curUrl);
        }

        // With no URL, the image list is hidden and the plain description is shown instead.
        if (string.IsNullOrEmpty(curUrl))
        {
            _goNoticeList.SetActive(false);
            _txtExplainDesc.gameObject.SetActive(true);
            return;
        }

        _goNoticeList.SetActive(true);
        _txtExplainDesc.gameObject.SetActive(false);
        // The loaded callback resizes the image to its native size once the download finishes.
        ImageEx.SetCdnImage(_imgExplain, curUrl, true, true, MyPointExplainLoaded);
    }

    /// <summary>
    /// Follows the same flow as SetPointExplainImg, with its own settings key and rule type;
    /// onStart uses it for both torpedo modes.
    /// </summary>
    private void SetGiveTorpedoExplainImg()
    {
        string curUrl = QWLib.Utility.SettingTool.ReadString("CONST_GIVE_TORPEDO_EXPLAIN_URL", string.Empty);
        string newUrl = DataModule<DataRule>.Instance.GetUrlByRuleType(RuleType.Type_GiveTorpedoExplain);

        if (!curUrl.Equals(newUrl))
        {
            curUrl = newUrl;
            QWLib.Utility.SettingTool.Save("CONST_GIVE_TORPEDO_EXPLAIN_URL", curUrl);
        }

        if (string.IsNullOrEmpty(curUrl))
        {
            _goNoticeList.SetActive(false);
            _txtExplainDesc.gameObject.SetActive(true);
            return;
        }

        _goNoticeList.SetActive(true);
        _txtExplainDesc.gameObject.SetActive(false);
        ImageEx.SetCdnImage(_imgExplain, curUrl, true, true, RewardExplainLoaded);
    }

    protected override void onStart()
    {
        base.onStart();

        // Modes 1 and 2 share the give-torpedo image. Any other value loads no image and leaves
        // the visibility of both text areas unchanged.
        if (_type == 1)
        {
            SetGiveTorpedoExplainImg();
        }
        else if(_type == 0)
        {
            SetPointExplainImg();
        }
        else if(_type == 2)
        {
            SetGiveTorpedoExplainImg();
        }

        // The handler is registered before the request is sent, so it is already in place when the
        // reply's notify arrives.
        Register(Event_UI.recvUserPresentInfoNotify, UserPresentInfoNotify);

        ReqUserPresentInfo req = new ReqUserPresentInfo();
        req.Request();
    }

    void OnBtnRechargeClick()
    {
        // Every mode opens the charge flow, but only mode 1 records a tracking event first.
        if (_type == 1)
        {
            ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020011);
            MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.GoCharge();
        }
        else
        {
            MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.GoCharge();
        }
    }

    void UserPresentInfoNotify(int id, object param)
    {
        // Direct cast, so a param of another type throws. A null info only hides the wait
        // indicator and leaves the texts as they were.
        UserPresentInfo info = (UserPresentInfo)param;
        if (info == null)
        {
            WaitWindow.Instance.hide();
            return;
        }

        if (_type == 0)
        {
            // Users with zero total experience get a localized placeholder string in format slots
            // {1} and {3} instead of the today-times and single-max numbers.
            if (DataModule<DataUser>.Instance.totalExp == 0)
            {
                _txtExplain.text = string.Format(DataModule<DataProps>.Instance.ScoreDetailContent,
                    info.leftTotalTimes,
                    LanguageManager.getValueEx(10180097),
                    info.presentDailyMaxTimes,
                    LanguageManager.getValueEx(10180097),
                    info.curLevelMaxPoint,
                    info.costPoint,
                    info.leftPresentPriceToday,
                    info.leftPointToday);
            }
            else
            {
                _txtExplain.text = string.Format(DataModule<DataProps>.Instance.ScoreDetailContent,
                    info.leftTotalTimes,
                    info.leftTodayTimes,
                    info.presentDailyMaxTimes,
                    info.presentSingleMaxPoint,
                    info.curLevelMaxPoint,
                    info.costPoint,
                    info.leftPresentPriceToday,
                    info.leftPointToday);
            }
        }
        else if(_type == 1)
        {
            // Mode 1 always uses the placeholder slots and formats the remaining present price as
            // a western-style money string.
            _txtExplain.text = string.Format(DataModule<DataProps>.Instance.GiveTorpedoDetailContent,
                    info.leftTotalTimes,
                    LanguageManager.getValueEx(10180097),
                    info.presentDailyMaxTimes,
                    LanguageManager.getValueEx(10180097),
                    info.curLevelMaxPoint,
                    info.costPoint,
                    GlobalTool.formateMoney(info.leftPresentPriceToday, GlobalTool.FormateMoneyType.TypeWestern),
                    info.leftPointToday);
        }
        else if(_type == 2)
        {
            // Mode 2 fills a single-argument localized template with only the remaining present
            // price.
            _txtExplain.text = string.Format(LanguageManager.getValueEx(10280060),
                GlobalTool.formateMoney(info.leftPresentPriceToday, GlobalTool.FormateMoneyType.TypeWestern));
        }

        // Copied so that the fallback description shows the same text when no image URL exists.
        _txtExplainDesc.text = _txtExplain.text;

        // Keeps the width and sets the height to the preferred height so the rect fits its
        // content; for example, a 400-wide rect holding text that needs 620 ends up 400 by 620.
        Vector2 txtSize = _txtExplain.rectTransform.sizeDelta;
        {
            float x = txtSize.x;
            float y = _txtExplain.preferredHeight;
            _txtExplain.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
        }

        WaitWindow.Instance.hide();
    }

    protected override void clickClose()
    {
        base.clickClose();

        // Only mode 1 records a close tracking event.
        if (_type == 1)
        {
            ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020012);
        }
    }

    /// <summary>
    /// Both loaded callbacks ignore ret and file and resize the image to its native size; they
    /// differ only in name.
    /// </summary>
    void MyPointExplainLoaded(HttpResult ret, HttpFile file)
    {
        _imgExplain.SetNativeSize();
    }

    private void RewardExplainLoaded(HttpResult ret, HttpFile file)
    {
        _imgExplain.SetNativeSize();
    }
}
