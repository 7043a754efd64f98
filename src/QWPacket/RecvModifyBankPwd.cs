/*
 * When this reply arrives, shows a localized notification for text id 10010010, and the message
 * body is not parsed.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvModifyBankPwd : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010010),null);
            return true;
        }
    }
}
