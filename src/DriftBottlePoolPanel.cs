/*
 * Runs a drift-bottle pool screen. The player types or pastes a bottle ID, asks the server about
 * it, and the screen switches between the floating pool view and a received-bottle view.
 * OnInitView must run first, because it finds the child widgets and wires the button handlers that
 * every other method uses. PickUpBtnOnClick throttles clicks and sends the query. The ID_QUERY
 * event then hides the pool and shows Open and Give Up, while SHOW_OPEN plays the open animation
 * and calls OnClickGiveUp two seconds later to bring the pool back. ShowPoolBottle is the shared
 * switch between the two views.
 */
using System;
using System.Collections.Generic;
using QWData;
using QWLib;
using static QWLib.Utility;
using UnityEngine;
using UnityEngine.UI;

public class DriftBottlePoolPanel:QWMonoBehaviour
{
    private InputField _inputID;
    private QWButton   _btnPickUp;
    private QWButton   _btnPaste;
    private QWButton _btnHelp;
    DriftBottleItem[] _listBottle;
    Animator _aniBottle;
    private QWButton _btnOpen;

    private QWButton _btnGiveUp;
    private GameObject _goReceive;
    private GameObject _goPool;
    /// <summary>
    /// Holds the DateTime tick count of the last accepted pick-up click, which
    /// DateTimeTool.TimePassed compares against the 0.5 threshold.
    /// </summary>
    private long _lastClickTime;
    private List<int> _listShowBottle;

    protected override void OnInitView()
    {
        base.OnInitView();

        _inputID = _transform.findChild<InputField>("BottleID");
        _btnPickUp = _transform.findChild<QWButton>("BtnPickUp");
        _btnPaste = _transform.findChild<QWButton>("BtnStick");
        _btnHelp = _transform.findChild<QWButton>("BtnHelp");
        _listBottle = _transform.findChild<Transform>("PoolView").GetComponentsInChildren<DriftBottleItem>();
        _aniBottle = _transform.findChild<Animator>("Receive/FloatingBottleReceive");
        _btnOpen = _transform.findChild<QWButton>("Receive/BtnOpen"); 
        _btnOpen = _transform.FindChild<QWButton>("Receive/BtnOpen");
        _btnGiveUp = _transform.findChild<QWButton>("Receive/BtnGiveUp");

        _btnPickUp.onClickFunc = PickUpBtnOnClick;
        _btnOpen.onClickFunc = OnClickOpen;
        _btnGiveUp.onClickFunc = OnClickGiveUp;
        _btnHelp.onClickFunc = OnClickHelp;

        _btnPaste.onClickFunc = OnClickPaste;

        _goReceive = _transform.FindChildObj("Receive");
        // The received-bottle view starts hidden, and only a successful ID query shows it.
        _goReceive.SetActive(false);

        _goPool = _transform.FindChildObj("PoolView");
        _listBottle = _goPool.GetComponentsInChildren<DriftBottleItem>();
        _goPool.SetActive(true);
    }

    void OnClickPaste()
    {
        string sData = GlobalTool.GetClipboardContent();

        sData = sData.Trim();
        // Text with the "ID:" prefix is cut to six characters from index 4, so "ID: AB12CD"
        // (length 10) gives "AB12CD". Prefixed text shorter than 10 characters is ignored.
        if (sData.StartsWith("ID:"))
        {
            if (sData.Length >= 10)
            {
                sData = sData.Substring(4, 6);
                _inputID.text = sData;
            }
        }
        else if (sData.Length == 6 && GlobalTool.ValidateEnglishNum(sData))
        {
            // Without the prefix, only a six-character string that ValidateEnglishNum accepts is
            // copied into the field.
            _inputID.text = sData;
        }
    }


    bool CheckBtnPaste()
    {
        // The paste button is hidden while the received view is open. Otherwise it is shown for
        // any "ID:" prefix, whatever the length, or for a valid six-character code.
        if (_goReceive.activeInHierarchy)
        {
            return false;
        }

        string sData = GlobalTool.GetClipboardContent();

        sData = sData.Trim();

        if (sData.StartsWith("ID:"))
        {
            return true;
        }
        if (sData.Length == 6 && GlobalTool.ValidateEnglishNum(sData))
        {
            return true;
        }


        return false;
    }

    void OnClickHelp()
    {
        WindowManager.AddSubWindow<GeneralHelpWindow>(true, true, 10280039);
    }

