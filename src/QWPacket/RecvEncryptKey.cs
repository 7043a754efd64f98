/*
 * Decodes a protoEncryptKeyNotify from the received msgdata, passes its key to
 * LoginManager.RecvEncryptKey, then reports success.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
    public class RecvEncryptKey : RecvMsgBase
    {
     
        public RecvEncryptKey()
        {

        }
        protected override bool OnRecv()
        {
            protoEncryptKeyNotify option = new protoEncryptKeyNotify(msgdata);

            LoginManager.Instance.RecvEncryptKey(option.key);

            return true;
        }
    }
}
