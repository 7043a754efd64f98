/*
 * Serializes a request and response pair through a ByteArray, packing the header, two uint fields
 * and a tail, and unpacking the header and the same fields in the same order.
 */
using System.Runtime.CompilerServices;
using FishStructs;

namespace FishStructs
{
public class protoTreasureChestLotteryRequest : MsgHead
{
public uint uin;
public uint lottery_id;
[MethodImpl(MethodImplOptions.NoInlining)]
public override void packData(ByteArray ba)
{
packHeader(ba);
ba.write(uin);
ba.write(lottery_id);
packTail(ba);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public override void getData(ByteArray ba)
{
getHeader(ba);
ba.read(ref uin);
ba.read(ref lottery_id);
}
}

public class protoTreasureChestLotteryResponse : MsgHead
{
public uint rewardid;
public uint error_code;
[MethodImpl(MethodImplOptions.NoInlining)]
public override void packData(ByteArray ba)
{
packHeader(ba);
ba.write(rewardid);
ba.write(error_code);
packTail(ba);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public override void getData(ByteArray ba)
{
// Both fields are uint, so swapping these reads would quietly exchange rewardid and error_code.
getHeader(ba);
ba.read(ref rewardid);
ba.read(ref error_code);
}
}
}