    void OnClickGiveUp()
    {
        // The animator's parent is the Receive object, so hiding it closes the whole received
        // view. Resetting isOpen makes the next bottle start closed.
        _aniBottle.transform.parent.gameObject.SetActive(false);

        ShowPoolBottle(true);

        _aniBottle.SetBool("isOpen", false);
    }

    void OnClickOpen()
    {
        // Passes the current field text, which is the ID just queried, to the password window.
        WindowManager.AddSubWindow<DriftBottlePwdWindow>(true, true, _inputID.text);
    }

    void PickUpBtnOnClick()
    {
        // The click time is stored only after this check passes, so rejected clicks do not extend
        // the wait.
        if (DateTimeTool.TimePassed(_lastClickTime) < 0.5f)
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10280046));
            return;
        }
        _lastClickTime = DateTime.Now.Ticks;


        if (_inputID.text.IsNullOrEmpty())
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10280047));
            return;
        }
        // The trimmed text is written back, so the field and the request carry the same ID.
        _inputID.text = _inputID.text.Trim();

        DriftBottleManager.Instance.ReqIDQuery(_inputID.text);

    }


    protected override void AddEventListeners()
    {
        base.AddEventListeners();

        Register(Event_DriftBottle.ID_QUERY, IDQueryCB);

        Register(Event_DriftBottle.SHOW_OPEN, ShowOpenNotice);
    }


    void ShowOpenNotice(int nEvent, object param)
    {
        string sTips = param as string;
        TipsManager.Instance.CreateToast(sTips);

        _aniBottle.SetBool("isOpen", true);
        SetButtonActive(false);
        // Invoke by name schedules OnClickGiveUp after two seconds, so the open animation plays
        // with both buttons hidden before the pool returns.
        Invoke("OnClickGiveUp", 2f);
    }

    void SetButtonActive(bool active)
    {
        _btnGiveUp.gameObject.SetActive(active);
        _btnOpen.gameObject.SetActive(active);

    }

    void IDQueryCB(int nEvent, object param)
    {
        int nRet = (int)param;
        // Non-zero results are error codes that are turned into a tip, and the views stay as they
        // are.
        if (nRet != 0)
        {
            string sTips = DataDriftBottle.Instance.GetTipsByErrCode(nRet);
            TipsManager.Instance.CreateToast(sTips);
            return;
        }

        _aniBottle.transform.parent.gameObject.SetActive(true);

        ShowPoolBottle(false);

        SetButtonActive(true);
    }

    void ShowPoolBottle(bool bo)
    {
        // Showing turns each item's "Bottle1" child back on before calling Appear, while hiding
        // only calls Disappear.
        for (int idx = 0; idx < _listBottle.Length; idx++)
        {
            if (bo)
            {
                _listBottle[idx].transform.FindChildObj("Bottle1").SetActive(true);
                _listBottle[idx].Appear(); 
            }
            else
            {
                _listBottle[idx].Disappear(); 
            }
        }

        _inputID.gameObject.SetActive(bo);
        _btnPickUp.gameObject.SetActive(bo); 
        _btnHelp.gameObject.SetActive(bo);                       
        // Paste visibility also depends on the clipboard, so it is worked out again rather than
        // copied from bo.
        _btnPaste.gameObject.SetActive(bo ? CheckBtnPaste() : false); 
    }


    protected override void onStart()
    {                  
        base.onStart();        
    }

    void OnEnable()               
    {
        // The first item's state stands for all of them: when it returns true, every item plays
        // Appear again on enable.
        if (_listBottle[0].GetCurState())  
        {
            for (int idx = 0; idx < _listBottle.Length; idx++)
            {
                _listBottle[idx].Appear();
            }
        }
        _btnPaste.gameObject.SetActive(CheckBtnPaste());
    }


    //随机生成10个瓶子

    List<int> GetShowBottleDic()
    {
        // Draws 10 distinct numbers from 0 to 16, because Range's int upper bound is exclusive,
        // and redraws any duplicate. The loop ends because 17 values are available.
        List<int> listShowbottle = new List<int>();
        while (listShowbottle.Count < 10)
        {
            int num = UnityEngine.Random.Range(0, 17);
            while (listShowbottle.Contains(num))  
            {
                num = UnityEngine.Random.Range(0, 17);
            }
            listShowbottle.Add(num);
        }

        return listShowbottle; 
    }
}
