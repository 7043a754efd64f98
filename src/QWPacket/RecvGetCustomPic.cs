/*
 * Applies a fetched custom head picture to the account, setting the icon and verification state
 * from the response flag. It then raises two hall events so that views can refresh.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
    public class RecvGetCustomPic : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            HallGetPlayerPicRespone _Respone = new HallGetPlayerPicRespone(msgdata);
            // The flag is cleared first, so only flag 3 leaves the account verified after this
            // message.
            ManagerBase<AccountManger, IAccountManger>.Instance.isVerify = false;
            if (_Respone.flag == 0)
            {
                // Flag 0 uses localized string 2133 as the icon instead of the response data.
                ManagerBase<AccountManger, IAccountManger>.Instance.SetIcon(LanguageManager.getValueEx(2133));
            }
            else if (_Respone.flag == 3)
            {
                ManagerBase<AccountManger, IAccountManger>.Instance.isVerify = true;
                ManagerBase<AccountManger, IAccountManger>.Instance.SetIcon(_Respone.data);
            }
            else
            {
                ManagerBase<AccountManger, IAccountManger>.Instance.SetIcon(_Respone.data);
            }
            // Both events fire for every flag, including 0.
            EventSystem.SendEvent(Event_Hall.recvSubmitCustomPic, null);
            EventSystem.SendEvent(Event_Hall.recUserHead, null);
                      
            return true;
        }
    }
}
