/*
 * Lists the QueryAccountInfo records passed in a QueryAccountWindowParam and closes on any
 * selection. For Mobile or Guest lists, the chosen record is handed to
 * QueryAccountManager.AccountLogin.
 */
using UnityEngine;
using QWLib;
using ValbeRo;

public class QueryAccountWindow : WindowBase {
	public class QueryAccountWindowParam{
		public QueryAccountType type;
		public QueryAccountInfo[] accountList;
	}

	private UITable _table;
	private QWText _txtName;
	private QueryAccountWindowParam _queryData;
	protected override void OnInitView ()
	{
		base.OnInitView ();
		Register (Event_UI.OnSelectAccount, this.OnSelect);
		_table = UITools.findChild<UITable> (_window, "UserList/Viewport/Content", false);
		_txtName = UITools.findChild<QWText>(_window, "Title/Name", false);
		_table.SetItemPrefab ("UIItem/UserSelectItem", "UserSelectItem");
	}

	/// <summary>
	/// _queryData is assigned in RefreshUI during onShow. ResetPwd selections only close the
	/// window.
	/// </summary>
	void OnSelect(int id, object param){
		if (_queryData.type == QueryAccountType.Mobile || _queryData.type == QueryAccountType.Guest) {
			QueryAccountInfo info = (QueryAccountInfo)param;
			if (!info.IsNullOrDestroyed ()) {
				QueryAccountManager.Instance.AccountLogin (info);
			}
		}
		clickClose ();
	}

	protected override void onShow ()
	{
		base.onShow ();
		RefreshUI ();
	}

	void RefreshUI(){
		// The "as" cast gives null when _data is some other type. The title text then depends on
		// whether the list is for a reset or a login.
		_queryData = this._data as QueryAccountWindowParam;
		if (!_queryData.IsNullOrDestroyed ()) {
			if(_queryData.type == QueryAccountType.ResetPwd){
				_txtName.text = "选择重置账号";
			}else{
				_txtName.text = "选择登录账号";
			}
			_table.ShowTable(_queryData.accountList, false);
		}
	}
}
