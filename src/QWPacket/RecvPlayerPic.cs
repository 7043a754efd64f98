/*
 * Sets the account icon from a player-picture response. Unlike the custom-picture handler, it
 * raises no events and leaves isVerify untouched unless the flag is 3.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
    public class RecvPlayerPic : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            GetPlayerPicRespone respone = new GetPlayerPicRespone(msgdata);

            string filePath = null;
            if (respone.flag == 0)
            {
                ManagerBase<AccountManger, IAccountManger>.Instance.SetIcon(LanguageManager.getValueEx(2133));
            }
            else if (respone.flag == 3)
            {
                // For flag 3 the icon is chosen from the stored head image, then the response
                // data, then localized string 2133, taking the first that is not null or empty.
                filePath = ManagerBase<AccountManger, IAccountManger>.Instance.getHeadImage();
                if (filePath.IsNullOrEmpty())
                {
                    filePath = respone.data;
                }
                if (filePath.IsNullOrEmpty())
                {
                    filePath = LanguageManager.getValueEx(2133);
                }
                ManagerBase<AccountManger, IAccountManger>.Instance.SetIcon(filePath);
                // Verification is marked only after the icon has been set.
                ManagerBase<AccountManger, IAccountManger>.Instance.isVerify = true;
            }
            else
            {
                ManagerBase<AccountManger, IAccountManger>.Instance.SetIcon(respone.data);
            }
            return true;
        }
    }
}
