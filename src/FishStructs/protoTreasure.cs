/*
 * Serializes the treasure detail, notice and open messages through a ByteArray. Each packData
 * writes the header, then the scalar fields, then any list as a uint count followed by each item's
 * fields, and closes with packTail. Each getData reads the header and fields in the same order and
 * rebuilds each list by reading the count and then that many items. Lists are appended to rather
 * than replaced, so reusing one instance for a second getData keeps the earlier items.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FishStructs;

namespace FishStructs
{
public class protoTreasureDetailRequest : MsgHead
{
public uint nUin;
[MethodImpl(MethodImplOptions.NoInlining)]
public override void packData(ByteArray ba)
{
packHeader(ba);
ba.write(nUin);
packTail(ba);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public override void getData(ByteArray ba)
{
getHeader(ba);
ba.read(ref nUin);
}
}

public class protoTreasureDetailResponse : MsgHead
{
public int nResult;
public uint nTreasureId;
public uint nScore;
public uint nOpenAllScore;
public uint nResetScore;
public uint nCostScore;
public string szIconUrl;
public string szUrl;
/// <summary>
/// Initialized empty so packData can take Count without a null check and getData can Add directly.
/// </summary>
public List<ChestItem> vecChestList= new List<ChestItem>();
public List<ChestItem> vecPreChestList= new List<ChestItem>();
[MethodImpl(MethodImplOptions.NoInlining)]
public override void packData(ByteArray ba)
{
packHeader(ba);
ba.write(nResult);
ba.write(nTreasureId);
ba.write(nScore);
ba.write(nOpenAllScore);
ba.write(nResetScore);
ba.write(nCostScore);
ba.write(szIconUrl);
ba.write(szUrl);
// The count is written before the items so getData knows how many four-field ChestItems follow; an
// empty list writes just 0.
uint vecChestCount= (uint)vecChestList.Count;
ba.write(vecChestCount);
foreach (var item in vecChestList)
{
ba.write(item.nIndex);
ba.write(item.nId);
ba.write(item.nStatus);
ba.write(item.nNumber);
}
uint vecPreChestCount= (uint)vecPreChestList.Count;
ba.write(vecPreChestCount);
foreach (var item in vecPreChestList)
{
ba.write(item.nIndex);
ba.write(item.nId);
ba.write(item.nStatus);
ba.write(item.nNumber);
}
packTail(ba);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public override void getData(ByteArray ba)
{
getHeader(ba);
ba.read(ref nResult);
ba.read(ref nTreasureId);
ba.read(ref nScore);
ba.read(ref nOpenAllScore);
ba.read(ref nResetScore);
ba.read(ref nCostScore);
ba.read(ref szIconUrl);
ba.read(ref szUrl);
uint vecChestmyCount= 0;
ba.read(ref vecChestmyCount);
// Each iteration reads exactly four fields in packData's item order; a count of 2 consumes two
// such groups before the pre-chest count is read.
for (uint i= 0; i < vecChestmyCount; i++)
{
ChestItem VARname= new ChestItem();
ba.read(ref VARname.nIndex);
ba.read(ref VARname.nId);
ba.read(ref VARname.nStatus);
ba.read(ref VARname.nNumber);
vecChestList.Add(VARname);
}
uint vecPreChestmyCount= 0;
ba.read(ref vecPreChestmyCount);
for (uint i= 0; i < vecPreChestmyCount; i++)
{
ChestItem VARname= new ChestItem();
ba.read(ref VARname.nIndex);
ba.read(ref VARname.nId);
ba.read(ref VARname.nStatus);
ba.read(ref VARname.nNumber);
vecPreChestList.Add(VARname);
}
}
}

public class protoTreasureNoticeRequest : MsgHead
{
public uint nUin;
public uint nTreasureId;
public uint nLastIndex;
[MethodImpl(MethodImplOptions.NoInlining)]
public override void packData(ByteArray ba)
{
packHeader(ba);
ba.write(nUin);
ba.write(nTreasureId);
ba.write(nLastIndex);
packTail(ba);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public override void getData(ByteArray ba)
{
getHeader(ba);
ba.read(ref nUin);
ba.read(ref nTreasureId);
ba.read(ref nLastIndex);
}
}

public class protoTreasureNoticeResponse : MsgHead
{
/// <summary>
/// Signed here, unlike the uint nTreasureId in the request messages.
/// </summary>
public int nTreasureId;
public List<TreasureNotice> vecNoticeList= new List<TreasureNotice>();
[MethodImpl(MethodImplOptions.NoInlining)]
public override void packData(ByteArray ba)
{
packHeader(ba);
ba.write(nTreasureId);
uint vecNoticeCount= (uint)vecNoticeList.Count;
ba.write(vecNoticeCount);
// Each notice writes its index, time, account and content in that order.
foreach (var item in vecNoticeList)
{
ba.write(item.nIndex);
ba.write(item.nTime);
ba.write(item.szAccount);
ba.write(item.szContent);
}
packTail(ba);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public override void getData(ByteArray ba)
{
getHeader(ba);
ba.read(ref nTreasureId);
uint myCount= 0;
ba.read(ref myCount);
// A zero count skips the loop and leaves vecNoticeList as it was.
for (uint i= 0; i < myCount; i++)
{
TreasureNotice VARname= new TreasureNotice();
ba.read(ref VARname.nIndex);
ba.read(ref VARname.nTime);
ba.read(ref VARname.szAccount);
ba.read(ref VARname.szContent);
vecNoticeList.Add(VARname);
}
}
}

public class protoTreasureOpenRequest : MsgHead
{
public uint nUin;
public uint nTreasureId;
public byte nOpenType;
public uint nIndex;
[MethodImpl(MethodImplOptions.NoInlining)]
public override void packData(ByteArray ba)
{
packHeader(ba);
ba.write(nUin);
ba.write(nTreasureId);
// nOpenType is a single byte on the wire, sitting between two uint fields, so getData must read it
// as a byte too.
ba.write(nOpenType);
ba.write(nIndex);
packTail(ba);
}
[MethodImpl(MethodImplOptions.NoInlining)]
public override void getData(ByteArray ba)
{
getHeader(ba);
ba.read(ref nUin);
ba.read(ref nTreasureId);
ba.read(ref nOpenType);
ba.read(ref nIndex);
}
}
}
