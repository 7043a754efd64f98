/*
 * Declares an H5 game status (None, Open, Close) and a manager that sends two requests.
 */
namespace QWData
{
    public enum emH5GameStatus
    {
        None,
        Open,
        Close
    }
}

namespace QWLib
{
    public interface IH5GameManager
    {
        void ReqH5GameFunc();
        void ReqFishingCond();
    }
}
