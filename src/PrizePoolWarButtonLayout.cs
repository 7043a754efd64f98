using QWLib;
using UnityEngine;
using QWData;

public class PrizePoolWarButtonLayout : QWMonoBehaviour
{
	private QWText _btnOneText;
	private QWText _btnOneRewardText;
	private QWText _btnSixText;
	private QWText _btnSixRewardText;
	private QWButton _btnOne;
	private QWButton _btnSix;
	private QWText _grayOneText;
	private QWText _graySixText;
	private QWText _grayOneRewardText;
	private QWText _graySixRewardText;
	private GameObject _grayOne;
	private GameObject _graySix;

	protected override void OnInitView()
	{
		base.OnInitView();
		_btnOneText = _transform.FindChild<QWText>("btnOne/QWText");
		_btnOneRewardText = _transform.FindChild<QWText>("btnOne/Text");
		_btnSixText = _transform.FindChild<QWText>("btnSix/QWText");
		_btnSixRewardText = _transform.FindChild<QWText>("btnSix/Text");
		_btnOne = _transform.FindChild<QWButton>("btnOne");
		_btnSix = _transform.FindChild<QWButton>("btnSix");
		_grayOneText = _transform.FindChild<QWText>("GrayOne/QWText");
		_graySixText = _transform.FindChild<QWText>("GraySix/QWText");
		_grayOneRewardText = _transform.FindChild<QWText>("GrayOne/Text");
		_graySixRewardText = _transform.FindChild<QWText>("GraySix/Text");
		_grayOne = _transform.FindChildObj("GrayOne");
		_graySix = _transform.FindChildObj("GraySix");
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		_btnOne.onClickFunc = OnBtnOneClick;
		_btnSix.onClickFunc = OnBtnSixClick;
		Register(Event_PrizePoolWar.RefreshButtonStatus, RefreshButtonStatus);
		Register(Event_PrizePoolWar.RecvOpActiDetial,OnRecvOpActiDetial);
	}

	/// <summary>
	/// Forces both buttons to the disabled, gray state regardless of ButtonsList; the next detail
	/// event restores them from Status.
	/// </summary>
	private void RefreshButtonStatus(int nEvent, object param)
	{
		_btnOne.SetEnable(false, true);
		_btnSix.SetEnable(false, true);
		_grayOne.SetActive(true);
		_graySix.SetActive(true);
	}

	private void OnRecvOpActiDetial(int nEvent, object param)
	{
		// Any count other than exactly two leaves every text and visibility as it was before,
		// because the code below reads indices 0 and 1 directly.
		if (QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList.Count != 2)
		{
			return;
		}

		_btnOneText.text = string.Format(QWLib.LanguageManager.getValueEx(10550026), QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[0].Level);
		_btnOneRewardText.text = QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[0].Rewards + "";
		_btnSixText.text = string.Format(QWLib.LanguageManager.getValueEx(10550026), QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[1].Level);
		_btnSixRewardText.text = QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[1].Rewards + "";
		_grayOneText.text = string.Format(QWLib.LanguageManager.getValueEx(10550026), QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[0].Level);
		_grayOneRewardText.text = QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[0].Rewards + "";
		_graySixText.text = string.Format(QWLib.LanguageManager.getValueEx(10550026), QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[1].Level);
		_graySixRewardText.text = QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[1].Rewards + "";
		// Status drives three separate toggles per button. With Status 1 the button is shown and
		// enabled and the gray object is hidden. With Status 0 the button is hidden and the gray
		// object is shown. Any other value, for example 2, hides both.
		_btnOne.gameObject.SetActive(QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[0].Status == 1);
		_btnSix.gameObject.SetActive(QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[1].Status == 1);
		_btnOne.SetEnable(QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[0].Status == 1, true);
		_btnSix.SetEnable(QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[1].Status == 1, true);
		_grayOne.SetActive(QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[0].Status == 0);
		_graySix.SetActive(QWData.DataModule<DataPrizePoolWar>.Instance.ButtonsList[1].Status == 0);
	}

	private void OnBtnSixClick()
	{
		QWData.PrizePoolWarRechargeModel item;
		IClientInfo client;
		int from;
		// PrizePoolWarLower maps the six button to recharge index 1. Every other activity type
		// maps it to index 3, so the list needs at least four entries. OnBtnOneClick mirrors this
		// with indices 0 and 2.
		if (QWData.DataModule<QWData.DataPrizePoolWar>.Instance.opActivityType == OpActivityType.PrizePoolWarLower)
		{
			item = DataModule<DataPrizePoolWar>.Instance.PrizePoolWarRechargeList[1];
		}
		else
		{
			item = DataModule<DataPrizePoolWar>.Instance.PrizePoolWarRechargeList[3];
		}
		client =  ClientManager.Instance.client;
		from = client.firstSdkAlnonixFrom;
		// The second SDK source is used only on iOS when the IOS_CHARGE_SWITCH flag is on.
		// Otherwise the first source value is kept.
		if (GlobalTool.IsiOS() && DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.IOS_CHARGE_SWITCH))
		{
			from = client.secondSdkAlnonixFrom;
		}
		ObdalixManger.Instance.alnonix(new QWLib.RechargeItem(item.rechargeId, QWLib.RechargeType.Nomarl, from, item.name, item.price), delegate(QWLib.RechargeItem o)
		{
			QWDebug.Info("充值成功");
		});
	}

	private void OnBtnOneClick()
	{
		QWData.PrizePoolWarRechargeModel item;
		IClientInfo client;
		int from;
		if (QWData.DataModule<QWData.DataPrizePoolWar>.Instance.opActivityType == OpActivityType.PrizePoolWarLower)
		{
			item = DataModule<DataPrizePoolWar>.Instance.PrizePoolWarRechargeList[0];
		}
		else
		{
			item = DataModule<DataPrizePoolWar>.Instance.PrizePoolWarRechargeList[2];
		}
		client =  ClientManager.Instance.client;
		from = client.firstSdkAlnonixFrom;
		if (GlobalTool.IsiOS() && DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.IOS_CHARGE_SWITCH))
		{
			from = client.secondSdkAlnonixFrom;
		}
		ObdalixManger.Instance.alnonix(new QWLib.RechargeItem(item.rechargeId, QWLib.RechargeType.Nomarl, from, item.name, item.price), delegate(QWLib.RechargeItem o)
		{
			QWDebug.Info("充值成功");
		});
	}

	/// <summary>
	/// Nothing is populated at start; the buttons stay in their prefab state until a detail event
	/// arrives.
	/// </summary>
	protected override void onStart()
	{
		base.onStart();
	}
}
