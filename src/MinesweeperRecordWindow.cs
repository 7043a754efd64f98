/*
 * Shows a window listing minesweeper red-envelope records, with one table row per record and
 * toggles that switch between record kinds. A toggle that turns on stores its kind in the shared
 * DataMinesweeper.CurRecordType and sends RecordChange. The window then clears its table and asks
 * MinesweeperManager for history with the code "0", "1" or "2". When RecvOpActiDoHistory arrives,
 * the window fills the table from SendRedEnvelopeList and computes a total in Calculate. Each row
 * reads CurRecordType when it is shown to pick its wording, so that kind must be set before rows
 * are drawn.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using QWLib;
using QWData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Table row for one RedEnvelopeRecordModel: init stores the record, show formats it into three
/// text fields, and Clear drops the reference.
/// </summary>
public class MinesweeperRecordItem : UITableItemBase {
    
    private QWText _timeDay;
    private QWText _time;
    private QWText _detail;
    private RedEnvelopeRecordModel _data;

    protected override void onAwake () {
        base.onAwake ();

        _timeDay = _transform.FindChild<QWText> ("TimeDay");
        _time = _transform.FindChild<QWText> ("Time");
        _detail = _transform.FindChild<QWText> ("Detail");
    }

    public override void Clear () {
        _data = null;
    }

    public override void init (object data) {
        _data = (RedEnvelopeRecordModel)data;
    }

    /// <summary>
    /// The branch comes from the shared CurRecordType rather than from the record itself, so every
    /// row drawn after a toggle change follows the new kind. For sent records, a non-empty
    /// ReceiveTime takes precedence over ReturnTime, and SendTime is the fallback.
    /// </summary>
    public override void show () {

        if (DataModule<DataMinesweeper>.Instance.CurRecordType == RedEnvelopeRecordType.SendRedEnvelope) {
            if (!_data.ReceiveTime.IsNullOrEmpty ()) {
                RedEnvelopePoolModel aModel = _data.RedEnvelopeInfo;
                ReceiveRedEnvelopeModel receiveData = _data.ReceiveInfo;
                // The timestamp is split by position: the first ten characters go to the day field
                // and everything from index 11 goes to the time field, skipping the character at
                // index 10. A string shorter than 11 characters makes Substring throw.
                _timeDay.text = _data.ReceiveTime.Substring (0, 10);
                _time.text = _data.ReceiveTime.Substring (11);
                _detail.text = string.Format (LanguageManager.getValueEx (10560014), aModel.RedEnvelopeAmount, aModel.RedEnvelopeNumber, aModel.Magnification, aModel.ThunderPoint, receiveData.PlayerName, receiveData.ReceiveAmount);
            } else if (!_data.ReturnTime.IsNullOrEmpty ()) {
                RedEnvelopePoolModel aModel = _data.RedEnvelopeInfo;
                _timeDay.text = _data.ReturnTime.Substring (0, 10);
                _time.text = _data.ReturnTime.Substring (11);
                // Two values are derived here: the remaining amount is RedEnvelopeAmount minus
                // ReturnCoin, and the remaining count is RedEnvelopeNumber minus ReturnNum. For
                // example, amount 100 with ReturnCoin 40 and number 10 with ReturnNum 4 give 60
                // and 6.
                _detail.text = string.Format (LanguageManager.getValueEx (10560024), new object[] { aModel.RedEnvelopeAmount, aModel.RedEnvelopeNumber, aModel.Magnification, aModel.ThunderPoint,
                    _data.ReturnNum, aModel.RedEnvelopeAmount - _data.ReturnCoin, aModel.RedEnvelopeNumber - _data.ReturnNum, _data.ReturnCoin });
            } else {
                RedEnvelopePoolModel aModel = _data.RedEnvelopeInfo;
                _timeDay.text = _data.SendTime.Substring (0, 10);
                _time.text = _data.SendTime.Substring (11);
                _detail.text = string.Format (LanguageManager.getValueEx (10560015), aModel.RedEnvelopeAmount, aModel.RedEnvelopeNumber, aModel.Magnification, aModel.ThunderPoint);
            }
        } else if (DataModule<DataMinesweeper>.Instance.CurRecordType == RedEnvelopeRecordType.ReceiveRedEnvelope) {
            RedEnvelopePoolModel aModel = _data.RedEnvelopeInfo;
            ReceiveRedEnvelopeModel receiveData = _data.ReceiveInfo;
            _timeDay.text = _data.ReceiveTime.Substring (0, 10);
            _time.text = _data.ReceiveTime.Substring (11);
            _detail.text = string.Format (LanguageManager.getValueEx (10560017), aModel.PlayerName, aModel.RedEnvelopeAmount, aModel.RedEnvelopeNumber, aModel.Magnification, aModel.ThunderPoint, receiveData.ReceiveAmount);
        } else if (DataModule<DataMinesweeper>.Instance.CurRecordType == RedEnvelopeRecordType.StepMinesweeper) {
            RedEnvelopePoolModel aModel = _data.RedEnvelopeInfo;
            ReceiveRedEnvelopeModel receiveData = _data.ReceiveInfo;
            _timeDay.text = _data.ReceiveTime.Substring (0, 10);
            _time.text = _data.ReceiveTime.Substring (11);
            // Wording depends on ownership. When the envelope's Uin equals the current user's uin,
            // the sender-side text is used with a second formatted string naming the receiver and
            // PayAmount appended. Otherwise the receiver-side text is used with a string naming
            // the envelope owner and PayAmount.
            if (_data.RedEnvelopeInfo.Uin == DataModule<DataUser>.Instance.uin) {
                _detail.text = string.Format (LanguageManager.getValueEx (10560014), aModel.RedEnvelopeAmount, aModel.RedEnvelopeNumber, aModel.Magnification, aModel.ThunderPoint, receiveData.PlayerName, receiveData.ReceiveAmount) + string.Format (LanguageManager.getValueEx (10560016), receiveData.PlayerName, receiveData.PayAmount);
            } else {
                _detail.text = string.Format (LanguageManager.getValueEx (10560017), aModel.PlayerName, aModel.RedEnvelopeAmount, aModel.RedEnvelopeNumber, aModel.Magnification, aModel.ThunderPoint, receiveData.ReceiveAmount) + string.Format (LanguageManager.getValueEx (10560018), aModel.PlayerName, receiveData.PayAmount);
            }
        }
    }
}
/// <summary>
/// Toggle that switches the record kind; _type is the kind this toggle selects.
/// </summary>
public class MinesweeperRecordToggleItem : QWMonoBehaviour {
    public RedEnvelopeRecordType _type;
    private Toggle _toggle;

    protected override void OnInitView () {
        base.OnInitView ();
        _toggle = _transform.GetComponent<Toggle> ();
    }

    protected override void AddEventListeners () {
        base.AddEventListeners ();

        _toggle.onValueChanged.AddListener (onToggleValueChanged);
    }

    /// <summary>
    /// The handler acts only when the toggle turns on, because turning off returns before any event
    /// is sent. CurRecordType is written before SendEvent so that the window and any rows drawn in
    /// response read the new kind.
    /// </summary>
    private void onToggleValueChanged (bool arg0) {
        if (arg0) {
            DataModule<DataMinesweeper>.Instance.CurRecordType = _type;
        } else {
            return;
        }
        EventSystem.SendEvent (Event_Minesweeper.RecordChange, _type);
    }

    protected override void onStart () {
        base.onStart ();
    }
}
public class MinesweeperRecordWindow : WindowBase {
    private UITable _table;
    private QWText _recordNum;
    private QWText _receiveNum;
    private QWText _receiveText;

    protected override void OnInitView () {
        base.OnInitView ();
        _table = _window.FindChild<UITable> ("RecordList/Viewport/Content");
        _recordNum = _window.FindChild<QWText> ("RecordNub");
        _receiveNum = _window.FindChild<QWText> ("ReceiveNub/Text");
        _receiveText = _window.FindChild<QWText> ("ReceiveNub");
        _table.SetItemPrefab ("UIItem/MinesweeperRecordItem", "cell");

        // Resets the shared kind to SendRedEnvelope whenever the view is built, matching the "0"
        // request sent in onStart, so rows of the first load use sent-record formatting.
        DataModule<DataMinesweeper>.Instance.CurRecordType = RedEnvelopeRecordType.SendRedEnvelope;
    }


    protected override void AddEventListeners () {
        base.AddEventListeners ();
        Register (Event_Minesweeper.RecordChange, RecordChange);
        Register (Event_Minesweeper.RecvOpActiDoHistory, RecvOpActiDoHistory);
    }

    /// <summary>
    /// Clears the old rows before requesting so they are not shown while new history loads. Kinds
    /// map to request codes: ReceiveRedEnvelope sends "1", StepMinesweeper sends "2", and
    /// SendRedEnvelope or any other value sends "0".
    /// </summary>
    private void RecordChange (int nEvent, object param) {
        _table.Clear ();
        switch ((RedEnvelopeRecordType)param) {
            case RedEnvelopeRecordType.ReceiveRedEnvelope: {
                    MonoManagerBase<MinesweeperManager, IMinesweeperManager>.Instance.ReqOpActiDoHistory ("1");
                    break;
                }
            case RedEnvelopeRecordType.StepMinesweeper: {
                    MonoManagerBase<MinesweeperManager, IMinesweeperManager>.Instance.ReqOpActiDoHistory("2");
                    break;
                }
            case RedEnvelopeRecordType.SendRedEnvelope:
            default: {
                    MonoManagerBase<MinesweeperManager, IMinesweeperManager>.Instance.ReqOpActiDoHistory ("0");
                    break;
                }
        }
    }

    /// <summary>
    /// param is unboxed as uint, so the sender must box a uint, and any other boxed type throws
    /// InvalidCastException. The table is filled from SendRedEnvelopeList for every kind, while
    /// this type value selects the label and the sum rule in Calculate.
    /// </summary>
    private void RecvOpActiDoHistory (int nEvent, object param) {
        uint type = (uint)param;
        _table.ShowTable (DataModule<DataMinesweeper>.Instance.SendRedEnvelopeList.ToArray (), false);
        Calculate (DataModule<DataMinesweeper>.Instance.SendRedEnvelopeList, type);
    }

    protected override void onStart () {
        base.onStart ();
        MonoManagerBase<MinesweeperManager, IMinesweeperManager>.Instance.ReqOpActiDoHistory ("0");
    }

    /// <summary>
    /// Sets the count text to the list size and computes a total. Types 0 and 1 sum ReceiveAmount
    /// over entries that pass the ReceiveAmount check. Type 2 adds PayAmount for the user's own
    /// envelopes and subtracts it for others, so an own entry paying 30 and another paying 10 give
    /// 20. Any other type leaves the label unchanged and shows 0.
    /// </summary>
    private void Calculate (List<RedEnvelopeRecordModel> list, uint type) {
        _recordNum.text = string.Format (LanguageManager.getValueEx (10560023), list.Count);
        int recordNum = 0;
        if(type == 0){
            _receiveText.text = LanguageManager.getValueEx (10560025) + ":";
        } else if(type == 1){
            _receiveText.text = LanguageManager.getValueEx (10560026) + ":";
        } else if(type == 2){
            _receiveText.text = LanguageManager.getValueEx (10560027) + ":";
        }
        if (type == 0 || type == 1) {
            for (int i = 0; i < list.Count; i++) {
                if (!list[i].ReceiveInfo.ReceiveAmount.IsNullOrDestroyed ()) {
                    recordNum += (int)list[i].ReceiveInfo.ReceiveAmount;
                }
            }
        } else if (type == 2) {
            for (int i = 0; i < list.Count; i++) {
                if (!list[i].ReceiveInfo.ReceiveAmount.IsNullOrDestroyed ()) {
                    // Ownership is decided the same way as in the row's show method, by comparing
                    // the envelope's Uin with the current user's uin.
                    if (list[i].RedEnvelopeInfo.Uin == DataModule<DataUser>.Instance.uin) {
                        recordNum += (int)list[i].ReceiveInfo.PayAmount;
                    } else {
                        recordNum -= (int)list[i].ReceiveInfo.PayAmount;
                    }
                }
            }
        }
        
        // Concatenating with an empty string turns the integer total into its text form.
        _receiveNum.text = recordNum + "";
    }

    private void SortList (List<RedEnvelopeRecordModel> list) {
        list.Sort ((a, b) => {
            if (uint.Parse (((RedEnvelopeRecordModel)a).ReceiveTime) > uint.Parse (((RedEnvelopeRecordModel)b).ReceiveTime)) {
                return 0;
            } else {
                return 1;
            }
        });
    }
}
