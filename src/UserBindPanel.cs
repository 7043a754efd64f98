/*
 * Shows the signed-in account's profile in the hall: head image with a verified badge, a
 * phone-binding entry, nickname, level progress, signature and ID. It also opens sub-windows for
 * changing each of these and for logging out. Awake resolves every widget once by child path and
 * registers event handlers. Start requests the signature and fills the panel through showUserInfo,
 * which account-info updates run again. Displayed values are read from the DataUser and
 * AccountManger singletons at each refresh, not cached in the panel.
 */
using System;
using QWLib;
using QWData;
using UnityEngine;
using UnityEngine.UI;



public class UserBindPanel : QWMonoBehaviour
{
    private Image _headImage;
    private GameObject _headImageVerify;

    private QWButton _btnPhone;
    private QWText _phoneTxt;
    private GameObject _phoneFrameGob;
    private GameObject _arrowGob;

    private QWButton _btnName;
    private QWText _nickName;

    private Slider _levelSlider;
    private QWText _levelTxt;

    private QWButton _chgUser;

    private QWButton _chgPasswd;

    private QWText _autographTxt;

    private QWText _idTxt;

    private Transform _bindPanel;

    private void Awake()
    {
        // The logout button reference is kept so Start and SetPhoneButton can show or hide it
        // according to LoginManager.canChangUser.
        _chgUser = QWButton.initButton(transform, "btnLoginOut", OnLogoutUser);

        _bindPanel = transform.Find("BindPanel");

        QWButton.initButton(transform, "btnChgIcon", ChangeHeadImage);

        _headImage = UITools.findChild<Image>(transform, "Head/CustomHead/CustomHead");

        _headImageVerify = transform.FindChild("Head/CustomHead/IsVerify").gameObject;

        // The phone and password buttons live under BindPanel, so hiding that panel in
        // SetPhoneButton hides both rows together.
        _btnPhone = QWButton.initButton(_bindPanel, "Phone", ShowBindPhone);
        _phoneTxt = UITools.findChild<QWText>(_btnPhone.transform, "content");
        _phoneFrameGob = _btnPhone.transform.FindChild("Frame").gameObject;
        // Arrow sits under BindPanel rather than under the phone button, so SetPhoneButton sets
        // its visibility separately from the button.
        _arrowGob = _bindPanel.FindChild("Arrow").gameObject;

        _chgPasswd = QWButton.initButton(_bindPanel, "Password", ShowModifyPsw);

        QWButton.initButton(transform, "Name", ShowModifyName);
        _nickName = UITools.findChild<QWText>(transform, "Name/content");

        _levelSlider = UITools.findChild<Slider>(transform, "Level");
        _levelTxt = UITools.findChild<QWText>(_levelSlider.transform, "content");

        GameObject mLevel = transform.Find("Level").gameObject;
        // With the USER_LEVEL switch off, only the row is hidden; UpdateLevelSlider still writes
        // the slider and text on every refresh.
        mLevel.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.USER_LEVEL));

        QWButton.initButton(transform, "Autograph", ShowModifyAutograph);

        _autographTxt = UITools.findChild<QWText>(transform, "Autograph/ExplainText");

        _idTxt = UITools.findChild<QWText>(transform, "ID/content");
        
        // An account-info update re-runs the whole showUserInfo refresh, while the signature and
        // custom-picture events each redraw only their own widget.
        Register(Event_Commen.recvUpdateAccountInfo, onAccountInfoChanged);

        Register(Event_Commen.recvAutographInfo, RecvAutograph);

        Register(Event_Hall.recvSubmitCustomPic, RecvSubmitCustomPic);

    }

    void RecvSubmitCustomPic(int nEvent, object param)
    {
        setUserheadImage();
    }


    void Start()
    {
        // The signature text is not filled by showUserInfo; it is set only in RecvAutograph when
        // the signature event arrives.
        AccountManger.Instance.ReqAutographInfo();

        showUserInfo();

        _chgUser.gameObject.SetActive(LoginManager.Instance.canChangUser());

        EventSystem.SendEvent(Event_Hall.recvFingerHide);
    }


    void onAccountInfoChanged(int nEvent, object param)
    {
        showUserInfo();
    }

    void RecvAutograph(int id, System.Object parm)
    {
        string autograph;
        // A null or empty signature is shown as a localized placeholder text instead of a blank
        // line.
        if (DataUser.Instance.autograph.IsNullOrEmpty())
        {
            autograph = LanguageManager.getValueEx(10100002);
        }
        else
        {
            autograph = DataUser.Instance.autograph;
        }

        _autographTxt.text = autograph;

    }

    private void showUserInfo()
    {
        setUserheadImage();

        SetPhoneButton();

        UpdateNickName();

        UpdateLevelSlider();

        _idTxt.text = "ID:" + DataUser.Instance.uin;
    }

    private void  setUserheadImage()
    {

        string picAbName = string.Empty;

        // Verified accounts prefer AccountManger's head image and fall back to DataUser.pic when
        // it is null or empty; unverified accounts use DataUser.pic directly.
        _headImageVerify.SetActive(AccountManger.Instance.isVerify);

        if(AccountManger.Instance.isVerify)
        {
            picAbName = AccountManger.Instance.getHeadImage();
            if (picAbName.IsNullOrEmpty())
            {
                picAbName = DataUser.Instance.pic;
            }
        }
        else
        {
            picAbName = DataUser.Instance.pic;
        }

        QWButton.initButton(transform, "btnChgIcon", ChangeHeadImage);
        
        _headImage.SetHeadPic(picAbName);

        
        
    }

    private void ShowBindPhone()
    {

        WindowManager.AddSubWindow<BindPhoneWindow>(false, true, null);
    }

    private void ChangeHeadImage()
    {
        // With HEAD_CUSTOM on, verified users only get a notice and no picker opens, while
        // unverified users get the custom head picker; with the switch off, the system head picker
        // opens instead.
        if (DataSwitch.Instance.SwitchFlag(SwitchDefine.HEAD_CUSTOM))
        {
            if(AccountManger.Instance.isVerify)
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10300001));
                return;
            }

            WindowManager.AddSubWindow<HeadSelectWindow>(true, true, null);
        }
        else
        {
            WindowManager.AddSubWindow<SystemHeadSelectWindow>(true, true, null);
        }

    }

    private void ShowModifyPsw()
    {
        // Changing the password requires a bound mobile number; without one, a localized notice is
        // shown and no window opens.
        if (DataUser.Instance.mobile.IsNullOrEmpty())
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010027));
            return;
        }

        WindowManager.AddSubWindow<PwdModifyWindow>(false, true, null);
    }

    private void ShowModifyName()
    {
        WindowManager.AddSubWindow<NameModifyWindow>(true, true, null);
    }

    private void ShowModifyAutograph()
    {
        WindowManager.AddSubWindow<AutographWindow>(false, true, null);
    }

    private void OnLogoutUser()
    {
        // Both buttons are set before showNotify so the dialog opens with Cancel and OK; only OK
        // has a callback, which calls LoginManager.ChangeUser through OnConfirmLogout.
        MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012));
        MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), OnConfirmLogout);

        MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010030), LanguageManager.getValueEx(2063), false);

    }

    private void UpdateNickName()
    {
        _nickName.text = DataUser.Instance.nick;
    }

    private void UpdateLevelSlider()
    {
        // For example, exp 30 and totalExp 120 give a slider value of 0.25 and the text "30 /
        // 120".
        _levelSlider.value = (float)DataUser.Instance.exp / DataUser.Instance.totalExp;

        // With totalExp at zero, the text shows a localized message in place of the exp pair.
        if(DataUser.Instance.totalExp == 0)
        {
            _levelTxt.text = LanguageManager.getValueEx(10100021);
            return;
        }

        _levelTxt.text = string.Format("{0} / {1}", DataUser.Instance.exp, DataUser.Instance.totalExp);
    }

    private void UpdateAutograph()
    {
        _autographTxt.text = DataUser.Instance.mobile;
    }

    private void OnConfirmLogout()
    {
        LoginManager.Instance.ChangeUser();
    }

    private void SetPhoneButton()
    {
        bool mBindVisable = AccountManger.Instance.CanBindMobile();

        // Visibility is set again here, not only in Start, so each account-info refresh keeps the
        // logout button and bind panel in step with canChangUser.
        _chgUser.gameObject.SetActive(LoginManager.Instance.canChangUser());
        _chgPasswd.gameObject.SetActive(AccountManger.Instance.CanChgPasswd());

        _bindPanel.gameObject.SetActive(LoginManager.Instance.canChangUser());

        _arrowGob.SetActive(mBindVisable);

        // An already bound phone keeps its button visible but not clickable; otherwise both
        // visibility and clickability follow CanBindMobile.
        if(AccountManger.Instance.AlreadyBind())
        {
            _btnPhone.interactable = false;
        }
        else
        {
            _btnPhone.interactable = mBindVisable;
            _btnPhone.gameObject.SetActive(mBindVisable);
        }

        _phoneFrameGob.SetActive(mBindVisable);

        // When binding is possible, the row shows the bind reward formatted as short money inside
        // a localized template; otherwise it shows the stored mobile number.
        if (mBindVisable)
        {
            _phoneTxt.text = string.Format(LanguageManager.getValueEx(10100001), GlobalTool.formateMoney(AccountManger.Instance.BindAward,GlobalTool.FormateMoneyType.TypeChinessForShort));
        }
        else
        {
            _phoneTxt.text = DataUser.Instance.mobile;
        }
    }
}
