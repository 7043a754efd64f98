/*
 * Declares a manager class adding nothing to its MonoManagerBase base.
 */
using QWData;

namespace QWLib
{
    public class DailyPackageManager : MonoManagerBase<DailyPackageManager, IDailyPackageManager> ,IDailyPackageManager
	{
        public DailyPackageManager()
            : base()
        { }
	}
}
