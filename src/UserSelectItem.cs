/*
 * Renders one account in a selectable table row and, on click, raises OnSelectAccount with that
 * account. The table calls init with a QueryAccountInfo before show, and Clear drops it again.
 */
using QWLib;
using ValbeRo;

public class UserSelectItem : UITableItemBase
{
    protected override void onAwake()
    {
        _txtName = UITools.findChild<QWText>(_transform, "name");
        _txtVipLevel = UITools.findChild<UnityEngine.UI.Text>(_transform, "Vip/VipLevel");
        _txtGold = UITools.findChild<QWText>(_transform, "Gold");
        _btnLogin = UITools.findChild<QWButton>(_transform, "btnLogin");
        // Looked up under btnLogin, so that child must be found first.
        _textButton = UITools.findChild<QWText>(_btnLogin.transform, "QWText");

        // Gold and VIP read 0 until show fills them.
        ResetView();
        _btnLogin.onClickFunc = OnBtnLoginClick;
    }
    private void ResetView()
    {
        _txtGold.text = "0";
        _txtVipLevel.text = "0";
    }

    private void OnBtnLoginClick()
    {
        // After Clear this sends null.
        EventSystem.SendEvent(Event_UI.OnSelectAccount, _queryAccount);
    }

    public override void Clear()
    {
        _queryAccount = null;
    }

    public override void init(object data)
    {
        // Any non-null object of another type throws InvalidCastException here.
        _queryAccount = (QueryAccountInfo)data;
    }

    public override void show()
    {
        // With no account the row keeps whatever text it last showed.
        if (_queryAccount.IsNullOrDestroyed())
        {
            return;
        }

        _txtName.text = _queryAccount.nick;
        _txtGold.text = GlobalTool.formateMoney((long)_queryAccount.coin, GlobalTool.FormateMoneyType.TypeChinessForShort);

        _txtVipLevel.text = _queryAccount.vip.ToString();

        if (_queryAccount.type == QueryAccountType.ResetPwd)
        {
            _textButton.text = "重置";
        }
        else
        {
            _textButton.text = "登录";
        }
    }

    private QWText _txtName;
    private UnityEngine.UI.Text _txtVipLevel;
    private QWText _txtGold;
    private QWButton _btnLogin;
    private QueryAccountInfo _queryAccount;
    private QWText _textButton;

}
