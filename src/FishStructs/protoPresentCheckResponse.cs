/*
 * Holds a present check reply of two uint fields, result then value, packed between the header and
 * the tail and read back in that order.
 */
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPresentCheckResponse:MsgHead
    {
	public uint result;	public uint value;
        public protoPresentCheckResponse()
        {
        }

        /// <summary>
        /// Decodes the given bytes at construction, once the parameterless constructor has
        /// finished.
        /// </summary>
        public protoPresentCheckResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(value);
            packTail(ba);
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref value);
        }
    }
}
