/*
 * Serializes a request and response message pair to and from a ByteArray: packData writes the
 * header, then the fields in declared order, then a tail, and getData reads the header and the
 * fields back in that same order.
 */
using System.Runtime.CompilerServices;
using FishStructs;

namespace FishStructs
{
public class protoTotalJackpotRequest : MsgHead
{
public uint uin;
public uint roomId;
[MethodImpl(MethodImplOptions.NoInlining)]
public override void packData(ByteArray ba)
{
packHeader(ba);
ba.write(uin);
ba.write(roomId);
packTail(ba);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public override void getData(ByteArray ba)
{
getHeader(ba);
ba.read(ref uin);
ba.read(ref roomId);
}
}

public class protoTotalJackpotResponse : MsgHead
{
public uint roomId;
public int status;
public uint totalCoin;
[MethodImpl(MethodImplOptions.NoInlining)]
public override void packData(ByteArray ba)
{
packHeader(ba);
ba.write(roomId);
ba.write(status);
ba.write(totalCoin);
packTail(ba);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public override void getData(ByteArray ba)
{
// Reads must match packData's order and types exactly, including status being a signed int between
// two uints.
getHeader(ba);
ba.read(ref roomId);
ba.read(ref status);
ba.read(ref totalCoin);
}
}
}
