using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using ValbeRo;

namespace QWLib
{
    /// <summary>
    /// One received frame: the protocol id from its header and the whole frame, header included,
    /// as the Xxx(byte[]) reply constructors read it.
    /// </summary>
    public class RecvPacket
    {
        public int nMsgId;
        public byte[] data;

        public void Clear()
        {
            nMsgId = 0;
            data = null;
        }
    }

    /// <summary>
    /// Connection kinds compared with ServInfo.nType. The H5 ("wan") games run over the game server
    /// connection.
    /// </summary>
    public static class NetWorkType
    {
        public const ServerType WanGame = ServerType.GAME_SERVER;
    }

    /// <summary>
    /// Send queue shared by the main thread (NetManager.SendMessage) and the network worker
    /// (ThreadSendPack, and the heartbeat answer in NetManager.RecvData).
    /// </summary>
    public class NetSendQueue
    {
        readonly Queue<FishStructs.MsgHead> _queue = new Queue<FishStructs.MsgHead>();

        public int Count
        {
            get { lock (_queue) { return _queue.Count; } }
        }

        public void Enqueue(FishStructs.MsgHead msg)
        {
            lock (_queue) { _queue.Enqueue(msg); }
        }

        public FishStructs.MsgHead Dequeue()
        {
            lock (_queue) { return _queue.Count > 0 ? _queue.Dequeue() : null; }
        }

        public void Clear()
        {
            lock (_queue) { _queue.Clear(); }
        }
    }

    /// <summary>
    /// TCP client for one server (NetManager keeps one per ServerType). Connect runs in the
    /// background; status/statusChg report CONNECTSUCC, CONNECTFAILED and DISCONNECT, which
    /// NetManager.CheckState turns into events. SendData and RecvData run on NetManager's worker
    /// thread: RecvData splits the byte stream into frames by the big-endian data_len at the head of
    /// each frame (MsgHead: data_len, protocol_id, check_data = 16 bytes) and hands each frame to
    /// NetManager.RecvData, which checks its CRC64.
    /// </summary>
    public class NetClient
    {
        public const int HEAD_SIZE = 16;
        const int MAX_FRAME_SIZE = 16 * 1024 * 1024;

        public ServInfo server;
        public NetSendQueue sendList = new NetSendQueue();

        volatile NetState _status = NetState.NOTCONNT;
        volatile bool _statusChg;
        volatile Socket _socket;
        // Bumped by every Connect/Close, so a connect that finishes late for an older attempt is
        // dropped.
        int _attempt;

        byte[] _readBuf = new byte[64 * 1024];
        byte[] _frameBuf = new byte[64 * 1024];
        int _frameLen;

        public NetState status
        {
            get { return _status; }
            set { _status = value; }
        }

        public bool statusChg
        {
            get { return _statusChg; }
            set { _statusChg = value; }
        }

        public bool IsConn
        {
            get { return _socket != null && (_status == NetState.CONNECTSUCC || _status == NetState.ESTABLISHED); }
        }

        public bool CanWrite
        {
            get { return IsConn; }
        }

        public void Connect(ServInfo serv)
        {
            Close();
            server = serv;
            int attempt = Interlocked.Increment(ref _attempt);
            _status = NetState.CONNECTING;
            string host = serv.strServer;
            int port = serv.nPort;
            ThreadPool.QueueUserWorkItem(delegate
            {
                TcpClient tcp = new TcpClient();
                try
                {
                    tcp.NoDelay = true;
                    tcp.Connect(host, port);
                }
                catch (Exception ex)
                {
                    tcp.Close();
                    if (attempt == Volatile.Read(ref _attempt))
                    {
                        QWDebug.Warn("connect {0}:{1} failed: {2}", host, port, ex.Message);
                        SetStatus(NetState.CONNECTFAILED);
                    }
                    return;
                }
                lock (this)
                {
                    if (attempt != Volatile.Read(ref _attempt))
                    {
                        tcp.Close();
                        return;
                    }
                    _frameLen = 0;
                    _socket = tcp.Client;
                    SetStatus(NetState.CONNECTSUCC);
                }
            });
        }

        /// <summary>
        /// Closing on request raises no event; NetManager drops the client from its map itself.
        /// </summary>
        public void Close()
        {
            lock (this)
            {
                Interlocked.Increment(ref _attempt);
                Socket socket = _socket;
                _socket = null;
                if (socket != null)
                {
                    try { socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
                    socket.Close();
                }
                sendList.Clear();
                _status = NetState.CLOSED;
            }
        }

        public void SendData(byte[] data, uint len)
        {
            Socket socket = _socket;
            if (socket == null)
            {
                return;
            }
            try
            {
                int sent = 0;
                while (sent < len)
                {
                    sent += socket.Send(data, sent, (int)len - sent, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
                OnLost(socket, ex.Message);
            }
        }

        public void RecvData()
        {
            Socket socket = _socket;
            if (socket == null)
            {
                return;
            }
            try
            {
                if (!socket.Poll(0, SelectMode.SelectRead))
                {
                    return;
                }
                int n = socket.Receive(_readBuf);
                if (n <= 0)
                {
                    OnLost(socket, "closed by server");
                    return;
                }
                Append(_readBuf, n);
            }
            catch (Exception ex)
            {
                OnLost(socket, ex.Message);
                return;
            }

            INetManager manager = MonoManagerBase<NetManager, INetManager>.Instance;
            int offset = 0;
            while (_frameLen - offset >= 4)
            {
                int len = (int)ReadUInt(_frameBuf, offset);
                if (len < HEAD_SIZE || len > MAX_FRAME_SIZE)
                {
                    OnLost(socket, "bad frame length " + len);
                    return;
                }
                if (_frameLen - offset < len)
                {
                    break;
                }
                RecvPacket packet = manager.GetPacket();
                packet.nMsgId = (int)ReadUInt(_frameBuf, offset + 4);
                packet.data = new byte[len];
                Buffer.BlockCopy(_frameBuf, offset, packet.data, 0, len);
                offset += len;
                manager.RecvData(packet, server.nType);
            }
            if (offset > 0)
            {
                Buffer.BlockCopy(_frameBuf, offset, _frameBuf, 0, _frameLen - offset);
                _frameLen -= offset;
            }
        }

        void Append(byte[] bytes, int count)
        {
            if (_frameLen + count > _frameBuf.Length)
            {
                Array.Resize(ref _frameBuf, Math.Max(_frameBuf.Length * 2, _frameLen + count));
            }
            Buffer.BlockCopy(bytes, 0, _frameBuf, _frameLen, count);
            _frameLen += count;
        }

        static uint ReadUInt(byte[] buf, int offset)
        {
            return (uint)(buf[offset] << 24 | buf[offset + 1] << 16 | buf[offset + 2] << 8 | buf[offset + 3]);
        }

        void SetStatus(NetState state)
        {
            _status = state;
            _statusChg = true;
        }

        /// <summary>
        /// The server closed the link or it broke: DISCONNECT is reported once for this socket.
        /// </summary>
        void OnLost(Socket socket, string reason)
        {
            lock (this)
            {
                if (_socket != socket)
                {
                    return;
                }
                _socket = null;
                socket.Close();
                QWDebug.Warn("disconnected from {0}:{1}: {2}", server.strServer, server.nPort, reason);
                SetStatus(NetState.DISCONNECT);
            }
        }
    }
}
