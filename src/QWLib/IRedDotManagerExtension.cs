/*
 * Reads whether one red dot type in a group is shown, returning false when the manager's item
 * fails IsNullOrDestroyed; the enum overload casts to int and delegates.
 */
using QWData;
namespace QWLib
{
    public static class IRedDotManagerExtension
    {
        public static bool IsRedDotShow(this IRedDotManager manager, int type, RedDotGroup group)
        {
            var item = manager.GetDataItem(type, group);
            if (item.IsNullOrDestroyed())
            {
                return false;
            }
            return item.show;
        }

        public static bool IsRedDotShow(this IRedDotManager manager, RedDotType type, RedDotGroup group)
        {
            return manager.IsRedDotShow((int)type, group);
        }
    }
}
