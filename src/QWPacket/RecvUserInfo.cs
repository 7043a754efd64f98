/*
 * Decodes a user-info reply and rebroadcasts its uin, nick, pic, signature and vip as a new
 * UserInfo object through the event system under recvUserInfoNotify.
 */
using QWLib;
using UnityEngine;
namespace QWPacket
{
    public class RecvUserInfo:RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoQueryUserInfoResponse ret = new FishStructs.protoQueryUserInfoResponse(msgdata);
            QWData.UserInfo data = new QWData.UserInfo();
            data.uin = ret.uin;
            data.nick = ret.nick;
            data.pic = ret.pic;
            data.signature = ret.signature;
            data.vip = ret.vip;
            QWLib.EventSystem.SendEvent(Event_UI.recvUserInfoNotify, data);
            return true;
        }
    }
}
