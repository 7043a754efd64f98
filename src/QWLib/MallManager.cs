/*
 * Tracks whether the player is in a game or in the hall through the enter-hall and enter-game
 * overrides. getSyncCoin uses that flag to read coins either from the room's own player or from
 * the user data. It also sends the daily exchange-limit request.
 */
using LitJson;
using QWData;

namespace QWLib
{
    public class MallManager : MonoManagerBase<MallManager, IMallManager>, IMallManager
    {
        /// <summary>
        /// Starts false, so until OnEnterGame runs, coins are read from DataUser.
        /// </summary>
        private bool isInGame = false;

        // 查询每日兑换上限
        public void ReqIAlnonixLimit()
        {
            QWPacket.ReqIAlnonixLimit req = new QWPacket.ReqIAlnonixLimit();
            req.Request();
        }

        public uint getSyncCoin()
        {
            if (isInGame)
            {
                return DataGame.Instance.room.getSelf().coin;
            }
            else
            {
                return DataUser.Instance.coin;
            }
        }

        public override void OnEnterHall()
        {
            base.OnEnterHall();

            isInGame = false;
        }

        public override void OnEnterGame()
        {
            base.OnEnterGame();

            isInGame = true;
        }
    }
}
