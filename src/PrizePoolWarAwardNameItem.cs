/*
 * Fills one row of the prize-pool winners table from a WinningListItemModel. Awake caches the
 * row's child widgets by hierarchy path, and InitData stores the model and calls Show. Show writes
 * the tier label and icon, the player head, the formatted times, the Uin, the prize number and the
 * first reward amount. The second reward stays hidden until the reward lookup callback reports at
 * least one reward item. Its icon then comes either from the reward's resource name or, for
 * non-ticket rewards, from item info fetched from the server.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Tacticsoft;
using QWData;
using QWLib;

public class PrizePoolWarAwardNameItem:TableViewCell
{
	private WinningListItemModel _data;
	private QWText _winningType;
	private Image _headPic;
	private QWText _times;
	private QWText _uin;
	private QWText _prizeNumber;

	private QWText _prize1;
	private Image _prize1Img;

	private QWText _prize2;
	private Image _prize2Img;
	private GameObject _reward2;

	public int rowNumber{ get; set; }

	public float height{ get; set; }

	void Awake()
	{
		_winningType = UITools.findChild<QWText> (transform,"Text");
		_headPic = UITools.findChild<Image> (transform,"Headback/Head");
		_times = UITools.findChild<QWText> (transform,"Number/Nub");
		_uin = UITools.findChild<QWText> (transform,"UseText");
		_prizeNumber = UITools.findChild<QWText> (transform,"WarText");

		_prize1 = UITools.findChild<QWText> (transform,"Prize/Prize1/QWText");
		_prize1Img = UITools.findChild<Image> (transform,"Prize/Prize1/Image");

		_prize2 = UITools.findChild<QWText> (transform,"Prize/Prize2/QWText");
		_prize2Img = UITools.findChild<Image> (transform,"Prize/Prize2/Image");
		// Keeps the whole Prize2 container rather than one component, so Show can hide or reveal
		// the second reward as a unit.
		_reward2 = UITools.findChild<Transform> (transform,"Prize/Prize2").gameObject;

		// Gives the prize number a visible value before InitData has supplied real data.
		ResetView ();
	}

	void ResetView()
	{
		_prizeNumber.text = "0";
	}

	public void InitData(WinningListItemModel data)
	{
		_data = data;
		Show();
	}

	void Show()
	{
		// Each known tier picks a localized label and one of the gold1 to gold5 Shop sprites for
		// the first reward; the default case clears the label but leaves _prize1Img unchanged, so
		// it keeps whatever sprite it already had.
		switch(_data.PlayerWinningType)
		{
		case WinningType.FirstPrize:
			_winningType.text = LanguageManager.getValueEx(10550002);
			ImageEx.setPic (_prize1Img, "Atlas/Shop/Shop", "gold4");
			break;
		case WinningType.SecondPrize:
			_winningType.text = LanguageManager.getValueEx(10550003);
			ImageEx.setPic (_prize1Img, "Atlas/Shop/Shop", "gold3");
			break;
		case WinningType.ThirdPrize:
			_winningType.text = LanguageManager.getValueEx(10550004);
			ImageEx.setPic (_prize1Img, "Atlas/Shop/Shop", "gold2");
			break;
		case WinningType.Finalist:
			_winningType.text = LanguageManager.getValueEx(10550005);
			ImageEx.setPic (_prize1Img, "Atlas/Shop/Shop", "gold1");
			break;
		case WinningType.GrandPrize:
			_winningType.text = LanguageManager.getValueEx(10550001);
			ImageEx.setPic (_prize1Img, "Atlas/Shop/Shop", "gold5");
			break;
		default:
			_winningType.text = string.Empty;
			break;
		}
		ImageEx.SetHeadPic (_headPic, _data.HeadPic);
		_times.text = string.Format (LanguageManager.getValueEx (10550000), GlobalTool.formateMoney (_data.Times, GlobalTool.FormateMoneyType.TypeFloatW));
		_uin.text = _data.Uin + string.Empty;
		_prizeNumber.text = _data.PrizeNumber + string.Empty;
		_prize1.text = GlobalTool.formateMoney (_data.Reward1,GlobalTool.FormateMoneyType.TypeFloatW);
		// Hidden before each lookup so a row without a second reward does not keep one shown from
		// an earlier InitData call on this cell.
		_reward2.SetActive (false);
		ManagerBase<RewardManager, IRewardManager>.Instance.getReward (_data.Reward2, item =>
			{
				UnityEngine.Events.UnityAction nameCall = delegate() 
				{
					// A resource name containing "http" is loaded as a remote image through
					// SetCdnImage; any other name is used as a sprite name in the Shop atlas.
					if(item.rewardItem.resName.Contains("http"))
					{
						ImageEx.SetCdnImage(_prize2Img,item.rewardItem.resName,true,true);
					}
					else
					{
						ImageEx.setPic(_prize2Img, "Atlas/Shop/Shop", item.rewardItem.resName);
					}
				};
				
				UnityEngine.Events.UnityAction otherCall = delegate() 
				{
					// Tickets take their icon from the reward's own resName; other types need the
					// item info from the server, and if that comes back null or destroyed the
					// amount and icon are left as they were.
					if(item.rewardItem.type == QWLib.RewardData.RewardType.Ticket)
					{
						_prize2.text = item.rewardItem.amount + string.Empty;
						nameCall();
					}
					else
					{
						ItemsManager.Instance.GetBackpackItemFromServer(item.rewardItem.itemId, delegate(ItemInfoModel info) 
							{
								if(!info.IsNullOrDestroyed())
								{
									_prize2.text = item.rewardItem.amount + string.Empty;
									if(info.pngUrl.Contains("http"))
									{
										ImageEx.SetCdnImage(_prize2Img,info.pngUrl,true,true);
									}
									else
									{
										ImageEx.setPic(_prize2Img, "Atlas/Shop/Shop", info.pngUrl);
									}
								}
						});
					}

				};
				
				// Only a non-empty rewardItems list reveals and fills the second reward; otherwise
				// it stays hidden.
				if (item.rewardItems.Count > 0) 
				{
					_reward2.SetActive (true);
					otherCall ();
				}
		});
	}
}
