/*
 * Base for received messages: the public OnRecv stores the message id and raw bytes, then calls
 * the protected OnRecv hook, which subclasses override to parse msgdata. The base hook accepts
 * every message. IsSucc reports false for every result code until a subclass overrides it.
 */
using System.Runtime.CompilerServices;
namespace QWLib
{
    public class RecvMsgBase : IRecvMsg
    {
        public FishStructs.MsgType msgid;
        public FishStructs.MsgHead msgBody;
        protected byte[] msgdata;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool OnRecv(FishStructs.MsgType id, byte[] msg)
        {
            this.msgid = id;
            this.msgdata = msg;
            return OnRecv();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool OnRecv()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsSucc(uint result)
        {
            return false;
        }
    }
}
