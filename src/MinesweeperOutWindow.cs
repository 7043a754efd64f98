/*
 * Collects a bet from the player and sends it to the minesweeper manager. Events raised elsewhere
 * fill in an amount, a number and a point, and these are held in fields. The amount grows with
 * repeated bet clicks and can be reset to zero. On the money-in click the inputs are validated and
 * the player's coin balance is compared with the amount. Only then is the request sent and the
 * window closed.
 */
using QWData;
using UnityEngine;
using QWLib;

public class MinesweeperOutWindow : WindowBase
{
    private QWText _amountText;
    private QWText _numberText;
    private QWText _thunderPointText;
    private uint _amount;
    private uint _number;
    private int _thunderPoint;
    private QWButton _btnReset;
    private QWButton _btnMoneyIn;

    protected override void OnInitView()
    {
        base.OnInitView();
        _amountText = _window.FindChild<QWText>("Open/Gold/Text");
        _numberText = _window.FindChild<QWText>("Open/RedNumber/Text");
        _thunderPointText = _window.FindChild<QWText>("Open/Point/Text");
        _btnReset = _window.FindChild<QWButton>("Open/Gold/btnReset");
        _btnMoneyIn = _window.FindChild<QWButton>("Open/btnMoneyIn");
        // Starts at -1 rather than 0 because zero is a valid point; CheckInput rejects negatives,
        // so sending is refused until a point event arrives.
        _thunderPoint = -1;
        _numberText.text = string.Empty;
        _thunderPointText.text = string.Empty;
        _amount = 0;
        _number = 0;
        _amountText.text = string.Empty;
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _btnMoneyIn.onClickFunc = OnBtnMoneyInClick;
        _btnReset.onClickFunc = OnBtnResetClick;
        Register(Event_Minesweeper.BetBtnClick, BetBtnClick);
        Register(Event_Minesweeper.BetNumberClick, BetNumberClick);
        Register(Event_Minesweeper.ThunderPointClick, ThunderPointClick);
    }

    //转账
    private void OnBtnMoneyInClick()
    {
        if (CheckInput())
        {
            // A balance below the amount shows a notice and leaves the window open with its inputs
            // kept.
            if (DataModule<DataUser>.Instance.coin < _amount)
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(2053), null);
            }
            else
            {
                // Example: amount 1000, number 5 and point 3 give "0|1000,5,3".
                string value = "0|" + _amount + "," + _number + "," + _thunderPoint;
                MonoManagerBase<MinesweeperManager, IMinesweeperManager>.Instance.ReqOpActiDo(value);
                onClose();
            }
        }
    }

    /// <summary>
    /// Checks the amount, then the number, then the point, and shows the notice for the first
    /// failing field only.
    /// </summary>
    private bool CheckInput()
    {
        if (_amount <= 0)           //投注金额非零
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10560003), null);
            return false;
        }
        if (_number <= 0)           //雷号数非零
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10560001), null);
            return false;
        }
        if (_thunderPoint < 0)      //雷点数非负
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10560002), null);
            return false;
        }

        return true;
    }

    private void ThunderPointClick(int nEvent, object param)
    {
        _thunderPoint = (int)param;
        _thunderPointText.text = _thunderPoint + string.Empty;
    }

    private void BetNumberClick(int nEvent, object param)
    {
        _number = (uint)param;
        _numberText.text = _number + string.Empty;
    }

    private void OnBtnResetClick()
    {
        _amount = 0;
        _amountText.text = _amount + string.Empty;
    }

    private void BetBtnClick(int nEvent, object param)
    {
        // Caps the running total at 50000000; for example, 49990000 plus 20000 is ignored and the
        // total stays unchanged.
        if (_amount + (uint) param > 50000000) return;
        _amount += (uint) param;
        _amountText.text = _amount + string.Empty;
    }

    protected override void onStart()
    {
        base.onStart();
    }
}
