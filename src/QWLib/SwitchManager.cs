/*
 * Requests switch flags from the update or game server and, on either reply, rebuilds the
 * DataSwitch cache from the received id/flag pairs.
 */
using UnityEngine;
using QWData;
using QWPacket;
using FishStructs;
using DG.Tweening;



 namespace  QWLib
{
	public class SwitchManager : ManagerBase<SwitchManager, ISwitchManager>, ISwitchManager
    {
        public SwitchManager()
			:base()
		{
        }

		public void ReqUpdateServer()
		{
            ReqMsgBase.GetNewItem<ReqUpdateSwitchFlag>().req();
		}
		
		public void ReqGameServer()
		{
			ReqMsgBase.GetNewItem<ReqGameSwitchFlag>().req();
		}
		
		public void OnRecvSwitch(SwitchData[] data, ServerType type)
		{
			if(data.IsNullOrDestroyed())
			{
				return;
			}
			
			// The cache is cleared first, so flags missing from the latest reply do not linger.
			DataSwitch.Instance.ClearAllCache();
			
			foreach(var obj in data)
			{
				DataSwitch.Instance.add(obj.id, obj.flag);
			}
		}
		
		public override void OnEnterHall()
		{
			base.OnEnterHall();
			
			DataSwitch.Instance.WriteDebug();
		}
    }
}
