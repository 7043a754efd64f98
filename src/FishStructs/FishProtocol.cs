/*
 * Implements a binary wire format: ByteArray appends values to a growing byte list for sending,
 * and reads them back from a received array through a moving cursor. Integers go in network
 * (big-endian) byte order, and strings and byte arrays carry a ushort length prefix.
 * RoomTableRespone uses it to serialize a map of table keys to player lists, writing and reading
 * fields in the same order, so a change to one side must be mirrored in the other. The
 * out-parameter extensions forward to the ref readers, and the remaining classes only hold fields.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FishStructs
{
    /// <summary>
    /// 玩家信息
    /// </summary>
    public class PlayerInfo
    {
        public string nick = null;         //! 昵称
        public uint coin = 0;              //! 玩家积分
        public byte seatId = 0;            //! 椅子ID
    }

    public class RoomTableRespone : MsgHead
    {
        /// <summary>
        /// Each ushort key maps to the players under it, kept in the order they were read or will
        /// be written.
        /// </summary>
        public Dictionary<ushort, List<PlayerInfo>> table = new Dictionary<ushort, List<PlayerInfo>>(); //! 房间内的玩家

        public RoomTableRespone()
        {
        }

        /// <summary>
        /// Parses at once, so data must hold a complete message; a buffer that is too short throws
        /// partway, leaving table partly filled.
        /// </summary>
        public RoomTableRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // Layout after the header is an int entry count, then for each entry a ushort key and
            // an int player count, then for each player the nick string, uint coin and byte
            // seatId.
            ba.write((int)table.Count);
            foreach (var item in table)
            {
                ba.write((ushort)item.Key);
                ba.write((int)item.Value.Count);
                foreach (var player in item.Value)
                {
                    // nick must be non-null here, since the UTF-8 encoder throws on a null string.
                    ba.write((string)player.nick);
                    ba.write((uint)player.coin);
                    ba.write((byte)player.seatId);
                }
            }
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint size = 0, i = 0;
            uint length = 0, j = 0;
            ushort key = 0;
            List<PlayerInfo> list = null;
            PlayerInfo player = null;
            // The counts were written as int but are read into uint; both use the same four bytes,
            // so counts up to int.MaxValue come back unchanged.
            ba.read(ref length);
            for (; j < length; j++)
            {
                ba.read(ref key);
                ba.read(ref size);
                // A new list for each entry, so entries never share a list instance.
                list = new List<PlayerInfo>();
                for (i = 0; i < size; i++)
                {
                    player = new PlayerInfo();
                    ba.read(ref player.nick);
                    ba.read(ref player.coin);
                    ba.read(ref player.seatId);
                    list.Add(player);
                }
                // Add throws on a duplicate table key.
                table.Add(key, list);
            }
        }
    }

    public class ByteArray
    {
        /// <summary>
        /// The write side and the read side are independent: size and getBytes see only written
        /// bytes, while end and readPos see only readBytes.
        /// </summary>
        private List<byte> writeBytes;
        private byte[] readBytes;
        /// <summary>
        /// Public cursor into readBytes; each read advances it by the bytes it consumed, and
        /// callers may move it by hand.
        /// </summary>
        public int readPos = 0;
        //! 写入用
        public ByteArray()
        {
            writeBytes = new List<byte>();
            readBytes = new byte[0];
        }
        //! 读取收到的数据
        public ByteArray(byte[] data) : this()
        {
            // Stores the caller's array itself, not a copy, so later changes to that array change
            // what is read.
            readBytes = data;
        }
        //! 已写入长度
        public int size
        {
            get { return writeBytes.Count; }
        }
        //! 是否读取完毕
        public bool end
        {
            // True at once for an empty array; the read methods don't consult it themselves.
            get { return readPos >= readBytes.Length; }
        }
        //! 获取当前写入的所有数据
        public byte[] getBytes()
        {
            return writeBytes.ToArray();
        }
        public string getStr()
        {
            return Encoding.UTF8.GetString(getBytes());
        }
        //! 修改某个值
        public void insert(ushort v, int p)
        {
            // Swapped to network order as the write and update methods do; it shifts every later
            // byte by two.
            v = (ushort)System.Net.IPAddress.HostToNetworkOrder((short)v);
            // Example: after bytes A, B, C were written, insert(0x0102, 1) leaves A, 0x01, 0x02,
            // B, C.
            var bts = BitConverter.GetBytes(v);
            writeBytes.InsertRange(p, bts);
        }
        /// <summary>
        /// Overwrites four existing bytes starting at p without changing size; p + 3 must be below
        /// size, or the list indexer throws.
        /// </summary>
        public void update(uint v, int p)
        {
            v = (uint)System.Net.IPAddress.HostToNetworkOrder((int)v);
            var bytes = BitConverter.GetBytes(v);
            for (var i = 0; i < bytes.Length; i++)
                writeBytes[p + i] = bytes[i];
        }
        public void update(ulong v, int p)
        {
            v = (ulong)System.Net.IPAddress.HostToNetworkOrder((long)v);
            var bytes = BitConverter.GetBytes(v);
            for (var i = 0; i < bytes.Length; i++)
                writeBytes[p + i] = bytes[i];
        }
        //! 顺序写入字节
        public void write(byte v)
        {
            writeBytes.Add(v);
        }

        //! 顺序写入整形
        public void write(short v)
        {
            v = System.Net.IPAddress.HostToNetworkOrder(v);
            var bts = BitConverter.GetBytes(v);
            writeBytes.AddRange(bts);
        }

        public void write(ushort v)
        {
            // Example: 0x1234 always becomes bytes 0x12, 0x34, because the swap and BitConverter's
            // native order combine to big-endian on any host.
            v = (ushort)System.Net.IPAddress.HostToNetworkOrder((short)v);
            var bts = BitConverter.GetBytes(v);
            writeBytes.AddRange(bts);
        }

        public void write(int v)
        {
            v = System.Net.IPAddress.HostToNetworkOrder(v);
            var bts = BitConverter.GetBytes(v);
            writeBytes.AddRange(bts);
        }

        public void write(uint v)
        {
            v = (uint)System.Net.IPAddress.HostToNetworkOrder((int)v);
            var bts = BitConverter.GetBytes(v);
            writeBytes.AddRange(bts);
        }

        public void write(long v)
        {
            v = System.Net.IPAddress.HostToNetworkOrder(v);
            var bts = BitConverter.GetBytes(v);
            writeBytes.AddRange(bts);
        }

        public void write(ulong v)
        {
            v = (ulong)System.Net.IPAddress.HostToNetworkOrder((long)v);
            var bts = BitConverter.GetBytes(v);
            writeBytes.AddRange(bts);
        }

        public void write(float v)
        {
            // Floats and doubles are copied in the host's native byte order with no swap, and
            // their reads do the same.
            var bts = BitConverter.GetBytes(v);
            writeBytes.AddRange(bts);
        }

        public void write(double v)
        {
            var bts = BitConverter.GetBytes(v);
            writeBytes.AddRange(bts);
        }

        //! 生成固定长度的字符消息体 每次写入字符的时候都需要指定字符的长度 原因在于解析时需要指定长度
        public void write(string v)
        {
            // Example: "ab" is written as 0x00, 0x02, 0x61, 0x62, a two-byte big-endian length
            // followed by the UTF-8 bytes.
            var bts = System.Text.Encoding.UTF8.GetBytes(v);
            write(bts);
        }

        public void write(byte[] v)
        {
            // The prefix counts bytes, not characters, and the cast keeps only the low 16 bits, so
            // a payload must be at most 65535 bytes to read back intact.
            write((ushort)v.Length);
            //! 然后写入字符数据
            writeBytes.AddRange(v);
        }
        //! 顺序读取字节
        public void read(ref byte v)
        {
            // Reading past the end throws IndexOutOfRangeException from the array access.
            v = readBytes[readPos];
            readPos++;
        }

        public void read(ref short v)
        {
            // BitConverter reads in native order, so NetworkToHostOrder undoes the swap made by
            // write; with too few bytes left, BitConverter throws.
            v = BitConverter.ToInt16(readBytes, readPos);
            v = System.Net.IPAddress.NetworkToHostOrder(v);
            readPos += 2;
        }

        public void read(ref ushort v)
        {
            v = BitConverter.ToUInt16(readBytes, readPos);
            v = (ushort)System.Net.IPAddress.NetworkToHostOrder((short)v);
            readPos += 2;
        }

        public void read(ref int v)
        {

            v = BitConverter.ToInt32(readBytes, readPos);
            v = System.Net.IPAddress.NetworkToHostOrder(v);
            readPos += 4;
        }

        public void read(ref uint v)
        {

            v = BitConverter.ToUInt32(readBytes, readPos);
            v = (uint)System.Net.IPAddress.NetworkToHostOrder((int)v);
            readPos += 4;
        }

        public void read(ref long v)
        {
            v = BitConverter.ToInt64(readBytes, readPos);
            v = System.Net.IPAddress.NetworkToHostOrder(v);
            readPos += 8;
        }

        public void read(ref ulong v)
        {
            v = BitConverter.ToUInt64(readBytes, readPos);
            v = (ulong)System.Net.IPAddress.NetworkToHostOrder((long)v);
            readPos += 8;
        }

        public void read(ref float v)
        {
            v = BitConverter.ToSingle(readBytes, readPos);
            readPos += 4;
        }

        public void read(ref double v)
        {
            v = BitConverter.ToDouble(readBytes, readPos);
            readPos += 8;
        }

        public void read(ref string str)
        {
            ushort length = 0;
            read(ref length);
            // Checked before decoding and before readPos moves, so a failed read leaves the cursor
            // just past the two-byte prefix.
            checkRemaining(length);
            str = Encoding.UTF8.GetString(readBytes, readPos, length);
            readPos += length;
        }

        /// <summary>
        /// Reads raw bytes with no length prefix; the caller supplies the count.
        /// </summary>
        public byte[] readByteArray(int length)
        {
            checkRemaining(length);
            byte[] byteArray = new byte[length];
            Array.Copy(readBytes, readPos, byteArray, 0, length);
            readPos += length;
            return byteArray;
        }

        private void checkRemaining(int length)
        {
            // Example: with a 10-byte buffer and readPos 4, length 6 passes and length 7 throws;
            // the readPos checks catch a cursor that was moved out of range by hand.
            if (length < 0 || readPos < 0 || readPos > readBytes.Length || length > readBytes.Length - readPos)
                throw new ArgumentOutOfRangeException("length");
        }
    }

    /// <summary>
    /// read(out ...) for callers that read into unassigned variables. C# can't overload on ref
    /// against out, so these are extensions that forward to the read(ref ...) methods.
    /// </summary>
    public static class ByteArrayReadOut
    {
        public static void read(this ByteArray ba, out byte v)
        {
            // An out parameter must be definitely assigned before it can be passed by ref, so each
            // overload first sets the type's default.
            v = default(byte);
            ba.read(ref v);
        }
        public static void read(this ByteArray ba, out short v)
        {
            v = default(short);
            ba.read(ref v);
        }
        public static void read(this ByteArray ba, out ushort v)
        {
            v = default(ushort);
            ba.read(ref v);
        }
        public static void read(this ByteArray ba, out int v)
        {
            v = default(int);
            ba.read(ref v);
        }
        public static void read(this ByteArray ba, out uint v)
        {
            v = default(uint);
            ba.read(ref v);
        }
        public static void read(this ByteArray ba, out long v)
        {
            v = default(long);
            ba.read(ref v);
        }
        public static void read(this ByteArray ba, out ulong v)
        {
            v = default(ulong);
            ba.read(ref v);
        }
        public static void read(this ByteArray ba, out float v)
        {
            v = default(float);
            ba.read(ref v);
        }
        public static void read(this ByteArray ba, out double v)
        {
            v = default(double);
            ba.read(ref v);
        }
        public static void read(this ByteArray ba, out string v)
        {
            v = default(string);
            ba.read(ref v);
        }
    }

    //! 活动列表
    public class ActivityList
    {
        public uint type;
        public uint type_id;
        public string title;
        public uint priority;
    }

    public class AreaInfo
    {
        public uint game_id;
        public string game_name;
        public uint area_id;
        public string area_name;
        public uint area_flags;
        public string area_note;
    }
}
