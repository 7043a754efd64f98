/*
 * Registers Action callbacks and returns a CancelItem handle, which UnRegister takes back;
 * CanCancel is a settable switch.
 */
using System;

namespace QWLib
{
    public interface ICancelManager
    {
        bool CanCancel { get; set; }

        /// <summary>
        /// 注册方法 并且返回取消接口
        /// </summary>
        CancelItem Register(Action func, bool autoRelease = false);

        void UnRegister(CancelItem cancel);
    }
}
