/*
 * Shows a count passed in as the window's show data, using short-form formatting for values of
 * 10,000,000 or more and plain digits below that, then resizes the label to fit. One button opens
 * the market window and the other closes this one.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class CatchDiamondSettlementWindow : WindowBase
{
    private QWText _lbCount;

    protected override void OnInitView()
    {
        base.OnInitView();
        _lbCount = UITools.findChild<QWText>(_window, "CatchDiamonds/lbCount");
        QWButton.initButton(_window, "btnExchange", () =>
        {
            WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, 1);
        }, true);
        QWButton.initButton(_window, "btnKnown", OnClickKnow, true);
    }

    protected override void onShow()
    {
        base.onShow();
        if (data == null)
        {
            return;
        }
        uint count = (uint)data;
        _lbCount.text = count >= 10000000 ? GlobalTool.formateMoney(count, GlobalTool.FormateMoneyType.TypeChinessForShort) : count.ToString();
        // The label's width is set to its preferred text width plus 21 while its height is kept,
        // so the rect grows or shrinks with the number of digits.
        float tempX = _lbCount.preferredWidth + 21; 
        Vector2 vec = _lbCount.rectTransform.sizeDelta;
        _lbCount.GetComponent<RectTransform>().sizeDelta = new Vector2(tempX, vec.y);
    }

    private void OnClickKnow()
    {
        Close();
    }
}
