/*
 * Handles a successful login reply. It passes the reply to the account manager and stores each
 * listed area in the room list data. Only then does it raise the LoginSucc event and call OnLogin,
 * so listeners can already see the stored areas.
 */
using QWLib;
using QWData;
using FishStructs;

namespace QWPacket
{
	public class RespLogin : RecvMsgBase
	{
        public RespLogin()
        {

        }

		protected override bool OnRecv()
        {
            LoginRespone msg = new LoginRespone(msgdata);

            if (null == msg)
            {
                return false;
            }

            QWLib.ManagerBase<QWLib.AccountManger, QWLib.IAccountManger>.Instance.RecvInfo(msg);

            InitArea(msg);

            QWLib.EventSystem.SendEvent(Event_Login.LoginSucc);

            QWLib.Singleton<QWLib.Manager>.Instance.MgrFunc.OnLogin();

            return true;
        }

        void InitArea(LoginRespone msg)
        {
            if (null == msg)
            {
                return;
            }

            // Each area becomes an AreaItem; area_flags values with no matching AreaType become
            // AreaType.Unknown.
            foreach (AreaInfo area in msg.area_list)
            {
                AreaItem item = new AreaItem();

                item.areaId = area.area_id;
                item.gameId = area.game_id;
                item.gameName = area.game_name;
                item.note = area.area_note;

                item.type = Utility.EnumTool.GetEnumValue<AreaType>((int)area.area_flags, AreaType.Unknown);

                DataModule<DataRoomList>.Instance.AddAreaItem(item);
            } 
            
        }
    }
}
