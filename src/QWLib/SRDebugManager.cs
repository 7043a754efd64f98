/*
 * Provides the manager methods that SRDebugDataGroup calls; Init, Enable, AddSystemInfo and
 * RemoveGroup all have empty bodies here.
 */
namespace QWLib
{
    public class SRDebugManager : ManagerBase<SRDebugManager, ISRDebugManager>, ISRDebugManager
    {
        public override void Init()
        {
        }

        public void Enable(bool flag)
        {
        }

        public void AddSystemInfo(string strKey, object data, string strGroup = "CalroTix")
        {
        }

        public void RemoveGroup(string strGroup)
        {
        }
    }
}
