/*
 * Shows one gift record row in a table, filled from a PresentPropsRecordInfo. The table calls init
 * to store the record and then show to draw it. Clear drops the stored record. show picks a signed
 * count and a receive or give marker from the record type, looks up the item icon in the backpack
 * data, and formats the nickname, ID and time.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class TorpedoGiveRecordCell : UITableItemBase
{
	private Text _txtNick;
	private Text _txtUin;
	private Text _txtCount;
	private Text _txtTime;
	private Image _imgIcon;
	private GameObject _goReceive;
	private GameObject _goGive;
	private PresentPropsRecordInfo _cellModel;

	protected override void onAwake()
	{
		base.onAwake();
		_txtNick = UITools.findChild<Text>(_transform, "Nick");
		_txtUin = UITools.findChild<Text>(_transform, "ID");
		_txtCount = UITools.findChild<Text>(_transform, "Count");
		_txtTime = UITools.findChild<Text>(_transform, "Time");
		_imgIcon = UITools.findChild<Image>(_transform, "TorpedoIcon");
		_goReceive = _transform.Find("Receive").gameObject;
		_goGive = _transform.Find("Give").gameObject;
	}

	public override void Clear()
	{
		_cellModel = null;
	}

	/// <summary>
	/// The cast throws if the table passes anything other than a PresentPropsRecordInfo.
	/// </summary>
	public override void init(object data)
	{
		_cellModel = (PresentPropsRecordInfo)data;
	}

	/// <summary>
	/// show needs a non-null record from init, so it must not run after Clear.
	/// </summary>
	public override void show()
	{
		// If the type is neither receive nor give, the count text and both markers keep what they
		// showed before.
		if (_cellModel.recordType == PresentRecodeType.Type_Receive)
		{
			// Example: a received record with num 3 shows "+3", and a given one shows "-3".
			_txtCount.text = string.Format("+{0}", _cellModel.num);
			_goReceive.SetActive(true);
			_goGive.SetActive(false);
		}
		else if (_cellModel.recordType == PresentRecodeType.Type_Give)
		{
			_txtCount.text = string.Format("-{0}", _cellModel.num);
			_goReceive.SetActive(false);
			_goGive.SetActive(true);
		}
		BackpackItemInfoModel backpackItemInfoModelByItemId = DataModule<DataBackpack>.Instance.GetBackpackItemInfoModelByItemId(_cellModel.itemTypeId);
		// If the item id is not found, the icon keeps its previous sprite.
		if (backpackItemInfoModelByItemId != null)
		{
			ImageEx.setPic(_imgIcon, "Atlas/Shop/Shop", backpackItemInfoModelByItemId.itemIcon);
		}
		_txtNick.text = _cellModel.nick;
		_txtUin.text = string.Format("ID:{0}", _cellModel.uin);
		// The Unix timestamp is converted and printed with two spaces between date and time.
		_txtTime.text = Utility.DateTimeTool.UnixTimestampToDateTime(_cellModel.time).ToString("yyyy-MM-dd  HH:mm:ss");
	}
}
