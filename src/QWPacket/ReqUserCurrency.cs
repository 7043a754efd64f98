/*
 * Asks the game server for the current user's currency, building a request from the stored uin on
 * each call.
 */
using QWLib;
using QWData;
using UnityEngine;

namespace QWPacket
{
    public class ReqUserCurrency:ReqMsgBase
    {
        public void Request()
        {
            FishStructs.UserCurrencyRequest req = new FishStructs.UserCurrencyRequest();
            req.uin = DataModule<DataUser>.Instance.uin;
            Send(req, ServerType.GAME_SERVER);
        }
    }
}
