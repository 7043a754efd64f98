/*
 * Routes received packets by message id: each registered id maps to a factory that builds a new
 * handler for every packet. OnRecvPacket runs that handler, then passes the same id and bytes to
 * every registered receiver. Init empties both collections.
 */
using System;
using System.Collections.Generic;
using FishStructs;

namespace QWLib
{
    public class PacketManager : ManagerBase<PacketManager, IPacketManager>, IPacketManager
    {
        private Dictionary<uint, IRecvMsgFactory> _recvMsgtDic = new Dictionary<uint, IRecvMsgFactory>();
        private List<IPacketRecver> _recverList = new List<IPacketRecver>();

        public override void Init()
        {
            base.Init();
            // Init empties both collections, so handlers registered before it are dropped.
            _recvMsgtDic.Clear();
            _recverList.Clear();
        }

        public void AddUnPacket<T>(uint id) where T : IRecvMsg, new()
        {
            // Indexer assignment replaces an earlier factory for the same id instead of throwing.
            _recvMsgtDic[id] = new RecvMsgFactory<T>();
        }

        public void AddUnPacket<T>(MsgType id) where T : IRecvMsg, new()
        {
            // Converted with Convert.ToUInt32, so the uint and MsgType overloads share one key
            // space.
            _recvMsgtDic[Convert.ToUInt32(id)] = new RecvMsgFactory<T>();
        }

        public void RemoveUnPacket(uint id)
        {
            _recvMsgtDic.Remove(id);
        }

        public void RemoveUnPacket(MsgType id)
        {
            _recvMsgtDic.Remove(Convert.ToUInt32(id));
        }

        public bool OnRecvPacket(int id, byte[] data)
        {
            var result = false;
            var type = Utility.EnumTool.GetEnumValue(id, MsgType.ECHO);
            // Ids that convert to ECHO skip the handler lookup but still reach the receivers
            // below, and result stays false.
            if (type != MsgType.ECHO)
            {
                // A factory whose product is not a RecvMsgBase gives null here and is logged like
                // an unregistered id.
                var msg = GetUnPacket(type) as RecvMsgBase;
                if (msg.IsNullOrDestroyed())
                    QWDebug.Warn(string.Format("recv packet id = {0},cant find func", id));
                else
                    result = msg.OnRecv(type, data);
            }
            int i = 0;
            // The count is taken once, so receivers added during dispatch are first called on the
            // next packet.
            var p = _recverList.Count;
            for (; i < p; i++)
            {
                var recver = _recverList[i];
                if (recver.IsNullOrDestroyed())
                    continue;
                recver.OnRecvPacket(id, data);
            }
            return result;
        }

        private IRecvMsg GetUnPacket(MsgType id)
        {
            if (_recvMsgtDic.TryGetValue(Convert.ToUInt32(id), out var msg) && msg != null)
                return msg.Create();
            return null;
        }

        public void AddPacketRecver(IPacketRecver Recver)
        {
            // No duplicate check: a receiver added twice is called twice per packet, and Remove
            // drops one occurrence per call.
            if (!Recver.IsNullOrDestroyed())
                _recverList.Add(Recver);
        }

        public void RemovePacketRecver(IPacketRecver Recver)
        {
            _recverList.Remove(Recver);
        }

        public void RemoveRecvMsg(MsgType id)
        {
            var msgType = Convert.ToUInt32(id);
            if (_recvMsgtDic.ContainsKey(msgType))
                _recvMsgtDic.Remove(msgType);
        }
    }
}
