using QWLib;
using QWPacket;
using FishStructs;

namespace QWPacket
{
    public class ReqLanguage : ReqMsgBase
    {
        /// <summary>
        /// Tells the game server the player's language after login; no reply is awaited.
        /// </summary>
        public ReqLanguage()
        {
            LanguageVersionRequest req = new LanguageVersionRequest();
            req.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
            // Sent as the enum's integer value, so the server has to use the same numbering for
            // language types.
            req.language = (int)MonoManagerBase<LanguageManager, ILanguageManager>.Instance.getCurLangType().type;
            msg = req;
        }
    }
}
