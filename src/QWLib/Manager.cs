/*
 * Singleton holding one ManagerFunc and one ManagerList; data modules register and unregister
 * themselves through MgrFunc.
 */
using System.Runtime.CompilerServices;

namespace QWLib
{
    public class Manager : Singleton<Manager>
    {
        #region 数据成员
        /// <summary>
        /// Both are created with the singleton and never reassigned; the properties expose them
        /// read-only.
        /// </summary>
        private ManagerFunc _mgrFunc = new ManagerFunc();
        private ManagerList _mgrList = new ManagerList();
        #endregion

        #region 属性访问
        public ManagerFunc MgrFunc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _mgrFunc; }
        }
        public ManagerList MgrList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _mgrList; }
        }
        #endregion
    }
}
