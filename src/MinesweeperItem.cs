/*
 * Table cell that shows one red-envelope pool entry with its owner's name, avatar, amount and
 * description. Awake looks up the child widgets and Start wires the click. InitData then casts the
 * row object and calls show to fill the cell. Taken or vanishing envelopes get a mask, a disabled
 * button and a different sprite. Clicking opens MinesweeperOpenWindow with the entry. Web avatars
 * go through a sprite cache in MinesweeperManager, and downloads fill that cache.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;
using QWData;
using QWLib;
using ValbeRo;

/// <summary>
/// 扫雷item
/// </summary>
public class MinesweeperItem : TableViewCell
{
    public int rowNumber { get; set; }

    private RedEnvelopePoolModel _data;

    //头像
    private Image _headPic;

    //昵称
    private QWText _name;

    //金币数量
    private QWText _coinNumber;

    //红包描述
    private QWText _detail;

    //抢红包
    private QWButton _btnRob;

    //红包遮罩颜色
    private Image _image;

    private GameObject _mask;

    private void Awake()
    {
        _image = UITools.findChild<Image>(transform, "Image");
        _headPic = UITools.findChild<Image>(transform, "Head/Image");
        _name = UITools.findChild<QWText>(transform, "Name");
        _coinNumber = UITools.findChild<QWText>(transform, "Nub");
        _detail = UITools.findChild<QWText>(transform, "Detail");
        // The button is on the cell root, so the whole cell is clickable.
        _btnRob = transform.GetComponent<QWButton>();
        _mask = transform.FindChildObj("Mask");
        // The amount shows "0" until InitData fills the cell.
        ResetView();
    }

    private void ResetView()
    {
        _coinNumber.text = "0";
    }

    private void Start()
    {
        _btnRob.onClickFunc = OnBtnRobClick;
    }

    private void OnBtnRobClick()
    {
        // The entry is handed to the popup, which reads it in its onStart.
        WindowManager.AddSubWindow<MinesweeperOpenWindow>(true, true, _data);
    }

    public RedEnvelopePoolModel data
    {
        get { return _data; }
    }

    public void InitData(object data)
    {
        // Any object that is not a RedEnvelopePoolModel makes this cast throw.
        _data = (RedEnvelopePoolModel) data;
        show();
    }

    public void show()
    {
        // A taken envelope is disabled whatever willBeDisappear says; the cell is enabled only
        // when both flags are false.
        if (_data.isRob) //该红包被领取
        {
            SetEnable(false);
        }
        else
        {
            SetEnable(!_data.willBeDisappear); //红包是否触雷消失
        }

        _name.text = _data.PlayerName;
        SetHeadPic(_headPic, _data.PlayerHeadPic);
        _coinNumber.text = _data.RedEnvelopeAmount + LanguageManager.getValueEx(2047);
        // Format arguments are, in order, envelope count, magnification and thunder point.
        _detail.text = string.Format(LanguageManager.getValueEx(10560004), _data.RedEnvelopeNumber,_data.Magnification,
            _data.ThunderPoint);
    }

    private void SetEnable(bool enable)
    {
        // Enabled means no mask, a clickable button and the RedBag sprite; disabled uses the mask
        // and RedBag3.
        if (enable)
        {
            _mask.SetActive(false);
            _btnRob.SetEnable(true);
            ImageEx.setPic(_image,"Atlas/Minesweeper","RedBag");
        }
        else
        {
            _mask.SetActive(true);
            _btnRob.SetEnable(false);
            ImageEx.setPic(_image,"Atlas/Minesweeper","RedBag3");
        }
    }

    private void SetHeadPic(Image image, string pic)
    {
        Sprite sp = null;
        if (!pic.IsNullOrEmpty() && (pic.Contains("http") || pic.Contains("file://")))
        {
            sp = MinesweeperManager.Instance.GetSpriteByUrl(pic);

            // A cache hit is shown at once; a miss starts a CDN load whose callback stores the
            // sprite under the file name for later cells.
            if (!sp.IsNullOrDestroyed())
            {
                image.sprite = sp;
            }
            else
            {
                ImageEx.SetCdnImage(image, pic, true, false, delegate(HttpResult ret, HttpFile file)
                {
                    var http = (HttpPicture) file;
                    if (http.IsNullOrDestroyed())
                    {
                        // A missing file object is logged with an empty URL.
                        QWDebug.Error(((object) http == null ? string.Empty : http.strUrl) + " download error");
                        return;
                    }

                    MinesweeperManager.Instance.SetSprite(http.fileName, http.imageObj.sprite);
                });
            }
        }
        else if (pic.IsNullOrEmpty() || !ImageEx.setPic(image, "Atlas/AccountInfo/AccountInfo", pic))
        {
            // Fallback sprite for an empty name or a name the atlas lookup rejects.
            ImageEx.setPic(image, "Atlas/AccountInfo/AccountInfo", LanguageManager.getValueEx(2133));
        }
    }
}
