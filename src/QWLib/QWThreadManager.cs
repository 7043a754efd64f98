/*
 * Runs caller-supplied functions on background threads in repeated loops. Each CreateThread
 * overload starts a thread that keeps calling its function until it returns STOP or the shared
 * quit flag is set. A SLEEP result pauses one millisecond between calls, and any other result
 * calls again immediately. Release sets the flag for every loop, then aborts and forgets each
 * tracked thread.
 */
using System.Collections.Generic;
using System.Threading;

namespace QWLib
{
    /// <summary>
    /// Bundles the callback and its argument so both pass through Thread.Start's single object
    /// parameter.
    /// </summary>
    internal class ThreasParam
    {
        public OnThreadProcParam func;
        public object param;
    }

    public class ThreadManager : ManagerBase<ThreadManager, IThreadManager>, IThreadManager
    {
        /// <summary>
        /// Static, so one flag governs every loop started by any instance, and each CreateThread
        /// call clears it again.
        /// </summary>
        static bool bQuit;

        List<Thread> _threadList = new List<Thread>();

        public void CreateThread(OnThreadProcParam thefunc, object theparam)
        {
            bQuit = false;

            var param = new ThreasParam();
            param.func = thefunc;
            param.param = theparam;

            var thread = new Thread(ThreadMainWithParam);
            thread.Start(param);
            _threadList.Add(thread);
        }

        public void CreateThread(OnThreadProc func)
        {
            bQuit = false;

            var thread = new Thread(ThreadMain);
            thread.Start(func);
            _threadList.Add(thread);
        }

        //  带参数的线程入口函数
        void ThreadMainWithParam(object obj)
        {
            ThreasParam param = (ThreasParam)obj;
            if (param == null)
                return;

            //  主循环, 直到退出标记
            while (!bQuit)
            {
                var result = param.func(param.param);
                if (result == TRHEAD_RESULT.SLEEP)
                {
                    //  休息间隔 1ms
                    Thread.Sleep(1);
                }
                else if (result == TRHEAD_RESULT.STOP)
                {
                    //    停止退出
                    return;
                }
            }
        }

        //    线程入口函数
        void ThreadMain(object obj)
        {
            var proc = (OnThreadProc)obj;
            if (proc == null)
                return;

            //  主循环, 直到退出标记
            while (!bQuit)
            {
                var result = proc();
                if (result == TRHEAD_RESULT.SLEEP)
                {
                    //  线程休眠 1ms
                    Thread.Sleep(1);
                }
                else if (result == TRHEAD_RESULT.STOP)
                {
                    //    停止退出
                    return;
                }
            }
        }

        //  释放资源必须通过Release调用, 不能通过Destory调用...会出错.
        public override void Release()
        {
            base.Release();

            //  标记线程退出
            bQuit = true;

            //  强制关闭线程
            foreach (var thread in _threadList)
            {
                if (thread == null) continue;
                // The flag is set before the aborts, so a loop that is between calls can also end
                // on its own check.
                thread.Abort();
            }
            // After clearing, a later Release only aborts threads created after this one.
            _threadList.Clear();
        }
    }
}
