/*
 * Popup for one red envelope that shows its owner and details and sends a request to open it.
 * onStart reads the RedEnvelopePoolModel passed in as window data and fills the avatar, name and
 * detail text. The Open button refuses the player's own envelope and a coin balance that is too
 * low. Otherwise it sends a "1|" + id string through MinesweeperManager.ReqOpActiDo.
 */
using QWData;
using QWLib;

/// <summary>
/// 扫雷红包打开弹窗
/// </summary>
public class MinesweeperOpenWindow : WindowBase
{
    private RedEnvelopePoolModel _redEnvelopeDetail;

    //头像
    private UnityEngine.UI.Image _headPic;

    //昵称
    private QWText _name;

    //红包详情
    private QWText _detail;

    //打开按钮
    private QWButton _btnOpen;


    protected override void OnInitView()
    {
        base.OnInitView();

        _headPic = _window.FindChild<UnityEngine.UI.Image>("RedEnvelopeDetail/Head/Image");
        _name = _window.FindChild<QWText>("RedEnvelopeDetail/NameText");
        _detail = _window.FindChild<QWText>("RedEnvelopeDetail/Detail/DetailText");
        _btnOpen = _window.FindChild<QWButton>("RedEnvelopeDetail/ButtoOpen");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _btnOpen.onClickFunc = OnBtnOpenClick;
    }

    //抢红包按钮事件
    private void OnBtnOpenClick()
    {
        // The owner is matched by uin against the logged-in player.
        if (_redEnvelopeDetail.Uin == DataModule<DataUser>.Instance.uin) //是自己发的红包不能抢
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10560021));
            return;
        }

        // Required coins are amount times magnification: amount 100 with magnification 3 needs at
        // least 300 coins, so 299 is refused.
        if (DataModule<DataUser>.Instance.coin < _redEnvelopeDetail.RedEnvelopeAmount * _redEnvelopeDetail.Magnification
        ) //金币数量不够
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(2053));
            return;
        }

        // For envelope id 42 this gives "1|42".
        string _str = "1|" + _redEnvelopeDetail.RedEnvelopeId; //拼接消息内容

        //发送抢红包的消息
        MonoManagerBase<MinesweeperManager, IMinesweeperManager>.Instance.ReqOpActiDo(_str);
    }

    protected override void onStart()
    {
        base.onStart();

        // Without data, the fields keep their prefab contents.
        if (_data.IsNullOrDestroyed())
        {
            return;
        }

        _redEnvelopeDetail = _data as RedEnvelopePoolModel;
        ImageEx.SetHeadPic(_headPic, _redEnvelopeDetail.PlayerHeadPic);
        _name.text = _redEnvelopeDetail.PlayerName;
        // Joins the amount and its suffix, a "/", and the same description format used by the list
        // cell.
        _detail.text = _redEnvelopeDetail.RedEnvelopeAmount + LanguageManager.getValueEx(2047) + "/" +
                       string.Format(LanguageManager.getValueEx(10560004), _redEnvelopeDetail.RedEnvelopeNumber,
                           _redEnvelopeDetail.Magnification, _redEnvelopeDetail.ThunderPoint);
    }
}
