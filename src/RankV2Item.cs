/*
 * Shows one row of the rank list from a RankInfoModel. init stores the model; show fills in the
 * name, id, shortened signature, VIP level, score, head picture and rank badge; Clear drops the
 * model. Tapping the signature opens the info window on the player's own row, or on other rows
 * copies the signature and shows a toast.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class RankV2Item : UITableItemBase
{
    private Image _head;
    private QWText _txtVip;
    private QWText _txtName;
    private QWText _txtUin;
    private QWText _txtSign;

    private QWText _txtLiveness;
    private QWText _txtRank;
    private GameObject _goNoSign;
    private GameObject _headIsVerify;
    private GameObject _rank;
    private Image _imgRank;

    private QWButton _copyBtn;
    private RankInfoModel _cellModel;

    protected override void onAwake()
    {
        base.onAwake();
        _txtName = this.transform.FindChild<QWText>("Name");
        _txtUin = this.transform.FindChild("TitleUin/Uin").GetComponent<QWText>();
        _txtSign = this.transform.FindChild<QWText>("Sign");
        _goNoSign = this.transform.FindChildObj("NoSign");
        _head = this.transform.FindChild<Image>("Head/Mask/Head");

        _txtLiveness = this.transform.FindChild<QWText>("ActiveTitle");
        _txtRank = this.transform.FindChild<QWText>("RankText");

        _imgRank = this.transform.FindChild<Image>("Rank");
        _rank = this.transform.FindChildObj("Rank");
        _txtVip = this.transform.FindChild<QWText>("Vip/QWText");
        _headIsVerify = this.transform.FindChild("Head/Mask/IsVerify").gameObject;

        // The copy button is the same "Sign" child whose text _txtSign sets, so tapping the shown
        // signature starts the copy.
        _copyBtn = this.transform.FindChild<QWButton>("Sign");
        _copyBtn.onClickFunc = OnBtnCopyClick;
    }

    //复制签名
    private void OnBtnCopyClick()
    {
        // The player's own row is found by comparing the row's uin with the logged-in user's.
        if (_cellModel.uin == DataUser.Instance.uin)
        {
            WindowManager.AddWindow<UserInfoWindow>();
        }
        else
        {
            if(!_cellModel.signature.IsNullOrEmpty())
            { 
                GlobalTool.onCopyStr(_cellModel.signature); 
                // This runs after the full signature has gone to onCopyStr, so when tags are found
                // a second onCopyStr call follows with only the text between them.
                CheckCiphertext(_cellModel.signature);
                TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10140013));
            }
        }
    }

    private void CheckCiphertext(string text)
    {
        // The opening tag must come before the closing one, and ib skips the 8-character opening
        // tag: for "ab<secret>xy</secret>", ib is 10 and ie is 12, so "xy" is taken.
        if (text.IndexOf("<secret>") < text.IndexOf("</secret>") )
        {
            int ib = text.IndexOf("<secret>") + "<secret>".Length;
            int ie = text.IndexOf("</secret>");
            GlobalTool.onCopyStr(text.Substring(ib, ie - ib));
            QWDebug.Info(text.Substring(ib, ie - ib));
        }
    }

    public override void Clear()
    {
        _cellModel = null;
    }
    
    public override void init(object data)
    {
        // show dereferences _cellModel without a null check, so init must run before show and not
        // be followed by Clear.
        _cellModel = (RankInfoModel)data;
    }

    public override void show()
    {
        SetHead(_cellModel);

        _txtName.text = _cellModel.name;
        _txtUin.text = _cellModel.uin.ToString();

        _txtSign.gameObject.SetActive(!_cellModel.signature.IsNullOrEmpty());
        _goNoSign.SetActive(_cellModel.signature.IsNullOrEmpty());
        // SetSign calls Replace on the signature, so a null signature is passed as empty, as the
        // lines above treat it.
        _txtSign.text = SetSign(_cellModel.signature ?? string.Empty);
        _txtVip.text = _cellModel.vipLevel + string.Empty;
        _txtLiveness.text = _cellModel.score + string.Empty;

        // The rank text starts hidden and appears only in the final branch, because ranks 1, 2 and
        // 3 use medal images instead.
        _txtRank.gameObject.SetActive(false);
        if (_cellModel.rank == 1)
        {
            _rank.SetActive(true);
            ImageEx.setPic(_imgRank, "Atlas/Common/Common2", "Image_Medal01");
        }
        else if (_cellModel.rank == 2)
        {
            _rank.SetActive(true);
            ImageEx.setPic(_imgRank, "Atlas/Common/Common2", "Image_Medal02");
        }
        else if (_cellModel.rank == 3)
        {
            _rank.SetActive(true);
            ImageEx.setPic(_imgRank, "Atlas/Common/Common2", "Image_Medal03");
        }
        else
        {
            _txtRank.gameObject.SetActive(true);
            _rank.SetActive(false);
            _txtRank.text = _cellModel.rank + string.Empty;
        }

        // With a DisplayNumber of 10, the row ranked 10 gets a tappable signature button and the
        // row ranked 11 does not.
        if (_cellModel.rank <= DataRankV2.Instance.DisplayNumber)
        {
            _copyBtn.SetEnable(true, true);
        }
        else
        {
            _copyBtn.SetEnable(false, false);
        }
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    private void SetHead(RankInfoModel rankData)
    {
        // Only the player's own row can show the verified mark, and in that case the head picture
        // comes from DataUser instead of the row's headName.
        bool isVerify = (rankData.uin == DataUser.Instance.uin ? AccountManger.Instance.isVerify : false);
        _headIsVerify.SetActive(isVerify);
        ImageEx.SetHeadPic(_head, (isVerify ? DataUser.Instance.pic : rankData.headName));
    }

    private string SetSign(string sign)
    {
        // Tags are removed before the length check, so the 25-character limit counts only visible
        // text: a 30-character signature shows as its first 25 characters plus "...", 28 in all.
        string text = sign.Replace("<secret>", string.Empty);
        string ciphertext = text.Replace("</secret>", string.Empty);
        if (ciphertext.Length > 25)
        {
            ciphertext = ciphertext.Substring(0, 25);
            ciphertext += "...";
        }
        return ciphertext;
    }
}
