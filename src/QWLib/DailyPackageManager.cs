using QWData;
using Protocol.Request_Msg;
using Protocol.Response_Msg;
using Protocol.Bignum_Msg;
using Protocol.Data_Msg;

namespace QWLib
{
    /// <summary>
    /// Manager singleton registered under IDailyPackageManager; it adds no members of its own.
    /// </summary>
    public class DailyPackageManager : MonoManagerBase<DailyPackageManager, IDailyPackageManager> ,IDailyPackageManager
	{
        public DailyPackageManager()
            : base()
        { }
	}
}
