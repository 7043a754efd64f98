/*
 * Holds the session's activity summaries in a list and the latest detail record for each activity
 * type; both are emptied on login, so nothing carries over from an earlier session.
 */
using QWLib;
using System.Collections.Generic;
namespace QWData
{
	public class DataOpActivity : DataModule<DataOpActivity>
	{
		private List<OpActivityInfoModel> _opActivityList = new List<OpActivityInfoModel>();
		public List<OpActivityInfoModel> OpActivityList
		{
			get
			{
				return _opActivityList;
			}
		}

		public Dictionary<OpActivityType, OpActivityDetailModel> _opActivityDetailDic = new Dictionary<OpActivityType, OpActivityDetailModel>();
		public Dictionary<OpActivityType, OpActivityDetailModel> OpActivityDetailDic
		{
			get
			{
				return _opActivityDetailDic;
			}
		}

		public override void OnLogin()
		{
			base.OnLogin();
			Clear();
		}

		public override void Clear()
		{
			base.Clear();
			_opActivityList.Clear();
			_opActivityDetailDic.Clear();
		}
	}
}
