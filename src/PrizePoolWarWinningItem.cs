/*
 * Table row for one of the player's numbers: init stores the model, and show writes out its number
 * and turns the new mark on or off from IsNew.
 */
using UnityEngine;
using QWLib;
using QWData;

public class PrizePoolWarWinningItem : UITableItemBase {
    private QWText _prizeNumber;
    private QWData.MyNumberModel _data;
    private GameObject _newSign;
    protected override void onAwake() {
        base.onAwake();
        _prizeNumber = _transform.FindChild<QWText>("PrizeNumber");
        // The number reads 0 until show runs.
        ResetView();
        _newSign = _transform.FindChildObj("NewSign");
    }

    void ResetView() {
        _prizeNumber.text = "0";
    }

    public override void Clear() {
    }

    public override void init(object data) {
        _data = (QWData.MyNumberModel)data;
    }

    public override void show() {
        // Concatenating the empty string turns the number into text.
        _prizeNumber.text = _data.Number + string.Empty;
        if(_data.IsNew){
            _newSign.SetActive(true);
        }else {
            _newSign.SetActive(false);
        }
    }
}
