/*
 * Table row that displays one QuotaInfoModel as the VIP level and the today, VIP and left quotas.
 * init stores the model and show writes it to the texts, so init must run before show. Clear drops
 * the model.
 */
using QWLib;
using QWData;
using UnityEngine;

public class MarketHelpItem : UITableItemBase
{
    private QuotaInfoModel _quotaInfoModel;
    private QWText _vipText;
    private QWText _todayQuota;
    private QWText _vipQuota;
    private QWText _leftQuota;
    protected override void OnInitView()
    {
        base.OnInitView();
        _vipText = Extension.FindChild<QWText>(_transform, "Vip/VipLevel");
        _todayQuota = Extension.FindChild<QWText>(_transform, "TodayQuota");
        _vipQuota = Extension.FindChild<QWText>(_transform, "VIPQuota");
        _leftQuota = Extension.FindChild<QWText>(_transform, "NowQuota");
    }

    public override void Clear()
    {
        _quotaInfoModel = null ;
    }

    public override void init(object data)
    {
        _quotaInfoModel = (QuotaInfoModel) data;
    }

    public override void show()
    {
        // Appending string.Empty turns the number into text.
        _vipText.text = _quotaInfoModel.VIP+string.Empty;
        // A quota of -1 shows localized text 10150013 instead of the number. The VIP and left
        // quotas below follow the same rule.
        if (_quotaInfoModel.TodayQuota == -1)
        {
            _todayQuota.text = LanguageManager.getValueEx(10150013);
        }
        else
            _todayQuota.text = _quotaInfoModel.TodayQuota + string.Empty;
        if (_quotaInfoModel.VipQuota == -1)
        {
            _vipQuota.text = LanguageManager.getValueEx(10150013);
        }
        else
            _vipQuota.text = _quotaInfoModel.VipQuota + string.Empty;
        if (_quotaInfoModel.LeftQuota == -1)
        {
            _leftQuota.text = LanguageManager.getValueEx(10150013);
        }
        else
            _leftQuota.text = _quotaInfoModel.LeftQuota + string.Empty;
    }
}
