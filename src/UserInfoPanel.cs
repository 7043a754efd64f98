/*
 * Shows a read-only profile card for the UserInfo passed as the window's data, with a button that
 * copies that user's signature. OnInitView finds the widgets once, and onShow fills in the head,
 * VIP level, nickname, ID and signature each time the window is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

public class UserInfoPanel : WindowBase
{
    private Image _head;
    private GameObject _headIsVerify;
    private Text _vipLevel;
    private Text _userName;
    private Text _userId;
    private Text _autograph;

    private QWButton _btnCopy;

    private UserInfo _userInfo;

    protected override void OnInitView()
    {
        base.OnInitView();

        _head = _window.FindChild("Head/Head/Head").GetComponent<Image>();
        _headIsVerify = _window.FindChild("Head/Head/IsVerify").gameObject;
        _vipLevel = _window.FindChild("Head/Vip/Text").GetComponent<Text>();
        _userName = _window.FindChild("Nick/Value/Text").GetComponent<Text>();
        _userId = _window.FindChild("ID/Value/Text").GetComponent<Text>();
        _autograph = _window.FindChild("Autograph/Text").GetComponent<Text>();

        _btnCopy = _window.FindChild("BtnCopy").GetComponent<QWButton>();
        _btnCopy.onClickFunc = OnBtnCopyClicked;


    }

    protected override void onShow()
    {
        base.onShow();

        // A null data value makes onShow return before any widget is set, so the texts from the
        // previous showing stay on screen.
        _userInfo = (UserInfo)data;

        if(_userInfo == null)
        {
            return;
        }

        setHead(_userInfo);

        _vipLevel.text = _userInfo.vip.ToString();
        _userName.text = _userInfo.nick;
        _userId.text = _userInfo.uin.ToString();

        // An empty signature is replaced on screen by a localized placeholder.
        _autograph.text = _userInfo.signature.IsNullOrEmpty() ? LanguageManager.getValueEx(10140006) : _userInfo.signature;

    }

    private void OnBtnCopyClicked()
    {
        // The copy uses the raw signature field, not the displayed placeholder text.
        GlobalTool.onCopyStr(_userInfo.signature);
        TipsManager.Instance.CreateToast(LanguageManager.getValueEx(2065));
    }

    private void setHead(UserInfo userData)
    {

        // Verification counts only when the card belongs to the signed-in user; a verified own
        // card shows DataUser.pic, and every other card shows the UserInfo pic. The verified badge
        // is hidden in both cases.
        bool IsVerify = userData.uin == DataUser.Instance.uin ? AccountManger.Instance.isVerify : false;

        _headIsVerify.SetActive(false);

        string picAbName = IsVerify ? DataUser.Instance.pic : userData.pic;


        ImageEx.SetHeadPic(_head, picAbName);

    }
}
