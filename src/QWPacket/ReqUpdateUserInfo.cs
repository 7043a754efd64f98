/*
 * Sends an account-info update for the current user with the operation type as a uint and the data
 * string.
 */
using QWData;
using UnityEngine;
using QWLib;

namespace QWPacket
{ 
public class ReqUpdateUserInfo:ReqMsgBase
{
		public void req(string data,UserInfoUpdateOperateCodeType type,string value)
		{
			FishStructs.UpdateAcctInfoRequest req=new FishStructs.UpdateAcctInfoRequest();
			req.uin=DataModule<DataUser>.Instance.uin;
            req.type = (uint)type;
            req.data = data;
            // Only bind-phone, bind-email and password updates carry value; for any other type the
            // value argument is ignored.
            if (type == UserInfoUpdateOperateCodeType.BindPhone || type == UserInfoUpdateOperateCodeType.BindEmail||type==UserInfoUpdateOperateCodeType.UpdatePassword)
            {
                req.value = value;
            }
            Send(req,ServerType.GAME_SERVER);
        }
}
}
