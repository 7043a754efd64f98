/*
 * Shows two drift bottle record tables, one of opened bottles and one of made bottles, and a
 * toggle that picks which list to request. On enable and on each toggle change it asks
 * DriftBottleManager for records, type 0 when the toggle is on and type 1 when it is off.
 * RECORD_RESPONSE then fills the matching table and shows its hint text when the list is empty.
 * The toggle is hidden unless the user meets the VIP and recharge conditions.
 */
using QWData;
using QWLib;
using UnityEngine.UI;

//漂流瓶 - 记录列表
public class DriftBottleRecordPanel : QWMonoBehaviour
{
    private UITable _tableOpenRecord;
    private UITable _tableMakeRecord;

    private QWText _txtOpenTis;
    private QWText _txtMakeTis;

    private Toggle _tglMake;

    protected override void OnInitView()
    {
        base.OnInitView();

        //捞瓶子记录列表
        _tableOpenRecord = UITools.findChild<UITable>(_transform, "MyOpenView/Content");
        _tableOpenRecord.SetItemPrefab("UIItem/DriftBottleOpenItem", "DriftBottleOpenItem");

        //扔瓶子记录列表
        _tableMakeRecord = UITools.findChild<UITable>(_transform, "MyMakeView/Content");
        // Both tables use the same row prefab.
        _tableMakeRecord.SetItemPrefab("UIItem/DriftBottleOpenItem", "DriftBottleOpenItem");

        //捞瓶子文案
        _txtOpenTis = UITools.findChild<QWText>(_transform, "MyOpenView/Text");
        //扔瓶子文案
        _txtMakeTis = UITools.findChild<QWText>(_transform, "MyMakeView/Text");

        //切换开关
        _tglMake = UITools.findChild<Toggle>(_transform, "ToggGroup/ToggMyMake");
        _tglMake.gameObject.SetActive(true);
        // The toggle is activated first, so it stays visible unless ToggleSwitch finds a condition
        // unmet.
        ToggleSwitch();

        _tglMake.onValueChanged.AddListener(onToggleChangeMake);
    }
    private void ToggleSwitch()
    {
        //扔瓶子页签
        if (DataModule<DataDriftBottle>.Instance.ConditionData.vip>DataModule<DataUser>.Instance.vipLevel
            || DataModule<DataDriftBottle>.Instance.ConditionData.totalRecharge > DataModule<DataUser>.Instance.totalRechge)
        {
            //不开启开关
            _tglMake.gameObject.SetActive(false);
        }
    }

    private void onToggleChangeMake(bool arg0)
    {
        if (arg0)
        {
            MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.ReqRecord(0);
        }
        else
        {
            MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.ReqRecord(1);
        }
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();

        Register(Event_DriftBottle.RECORD_RESPONSE, ReqRecordCB);
    }

    protected override void onStart()
    {
        base.onStart();
    }
    private void OnEnable()
    {
        if (_tglMake.isOn)
        {
            MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.ReqRecord(0);
        }
        else
        {
            MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.ReqRecord(1);
        }
    }

    private void ReqRecordCB(int nEvent, object param)
    {
        // Type 1 fills the opened table and type 0 fills the made table; other types are ignored.
        RecordDataModel result = param as RecordDataModel;

        if (result.type == 1)
        {
            // The table is cleared before the new rows are shown, so rows from an earlier response
            // do not remain.
            _tableOpenRecord.Clear();
            _tableOpenRecord.ShowTable(result.recordList.ToArray());

            _txtOpenTis.gameObject.SetActive(result.recordList.Count == 0);
        }
        else if (result.type == 0)
        {
            _tableMakeRecord.Clear();
            _tableMakeRecord.ShowTable(result.recordList.ToArray());

            _txtMakeTis.gameObject.SetActive(result.recordList.Count == 0);
        }
    }
}
