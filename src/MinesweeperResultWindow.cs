/*
 * Fills the result window for a robbed red envelope from DataMinesweeper.RobRedEnvelopNotice.
 * OnInitView finds the child widgets by path, hides both the Win and Lose panels and zeroes the
 * coin texts. onStart then shows one panel depending on ReceiveInfo.PayAmount and sets the
 * sender's name, the envelope detail and the head picture.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class MinesweeperResultWindow : WindowBase
{
    private Image _headPic;
    private QWText _winName;
    private QWText _winDetail;//赢得红包详情

    private QWText _winCoinNum;
    private GameObject _win;
    private GameObject _lose;
    private QWText _loseName;
    private QWText _loseDetail;

    private QWText _loseCoinNum;

    private RedEnvelopeRecordModel _detail;
  
    private QWText _loseNum;

    protected override void OnInitView()
    {
        base.OnInitView();
        _headPic = _window.FindChild<Image>("Head");//头像

        _winName = _window.FindChild<QWText>("Win/QWText");
        _winDetail = _window.FindChild<QWText>("Win/Image/Detail");
        _winCoinNum = _window.FindChild<QWText>("Win/Gold/Text");


        _win = _window.FindChildObj("Win");

        _win.SetActive(false);

        _lose = _window.FindChildObj("Lose");

        _loseName = _window.FindChild<QWText>("Lose/QWText");

        _loseDetail = _window.FindChild<QWText>("Lose/Image/Detail");

        _loseCoinNum = _window.FindChild<QWText>("Lose/Gold/Nub");

        // Both panels start hidden; onStart decides which one appears.
        _lose.SetActive(false);

        _loseNum = _window.FindChild<QWText>("Lose/LossGold/Text");

        ResetView();
    }

    private void ResetView()
    {
        _winCoinNum.text = "0";
        _loseCoinNum.text = "0";
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
    }

    protected override void onStart()
    {
        base.onStart();

         // The notice is read once here, so the window shows the data as it stood when the window
         // started.
         _detail = DataModule<DataMinesweeper>.Instance.RobRedEnvelopNotice;

        // A PayAmount of zero or less counts as a win and any positive PayAmount shows the lose
        // panel; the two branches cover every value, so one panel is always shown.
        if (_detail.ReceiveInfo.PayAmount <= 0)
        {
            _win.SetActive(true);

            _lose.SetActive(false);

            _winName.text = _detail.RedEnvelopeInfo.PlayerName;

            // Detail is the envelope amount, localized string 2047, a slash, then localized format
            // 10560004 filled with envelope count, magnification and thunder point; amount 100
            // gives "100" followed by that text, "/" and the formatted part.
            _winDetail.text = _detail.RedEnvelopeInfo.RedEnvelopeAmount + LanguageManager.getValueEx(2047) + "/" + string.Format(LanguageManager.getValueEx(10560004), _detail.RedEnvelopeInfo.RedEnvelopeNumber, _detail.RedEnvelopeInfo.Magnification, _detail.RedEnvelopeInfo.ThunderPoint);

            _winCoinNum.text = "+" + _detail.ReceiveInfo.ReceiveAmount;

        }
        else if (_detail.ReceiveInfo.PayAmount > 0)
        {
            _win.SetActive(false);

            _lose.SetActive(true);

            _loseName.text = _detail.RedEnvelopeInfo.PlayerName;

            // The loss shows PayAmount with a leading minus, so 30 becomes "-30", while
            // ReceiveAmount below is shown with no sign.
            _loseNum.text = "-"+_detail.ReceiveInfo.PayAmount;

            _loseDetail.text =
                _detail.RedEnvelopeInfo.RedEnvelopeAmount + LanguageManager.getValueEx(2047) + "/" + string.Format(LanguageManager.getValueEx(10560004), _detail.RedEnvelopeInfo.RedEnvelopeNumber, _detail.RedEnvelopeInfo.Magnification, _detail.RedEnvelopeInfo.ThunderPoint);

            _loseCoinNum.text = _detail.ReceiveInfo.ReceiveAmount + string.Empty;
        }

        // The head picture is set in both branches from the sender's PlayerHeadPic.
        ImageEx.SetHeadPic(_headPic, _detail.RedEnvelopeInfo.PlayerHeadPic);
    }
}
