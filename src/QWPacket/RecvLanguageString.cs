/*
 * Sends a request for one server-held text by numeric id and turns the reply into a
 * recvLanguageString event, which LanguageManager handles to run the waiting callbacks.
 */
using UnityEngine;
using QWLib;
using QWData;
using FishStructs;
using System.Runtime.CompilerServices;

namespace QWPacket
{
    public class ReqLanguageString : ReqMsgBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sendRequest(uint languageId)
        {
            _msg.languageId = languageId;
            _msg.uin = QWData.DataModule<DataUser>.Instance.uin;
            Send(_msg, QWLib.ServerType.GAME_SERVER);
        }


        private protoLanguageRequest _msg = new protoLanguageRequest();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void sendReq(uint languageId)
        {
            // Each call builds a new request object, which fills its own protoLanguageRequest with
            // the id and the current user's uin before sending to the game server.
            ReqLanguageString reqMessage = new ReqLanguageString();
            reqMessage.sendRequest(languageId);
        }
    }

    public class RecvLanguageString : RecvMsgBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool OnRecv()
        {
            protoLanguageRespone msg = new protoLanguageRespone(msgdata);
            EventSystem.SendEvent(Event_Commen.recvLanguageString, msg);
            return true;
        }
    }
}
