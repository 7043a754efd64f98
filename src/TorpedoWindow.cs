/*
 * Builds the torpedo window with four toggle-selected views: sell, give, give record and password
 * gift. OnInitView looks up the toggles and view objects by path, shows the password toggle only
 * when a torpedo item is held, makes sure each view object carries its panel script, and adds a
 * tracking event to each toggle turning on. On the first show, onShow reads the window's data as a
 * SelectedType and switches on the matching toggle; later shows keep whichever tab is current.
 * Closing the window sends its own tracking event.
 */
using UnityEngine;
using UnityEngine.UI;
using QWData;
using QWLib;
using DG.Tweening;

public class TorpedoWindow : WindowBase
{
	
    Toggle _toggSell = null;      //当前出售类型
    Toggle _toggGive = null;      //当前赠送类型
    Toggle _toggGiveRecord = null; //当前赠送记录
    Toggle _toggPwd = null;       //当前列表打开密码类型视图类型
    GameObject _goTorpedoSell = null;   //出售鱼雷
    GameObject _goTorpedoGive = null;   //赠送鱼雷
    GameObject _goTorpedoGiveRecord = null;   //赠送记录
    GameObject _goTorpedoGivePwd = null;   //赠送口令

    //默认选中类型
    public enum SelectedType
    {
        Type_Give = 0,
        Type_GiveRecord = 1,
        Type_GivePwd = 2,
        Type_Sell = 3,
    }
    /// <summary>
    /// Starts as Give and is overwritten from the window data on the first show only.
    /// </summary>
    SelectedType _defaultSelectedType = SelectedType.Type_Give;

    //初始化数据
    bool _bInit = false;

    protected override void OnInitView()
    {
        base.OnInitView();

        _toggSell = UITools.findChild<Toggle>(_window, "ToggGroup/ToggSell");
        _toggGive = UITools.findChild<Toggle>(_window, "ToggGroup/ToggGive");
        _toggGiveRecord = UITools.findChild<Toggle>(_window, "ToggGroup/ToggGiveRecord");
        _toggPwd = UITools.findChild<Toggle>(_window, "ToggGroup/ToggPwd");


        _goTorpedoSell = _window.Find("TorpedoSell").gameObject;
        _goTorpedoGive = _window.Find("TorpedoGive").gameObject;
        _goTorpedoGiveRecord = _window.Find("TorpedoGiveRecord").gameObject;
        _goTorpedoGivePwd = _window.Find("TorpedoGivePwd").gameObject;

        bool showPwdBtn = false;
        // One torpedo entry with itemNum above zero is enough to show the password toggle; an
        // empty list or all counts at zero keep it hidden.
        foreach(var data in DataModule<DataProps>.Instance.TorpedoList)
        {
            if(data.itemNum > 0)
            {
                showPwdBtn = true;
                break;
            }
        }
        _toggPwd.gameObject.SetActive(showPwdBtn);
        
        InitSubViewScript();


        // Each listener tracks only when its toggle turns on (ret true), so leaving a tab sends
        // nothing.
        _toggSell.onValueChanged.AddListener((ret) => {
            if(ret)
                QWLib.TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020024);
        });
        _toggGive.onValueChanged.AddListener((ret) =>
        {
            if (ret)
                QWLib.TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020001);
        });
        _toggGiveRecord.onValueChanged.AddListener((ret) =>
        {
            if (ret)
                QWLib.TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020016);
        });
        _toggPwd.onValueChanged.AddListener((ret) =>
        {
            if (ret)
                QWLib.TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020019);
        });
    }

    //初始化子页面脚本
    void InitSubViewScript()
    {
        // A panel script is added only when the object lacks one, so running this again does not
        // stack duplicate components.
        TorpedoSellPanel sell = _goTorpedoSell.GetComponent<TorpedoSellPanel>();
        if (sell == null)
            _goTorpedoSell.AddComponent<TorpedoSellPanel>();

        TorpedoGivePanel give = _goTorpedoGive.GetComponent<TorpedoGivePanel>();
        if (give == null)
            _goTorpedoGive.AddComponent<TorpedoGivePanel>();

        TorpedoGiveRecordPanel giveRecord = _goTorpedoGiveRecord.GetComponent<TorpedoGiveRecordPanel>();
        if (giveRecord == null)
            _goTorpedoGiveRecord.AddComponent<TorpedoGiveRecordPanel>();

        TorpedoGivePwdPanel pwd = _goTorpedoGivePwd.GetComponent<TorpedoGivePwdPanel>();
        if (pwd == null)
            _goTorpedoGivePwd.AddComponent<TorpedoGivePwdPanel>();
    }

    protected override void onShow()
    {
        base.onShow();

        // _bInit makes the default tab apply once; later calls to onShow leave the current toggle
        // as it is.
        if (!_bInit)
        {
            _bInit = true;
            // With no data the window opens on the give view.
            if (data == null)
                _defaultSelectedType = SelectedType.Type_Give;
            else
                _defaultSelectedType = (SelectedType)data;

            //默认切换tog
            SwitchSelectedType();
        }
    }

    //切换选中类型
    void SwitchSelectedType()
    {
        // A value outside the four named cases, such as 7, falls to default and selects Sell
        // without sending a tracking event.
        switch(_defaultSelectedType)
        {
            case SelectedType.Type_Sell:
                _toggSell.isOn = true;
                //统计
                QWLib.TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020024);
                break;
            case SelectedType.Type_Give:
                _toggGive.isOn = true;
                 //统计
                QWLib.TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020001);
                break;
            case SelectedType.Type_GiveRecord:
                _toggGiveRecord.isOn = true;
                //统计
                QWLib.TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020016);
                break;
            case SelectedType.Type_GivePwd:
                _toggPwd.isOn = true;
                //统计
                QWLib.TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020019);
                break;
            default:
                _toggSell.isOn = true;
                break;
        }
    }

    protected override void clickClose()
    {
        // The close event is tracked after the base close handling has run.
        base.clickClose();

        //统计
        QWLib.TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020029);
    }
}
