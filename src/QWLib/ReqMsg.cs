/*
 * Builds outgoing requests and sends them through NetManager. The Send and WaitSend overloads
 * check for a null message and for a created NetManager instance, then return the result of
 * SendMessage. The factory classes create a new message instance on every call, with no pooling.
 */
using System;
using System.Runtime.CompilerServices;
namespace QWLib
{
    public abstract class ReqMsgBase
    {
        protected FishStructs.MsgHead msg { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Send(ServerType type = ServerType.GAME_SERVER)
        {
            // Sends the message held in msg; a null msg makes the call return false.
            return Send(this.msg, type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Send(FishStructs.MsgHead sendMsg, ServerType type = ServerType.GAME_SERVER)
        {
            if (sendMsg == null)
            {
                return false;
            }
            // Advances the shared counter before the manager check, so even a send that fails on
            // that check uses up an index.
            GetIndex();
            if (!MonoManagerBase<NetManager, INetManager>.IsCreatedInstance())
            {
                return false;
            }
            // True means only that the message was queued on a connected client, not that it was
            // written.
            return MonoManagerBase<NetManager, INetManager>.Instance.SendMessage(sendMsg, type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool WaitSend(ServerType type = ServerType.GAME_SERVER, float time = 0, Action func = null)
        {
            return WaitSend(this.msg, type, time, func);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool WaitSend(FishStructs.MsgHead sendMsg, ServerType type = ServerType.GAME_SERVER, float time = 0, Action func = null)
        {
            bool ret;
            if (sendMsg == null)
            {
                return false;
            }
            // Same null check, counter step and queueing as Send.
            GetIndex();
            if (!MonoManagerBase<NetManager, INetManager>.IsCreatedInstance())
            {
                return false;
            }
            ret = MonoManagerBase<NetManager, INetManager>.Instance.SendMessage(sendMsg, type);
            return ret;
        }

        /// <summary>
        /// Static on the base class, so every request type shares one sequence.
        /// </summary>
        static uint s_index = 1u;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected uint GetIndex()
        {
            // Returns the current value and then increments, so the first call yields 1 and the
            // next 2. In the default unchecked context it wraps to 0 after uint.MaxValue.
            uint oldIndex = s_index;
            s_index++;
            return oldIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetNewItem<T>()
        where T : class, new()
        {
            return new T();
        }
    }
    class RecvMsgFactory<T> : IRecvMsgFactory
    where T : IRecvMsg, new()
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRecvMsg Create()
        {
            return new T();
        }
    }
    public class ReqMsgFactory<T> : IReqMsgFactory
    where T : ReqMsgBase, new()
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReqMsgBase GetMsg()
        {
            // Each call returns a new T instance.
            return ReqMsgBase.GetNewItem<T>();
        }
    }
}
