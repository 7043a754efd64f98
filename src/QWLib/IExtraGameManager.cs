/*
 * Lists extra games and enters one by id, or through a pre-entry step that takes an ExtraGameInfo.
 */
using QWData;

namespace QWLib
{
    public interface IExtraGameManager
    {
        void GetExtraGameList();
        void EnterExtraGame(int gameId);
        void EnterExtraGamePre(ExtraGameInfo info);
    }
}
