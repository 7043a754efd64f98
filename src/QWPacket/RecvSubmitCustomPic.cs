/*
 * Reports the outcome of a custom-picture submission, choosing a localized notice by the response
 * flag.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
    public class RecvSubmitCustomPic : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            HallSubmitCustomPicRespone respone = new HallSubmitCustomPicRespone(msgdata);


            if (respone.flag == 0)
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100017));
            }
            else if (respone.flag == 1)
            {
                // Only flag 1, the path that shows text 10300000, marks the account verified and
                // raises recvSubmitCustomPic.
                ManagerBase<AccountManger, IAccountManger>.Instance.isVerify = true;
                EventSystem.SendEvent(Event_Hall.recvSubmitCustomPic);
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10300000));
            }
            else if (respone.flag == 2)
            {
                // Flag 2 shows its own text, and flags other than 0, 1 and 2 show nothing.
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10300001));
            }
            return true;
        }
    }
}
