/*
 * Heartbeat status levels from Pause (0) to Error (3), with pause and resume controls.
 */
using LitJson;

namespace QWLib
{
    public enum HeartBeatStatus {
        Pause = 0,
        Nomarl = 1,
        Warn = 2,
        Error = 3
    }

    public interface IHeartBeatManager
    {
        void resume();
        void pause();
    }
}
