/*
 * Turns the result of a hall ID submission into a localized notice, and on success also raises a
 * hall event carrying the raw result code.
 */
using FishStructs;
using QWData;
using UnityEngine;
using QWPacket;
using QWLib;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

namespace QWPacket
{
    public class RecvAuthenticationStatus : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            protoHallSubmitIdInfoResponse _Temp = new protoHallSubmitIdInfoResponse(msgdata);
            errCode(_Temp.result);
            return true;
        }
        /// <summary>
        /// Casts the raw code to the private enum, so 0 to 3 map to the four cases in order. For
        /// example, a result of 2 becomes idCardFormatErr and shows text 10220012. Codes above 3
        /// match no case and show nothing.
        /// </summary>
        void errCode(uint errCode)
        {
            ErrCode code = (ErrCode)errCode;
            switch (code)
            {
                case ErrCode.Succuss:
                    MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220020));
                    // Only the success path notifies listeners, and it passes the uncast code,
                    // which is 0 here.
                    EventSystem.SendEvent(Event_Hall.recvAuthenticationStatus, errCode);
                    break;
                case ErrCode.Exist:
                    MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220006));
                    break;
                case ErrCode.idCardFormatErr:
                    MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220012));
                    break;
                case ErrCode.nameFormatErr:
                    MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10220013));
                    break;

            }
        }
        private enum ErrCode
        {
            Succuss,//提交成功
            Exist,//已经存在
            idCardFormatErr,
            nameFormatErr,
        }
    }
}
