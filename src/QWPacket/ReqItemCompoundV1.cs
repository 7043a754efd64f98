/*
 * Sends the game server a compound request for the current user, with a count and two item type
 * ids for the source and target.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 道具合成
	/// </summary>
	public class ReqItemCompoundV1 : ReqMsgBase
	{
		public ReqItemCompoundV1 ()
		{
		}

		public void Request ( PropsType propsType, PropsType targetPropsType, uint count )
		{
			protoItemCompoundRequestV1 req = new protoItemCompoundRequestV1 ();
			req.uin = DataModule<DataUser>.Instance.uin;
			// Both PropsType values go into the request as their uint casts.
			req.itemTypeId = (uint)propsType;
			req.targetItemTypeId = (uint)targetPropsType;
			req.num = count;
			Send (req, ServerType.GAME_SERVER);
		}
	}
}
