/*
 * Encodes and decodes a treasure-fish sync message of four uint fields. packData writes the
 * header, then uin, fishId, instFishId and coin, then the tail. getData reads the header and the
 * same four fields back in that order, so the two methods must change together.
 */
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPirateshipTreasureFishSync:MsgHead
    {
	public uint uin;	public uint fishId;	public uint instFishId;	public uint coin;
        public protoPirateshipTreasureFishSync()
        {
        }

        public protoPirateshipTreasureFishSync(byte[] data) : this()
        {
            // Decodes the bytes as soon as the object is built, after the parameterless
            // constructor has run.
            getData(new ByteArray(data));
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(fishId);
            ba.write(instFishId);
            ba.write(coin);
            packTail(ba);
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref fishId);
            ba.read(ref instFishId);
            ba.read(ref coin);
        }
    }
}
