#if belnora
using System;
using System.Collections.Generic;
using FishStructs;
using QWData;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace QWLib
{
  public class ObdalixManger : MonoManagerBase<ObdalixManger, IObdalixManger>, IObdalixManger
  {
    private RechargeItem curRecharge = null;
    private bool _bInTuzing = false;
    private Dictionary<uint, AlnonixOnSuccCallback> callbackDict = new Dictionary<uint, AlnonixOnSuccCallback>();

    public bool InTuzing
    {
      set => this._bInTuzing = value;
    }

    public override void Init()
    {
      this.Register((Enum) Event_Commen.recvRechargeEx, new OnEventFunc(this.onRecvRechargeEx));
      base.Init();
      ProductIdMgr.read();
    }

    public bool alnonix(RechargeItem rechargeItem) => this.alnonix(rechargeItem, (AlnonixOnSuccCallback) null);

    public bool alnonix(RechargeItem rechargeItem, AlnonixOnSuccCallback func)
    {
      if (this._bInTuzing)
      {
        Debug.Log((object) "正在请求订单，请稍后...");
        return false;
      }
      this.callbackDict.Clear();
      this.callbackDict[rechargeItem.id] = func;
      bool flag = this.goAlnonix(rechargeItem);
      if (flag)
        this._bInTuzing = ManagerBase<ConfigManager, IConfigManager>.Instance.getBool("PaymentLimit", true);
      return flag;
    }

    public void onRecvRechargeEx(int id, object param)
    {
      if (!(param is RechargeResponeEx rechargeResponeEx))
        return;
      Debug.Log((object) ("RechargeResponeEx rechargeID:" + (object) rechargeResponeEx.recharge_id + " rechargeRMB" + rechargeResponeEx.recharge_rmb));
      if (this.curRecharge == null || this.curRecharge.id != rechargeResponeEx.recharge_id || !this.callbackDict.ContainsKey(this.curRecharge.id))
        return;
      if (this.callbackDict[this.curRecharge.id] == null)
        return;
      this.callbackDict[this.curRecharge.id](this.curRecharge);
      this.callbackDict.Remove(this.curRecharge.id);
    }

    private bool goAlnonix(RechargeItem rechargeItem)
    {
      if (Extension.IsNullOrDestroyed(SdkManager.Instance.Sdk))
        return false;
      IAlnonix iAlnonix = SdkManager.Instance.Sdk.getAlnonix(0);
      if (Extension.IsNullOrDestroyed(iAlnonix))
        return false;
      this.curRecharge = rechargeItem;
      return iAlnonix.alnonix(rechargeItem);
    }

    public bool GoChargeGuide()
    {
      bool flag1 = QWData.DataModule<DataUser>.Instance.UserGiftInfo.isNewUser;
      if (flag1 && DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.NOVICEPACKS_V2, false))
        return !Extension.IsNullOrDestroyed(WindowManager.AddWindow<FirstRechargeWindow>(CreateWinMode.CloseCurWin, true, true, (object) null));
      bool flag2 = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.DAILY_PACKAGE, false);
      return flag2 && !Extension.IsNullOrDestroyed(WindowManager.AddWindow<DailyPackageWindow>(CreateWinMode.CloseCurWin, true, true, (object) null));
    }

    public bool GoCharge() => !this.GoChargeGuide() && DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.SHOP_BUTTON, false) && !Extension.IsNullOrDestroyed(WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, (object) null));
  }
}
#endif
