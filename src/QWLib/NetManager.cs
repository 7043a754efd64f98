/*
 * Runs the client networking for several server types, one NetClient per ServerType kept in
 * _clientList. A background worker calls ThreadMain on each pass: it writes queued outgoing
 * messages and has connected clients read. Incoming packets that pass the CRC check go into
 * _recvList, and Update drains that list on the Unity side, handing each packet to PacketManager.
 * Update also turns client status flags into connect, failure and disconnect events. Packets are
 * pooled: GetPacket hands one out, and DispatchPack returns it through RecyclePacket.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using ValbeRo;
namespace QWLib
{
    public class NetManager : MonoManagerBase<NetManager, INetManager>, INetManager
    {
        /// <summary>
        /// Set only by OnApplicationQuit and never reset here, so isQuit stays true for the rest of
        /// the process.
        /// </summary>
        static bool s_isQuit;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void onStart()
        {
            base.onStart();
            // The worker runs ThreadMain repeatedly. The main thread also adds and removes
            // clients, so the worker takes its ToArray snapshot under the lock those changes take.
            ManagerBase<ThreadManager, IThreadManager>.Instance.CreateThread(ThreadMain);
            _poolPacket.Clear();
        }

        public static bool isQuit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return s_isQuit;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnLogin()
        {
            base.OnLogin();
            _disconnectList.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NetClient GetClient(ServerType type)
        {
            // Returns the registered client, or creates and registers a new one, so the result is
            // never null. This also means IsConn and DisConnect register a fresh client for a type
            // that had none.
            NetClient client;
            if (!_clientList.TryGetValue(type, out client))
            {
                client = new NetClient();
                lock (_clientList) _clientList[type] = client;
            }
            return client;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect(ServInfo serv)
        {
            // Connecting reuses an existing client for the type; connection state itself is
            // handled by NetClient.Connect.
            NetClient client = GetClient(serv.nType);
            if (client != null)
            {
                client.Connect(serv);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect(string strServer, int port, ServerType type, bool autoReconn = false)
        {
            // Wraps the arguments in a ServInfo so both overloads share the per-type lookup.
            ServInfo serv = new ServInfo();
            serv.strServer = strServer;
            serv.nPort = port;
            serv.nType = type;
            serv.autoReconn = autoReconn;
            Connect(serv);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisConnect(ServerType type)
        {
            NetClient client = GetClient(type);
            if (client != null)
            {
                // The client goes to _disconnectList and leaves the map before Close, so a later
                // GetClient for this type builds a new client.
                _disconnectList.Add(client);
                lock (_clientList) _clientList.Remove(type);
                client.Close();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsConn(ServerType type = ServerType.GAME_SERVER)
        {
            NetClient client = GetClient(type);
            if (client != null)
            {
                return client.IsConn;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SendMessage(FishStructs.MsgHead data, ServerType type = ServerType.GAME_SERVER)
        {
            NetClient client = GetClient(type);
            if (client != null && client.IsConn)
            {
                client.sendList.Enqueue(data);
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecvData(RecvPacket packet, ServerType type = ServerType.GAME_SERVER)
        {
            if (packet == null)
            {
                return;
            }
            // Packets that fail the CRC64 check are dropped with no event or log.
            if (!Crc64.CRC64.CheckCrc64(packet.data))
            {
                return;
            }
            // Message id 3 never reaches the dispatch queue: it is answered at once by queueing a
            // header with protocol_id 3 to GAME_SERVER.
            if (packet.nMsgId == 3)
            {
                FishStructs.MsgHead head = new FishStructs.MsgHead();
                head.protocol_id = 3u;
                SendMessage(head, ServerType.GAME_SERVER);
                return;
            }
            // Locked because this producer and DispatchPack on the update side share the queue.
            lock (_recvList) _recvList.Enqueue(packet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecvPacket GetPacket()
        {
            RecvPacket packet;
            lock (_poolPacket)
            {
                // Reuses a recycled packet when one exists, otherwise allocates, so the pool grows
                // only as far as the peak number of packets in flight.
                if (_poolPacket.Count > 0)
                {
                    packet = _poolPacket.Dequeue();
                }
                else
                {
                    packet = new RecvPacket();
                }
            }
            return packet;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void RecyclePacket(RecvPacket packet)
        {
            if (packet != null)
            {
                // Clears the packet before pooling so a later GetPacket caller gets no stale data.
                packet.Clear();
                lock (_poolPacket) _poolPacket.Enqueue(packet);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Release()
        {
            NetClient[] tempArray = null;
            // One send pass runs before closing, which writes at most one pending message per
            // client.
            ThreadSendPack();
            tempArray = _clientList.Values.ToArray();
            int arrayLength = tempArray.Length;
            for (int i = 0; i < arrayLength; i++)
            {
                tempArray[i].Close();
            }
            lock (_clientList) _clientList.Clear();
        }

        /// <summary>
        /// Filled by RecvData, drained by DispatchPack; access goes through lock on the queue
        /// itself.
        /// </summary>
        System.Collections.Generic.Queue<RecvPacket> _recvList = new Queue<RecvPacket>();
        /// <summary>
        /// Recycled packets for GetPacket; cleared in onStart.
        /// </summary>
        System.Collections.Generic.Queue<RecvPacket> _poolPacket = new Queue<RecvPacket>();
        /// <summary>
        /// Clients removed by DisConnect or by a DISCONNECT status; the list is cleared at login.
        /// </summary>
        System.Collections.Generic.List<NetClient> _disconnectList = new List<NetClient>();
        Dictionary<ServerType, NetClient> _clientList = new Dictionary<ServerType, NetClient>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Update()
        {
            // Status events go out before this frame's packets are dispatched, then the loop runs
            // until DispatchPack finds the queue empty.
            CheckState();
            while (DispatchPack())
            {

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CheckState()
        {
            NetClient client;
            NetClient[] tempArray = null;
            int count = 0;
            int arrayLength = 0;
            // Iterates a copy because a DISCONNECT removes the client from _clientList inside the
            // loop, which would break a live enumeration of the dictionary.
            tempArray = _clientList.Values.ToArray();
            arrayLength = tempArray.Length;
            for (count = 0; count < arrayLength; count++)
            {
                client = tempArray[count];
                // statusChg is consumed here, so each change raises at most one event.
                if (client == null || !client.statusChg)
                {
                    continue;
                }
                client.statusChg = false;
                // Default and ESTABLISHED states raise nothing. A CONNECTSUCC change moves to
                // ESTABLISHED and raises Connect. A later change back to ESTABLISHED is then
                // skipped.
                if (client.status == default(NetState) || client.status == NetState.ESTABLISHED)
                {
                    continue;
                }
                if (client.status == NetState.CONNECTFAILED)
                {
                    client.status = NetState.NOTCONNT;
                    EventSystem.SendEvent(Events.EventsNetState.ConnectFailed, client.server);
                }
                else if (client.status == NetState.DISCONNECT)
                {
                    // Reset to NOTCONNT and dropped from the map, so the next GetClient for that
                    // server type creates a new client.
                    client.status = NetState.NOTCONNT;
                    EventSystem.SendEvent(Events.EventsNetState.Disconnect, client.server);
                    _disconnectList.Add(client);
                    lock (_clientList) _clientList.Remove(client.server.nType);
                }
                else if (client.status == NetState.CONNECTSUCC)
                {
                    client.status = NetState.ESTABLISHED;
                    EventSystem.SendEvent(Events.EventsNetState.Connect, client.server);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool DispatchPack()
        {
            RecvPacket packet;
            lock (_recvList)
            {
                if (_recvList.Count == 0)
                {
                    return false;
                }
                // Only the dequeue is locked; the handler runs outside the lock so RecvData is not
                // blocked while a message is processed.
                packet = _recvList.Dequeue();
            }
            try
            {
                ManagerBase<PacketManager, IPacketManager>.Instance.OnRecvPacket(packet.nMsgId, packet.data);
            }
            catch (Exception ex)
            {
                // A throwing handler is logged and the packet still goes back to the pool, so one
                // bad message does not stop the drain loop.
                QWDebug.Error($"NetManger DispatchPack Exception {ex.ToString()}:{ex.Message};packet.nMsgId : {packet.nMsgId}");
            }
            RecyclePacket(packet);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        TRHEAD_RESULT ThreadMain()
        {
            try
            {
                ThreadSendPack();
                ThreadRecvPack();
                // Both paths return SLEEP, so an exception from one pass is logged rather than
                // reaching the thread runner.
                return TRHEAD_RESULT.SLEEP;
            }
            catch (Exception ex)
            {
                QWDebug.Error($"NetManger threadMain Exception {ex.ToString()}:{ex.Message}");
                return TRHEAD_RESULT.SLEEP;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ThreadRecvPack()
        {
            NetClient client;
            NetClient[] tempArray = null;
            int count = 0;
            int arrayLength = 0;
            if (_clientList == null)
            {
                return;
            }
            lock (_clientList) tempArray = _clientList.Values.ToArray();
            arrayLength = tempArray.Length;
            for (count = 0; count < arrayLength; count++)
            {
                client = tempArray[count];
                if (client != null && client.IsConn)
                {
                    // Only connected clients read; RecvData on the client is where incoming bytes
                    // are turned into packets.
                    client.RecvData();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ThreadSendPack()
        {
            FishStructs.MsgHead packet;
            NetClient[] tempArray = null;
            int count = 0;
            int arrayLength = 0;
            byte[] tempBytes = null;
            if (_clientList == null)
            {
                return;
            }
            lock (_clientList) tempArray = _clientList.Values.ToArray();
            arrayLength = tempArray.Length;
            for (count = 0; count < arrayLength; count++)
            {
                NetClient client = tempArray[count];
                // Each pass dequeues at most one message per client. With three messages queued
                // and CanWrite true, they leave on three successive passes.
                if (client == null || client.sendList.Count == 0 || !client.CanWrite)
                {
                    continue;
                }
                packet = client.sendList.Dequeue();
                if (packet == null)
                {
                    continue;
                }
                // A new ByteArray per message; packData serializes the header into it and getBytes
                // yields the buffer handed to SendData.
                FishStructs.ByteArray data = new FishStructs.ByteArray();
                packet.packData(data);
                tempBytes = data.getBytes();
                client.SendData(tempBytes, (uint)tempBytes.Length);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnApplicationQuit()
        {
            s_isQuit = true;
        }
    }
}
