// CRC-64/ECMA-182 (poly 0x42F0E1EBA9EA3693, init 0, no reflection, no final xor), as MsgHead.packTail
// and NetManager.RecvData use it.
namespace Crc64
{
    public static class CRC64
    {
        const ulong POLY = 0x42F0E1EBA9EA3693UL;

        // Offset of MsgHead.check_data in a frame (after data_len and protocol_id).
        const int CHECK_OFFSET = 8;

        static readonly byte[] s_zero = new byte[8];

        static readonly ulong[] s_table = MakeTable();

        static ulong[] MakeTable()
        {
            ulong[] table = new ulong[256];
            for (int i = 0; i < 256; i++)
            {
                ulong crc = (ulong)i << 56;
                for (int j = 0; j < 8; j++)
                {
                    crc = (crc & 0x8000000000000000UL) != 0 ? (crc << 1) ^ POLY : crc << 1;
                }
                table[i] = crc;
            }
            return table;
        }

        static ulong Update(ulong crc, byte[] data, int start, int end)
        {
            for (int i = start; i < end; i++)
            {
                crc = s_table[(byte)((crc >> 56) ^ data[i])] ^ (crc << 8);
            }
            return crc;
        }

        public static ulong Compute(byte[] data)
        {
            return Update(0, data, 0, data.Length);
        }

        /// <summary>
        /// Checks a whole frame as packTail made it: the CRC covers the frame with check_data still
        /// 0 at offset 8, and the result is stored there big-endian.
        /// </summary>
        public static bool CheckCrc64(byte[] data)
        {
            if (data == null || data.Length < CHECK_OFFSET + 8)
            {
                return false;
            }
            ulong stored = 0;
            for (int i = 0; i < 8; i++)
            {
                stored = (stored << 8) | data[CHECK_OFFSET + i];
            }
            ulong crc = Update(0, data, 0, CHECK_OFFSET);
            crc = Update(crc, s_zero, 0, 8);
            crc = Update(crc, data, CHECK_OFFSET + 8, data.Length);
            return crc == stored;
        }
    }
}
