/*
 * A worker procedure returns a TRHEAD_RESULT after each run, which tells the thread manager to
 * continue, sleep or stop. A thread is started with or without a parameter object.
 */
namespace QWLib
{
	public enum TRHEAD_RESULT
	{
		NORMAL,//继续下一个任务
		
		SLEEP,//休息一段时间继续任务
		
		STOP//停止任务
	}
	public delegate TRHEAD_RESULT OnThreadProc();

	/// <summary>
	/// Parameter variant; theparam is the object passed to CreateThread.
	/// </summary>
	public delegate TRHEAD_RESULT OnThreadProcParam(object theparam);

	public interface IThreadManager
	{
		void CreateThread(OnThreadProcParam thefunc, object theparam);
		
		void CreateThread(OnThreadProc func);
	}

}
