/*
 * Defines network message classes that derive from MsgHead and convert themselves to and from a
 * ByteArray. packData writes the header with packHeader, then the class's fields in a fixed order,
 * then packTail. getData reads the header with getHeader, then the same fields in the same order.
 * Fields are positional with no tags, so every edit to one method must be matched in the other.
 * Messages that carry lists send a uint count, then each element's fields inline. Some request
 * classes set protocol_id from MsgType in their constructor, and four classes offer a byte[]
 * constructor that decodes at once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FishStructs
{
    /// <summary>
    /// Notification carrying a list of PackageInfo entries, with the same wire layout as
    /// protoPackageInfoResponse.
    /// </summary>
    public class protoPackageInfoChangeNotify : MsgHead
    {
        /// <summary>
        /// getData only appends to this list, so a new instance starts empty and decoding twice
        /// into one object concatenates both lists.
        /// </summary>
        public List<PackageInfo> packageList = new List<PackageInfo>();

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public protoPackageInfoChangeNotify()
        {
        }

        /// <summary>
        /// Wraps the bytes in a ByteArray and parses them immediately, so the object is fully
        /// populated when construction returns.
        /// </summary>
        public protoPackageInfoChangeNotify(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            // Writes the header, then packageList.Count as a uint, then the eight fields of each
            // PackageInfo in order, then the tail; for example, two items give the count 2
            // followed by 16 field writes.
            uint PackageListSize = 0; { packHeader(ba); PackageListSize = (uint)this.packageList.Count; ba.write(PackageListSize); foreach (var vPackageList in this.packageList) { ba.write(vPackageList.itemId); ba.write(vPackageList.itemTypeId); ba.write(vPackageList.num); ba.write(vPackageList.url); ba.write(vPackageList.itemClass); ba.write(vPackageList.reverse2); ba.write(vPackageList.reverse3); ba.write(vPackageList.reverse4); } packTail(ba); };

        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // Mirrors packData: after the header it reads the uint count, then builds one
            // PackageInfo per count by reading its eight fields in the identical order before
            // appending it. A count of 0 adds nothing. Nothing marks where an element ends, so any
            // difference in field order or number from packData shifts every later read.
            uint PackageListSize = 0; { getHeader(ba); ba.read(ref PackageListSize); for (uint i = 0; i < PackageListSize; i++) { PackageInfo vPackageList = new PackageInfo(); ba.read(ref vPackageList.itemId); ba.read(ref vPackageList.itemTypeId); ba.read(ref vPackageList.num); ba.read(ref vPackageList.url); ba.read(ref vPackageList.itemClass); ba.read(ref vPackageList.reverse2); ba.read(ref vPackageList.reverse3); ba.read(ref vPackageList.reverse4); this.packageList.Add(vPackageList); } };

        }


    }//protoPackageInfoChangeNotify

    /// <summary>
    /// Request whose only payload is uin; it has no constructor, so protocol_id is not set here.
    /// </summary>
    public class protoPackageInfoRequest : MsgHead
    {
        public uint uin;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            // The header comes first, and getData relies on reading it before uin.
            packHeader(ba);
            ba.write(this.uin);
            packTail(ba);

        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref this.uin);

        }


    }//protoPackageInfoRequest

    /// <summary>
    /// Carries the same PackageInfo layout as protoPackageInfoChangeNotify but has no byte[]
    /// constructor, so callers decode by calling getData on an instance.
    /// </summary>
    public class protoPackageInfoResponse : MsgHead
    {
        public List<PackageInfo> packageList = new List<PackageInfo>();

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            // Count first, then the eight fields of each element, then the tail; this order must
            // stay aligned with getData below.
            uint PackageListSize = 0; { packHeader(ba); PackageListSize = (uint)this.packageList.Count; ba.write(PackageListSize); foreach (var vPackageList in this.packageList) { ba.write(vPackageList.itemId); ba.write(vPackageList.itemTypeId); ba.write(vPackageList.num); ba.write(vPackageList.url); ba.write(vPackageList.itemClass); ba.write(vPackageList.reverse2); ba.write(vPackageList.reverse3); ba.write(vPackageList.reverse4); } packTail(ba); };

        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // Reads the count, then that many PackageInfo elements of eight fields each, appending
            // to whatever packageList already holds.
            uint PackageListSize = 0; { getHeader(ba); ba.read(ref PackageListSize); for (uint i = 0; i < PackageListSize; i++) { PackageInfo vPackageList = new PackageInfo(); ba.read(ref vPackageList.itemId); ba.read(ref vPackageList.itemTypeId); ba.read(ref vPackageList.num); ba.read(ref vPackageList.url); ba.read(ref vPackageList.itemClass); ba.read(ref vPackageList.reverse2); ba.read(ref vPackageList.reverse3); ba.read(ref vPackageList.reverse4); this.packageList.Add(vPackageList); } };

        }


    }//protoPackageInfoResponse

    public class protoPackageItemInfoRequest : MsgHead
    {
        public protoPackageItemInfoRequest()
        {
            // Tags the instance with its MsgType at construction, before any packData call.
            protocol_id = (uint)MsgType.PACKAGE_ITEM_INFO_REQUEST;
        }

        public uint uin;
        public uint itemId;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            // The payload is uin then itemId, both uint; getData reads them back in this same
            // order.
            packHeader(ba);
            ba.write(this.uin);
            ba.write(this.itemId);
            packTail(ba);

        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.itemId);

        }


    }//protoPackageItemInfoRequest

    /// <summary>
    /// Response describing one item, with fourteen fields serialized in declaration order between
    /// the header and the tail.
    /// </summary>
    public class protoPackageItemInfoResponse : MsgHead
    {
        public uint itemId;
        public string desc;
        public uint sellCurrencyType;
        public uint sellPrice;
        public uint buyCurrencyType;
        public uint buyPrice;
        public uint compositCount;
        public uint maxUseCount;
        public uint cooldown;
        public uint bagSell;
        public uint bagUse;
        public uint lifeCycle;
        public uint disappear;
        public string funcPtr;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public protoPackageItemInfoResponse()
        {
        }

        /// <summary>
        /// Decodes at construction, so the fields hold the parsed values as soon as the object
        /// exists.
        /// </summary>
        public protoPackageItemInfoResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            // The strings desc and funcPtr sit between uint fields, so the way ByteArray encodes a
            // string decides where each following uint starts. Keep this order identical to
            // getData.
            packHeader(ba);
            ba.write(this.itemId);
            ba.write(this.desc);
            ba.write(this.sellCurrencyType);
            ba.write(this.sellPrice);
            ba.write(this.buyCurrencyType);
            ba.write(this.buyPrice);
            ba.write(this.compositCount);
            ba.write(this.maxUseCount);
            ba.write(this.cooldown);
            ba.write(this.bagSell);
            ba.write(this.bagUse);
            ba.write(this.lifeCycle);
            ba.write(this.disappear);
            ba.write(this.funcPtr);
            packTail(ba);

        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // Reads the fields in exactly the order packData wrote them; reordering any single
            // line misaligns every field after it.
            getHeader(ba);
            ba.read(ref this.itemId);
            ba.read(ref this.desc);
            ba.read(ref this.sellCurrencyType);
            ba.read(ref this.sellPrice);
            ba.read(ref this.buyCurrencyType);
            ba.read(ref this.buyPrice);
            ba.read(ref this.compositCount);
            ba.read(ref this.maxUseCount);
            ba.read(ref this.cooldown);
            ba.read(ref this.bagSell);
            ba.read(ref this.bagUse);
            ba.read(ref this.lifeCycle);
            ba.read(ref this.disappear);
            ba.read(ref this.funcPtr);

        }


    }//protoPackageItemInfoResponse

    public class protoPackageListRequest : MsgHead
    {
        public protoPackageListRequest()
        {
            // Sets the MsgType identifier once, so callers only fill in the four payload fields.
            protocol_id = (uint)MsgType.PACKAGE_LIST_REQUEST;
        }

        public uint uin;
        public uint label;
        public uint page;
        public uint getAll;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            // Four uint fields in a fixed order: uin, label, page, getAll.
            packHeader(ba);
            ba.write(this.uin);
            ba.write(this.label);
            ba.write(this.page);
            ba.write(this.getAll);
            packTail(ba);

        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.label);
            ba.read(ref this.page);
            ba.read(ref this.getAll);

        }


    }//protoPackageListRequest

    public class protoPackageListResponse : MsgHead
    {
        /// <summary>
        /// Filled by getData through appends, holding PackageListInfo elements rather than
        /// PackageInfo.
        /// </summary>
        public List<PackageListInfo> packageList = new List<PackageListInfo>();

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public protoPackageListResponse()
        {
        }

        /// <summary>
        /// Parses the given bytes immediately through getData.
        /// </summary>
        public protoPackageListResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            // After the count, each PackageListInfo contributes seven fields: itemId, itemClass,
            // itemName, num, label, url and dispaly. For example, three elements give the count 3
            // followed by 21 field writes.
            uint PackageListSize = 0; { packHeader(ba); PackageListSize = (uint)this.packageList.Count; ba.write(PackageListSize); foreach (var vPackageList in this.packageList) { ba.write(vPackageList.itemId); ba.write(vPackageList.itemClass); ba.write(vPackageList.itemName); ba.write(vPackageList.num); ba.write(vPackageList.label); ba.write(vPackageList.url); ba.write(vPackageList.dispaly); } packTail(ba); };

        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // Reads the count, then for each element reads the same seven fields in the order
            // packData used and appends a new PackageListInfo.
            uint PackageListSize = 0; { getHeader(ba); ba.read(ref PackageListSize); for (uint i = 0; i < PackageListSize; i++) { PackageListInfo vPackageList = new PackageListInfo(); ba.read(ref vPackageList.itemId); ba.read(ref vPackageList.itemClass); ba.read(ref vPackageList.itemName); ba.read(ref vPackageList.num); ba.read(ref vPackageList.label); ba.read(ref vPackageList.url); ba.read(ref vPackageList.dispaly); this.packageList.Add(vPackageList); } };

        }


    }//protoPackageListResponse

    public class protoPauseHeartbeatRequest : MsgHead
    {
        public protoPauseHeartbeatRequest()
        {
            // Fixes the protocol identifier for this request at construction.
            protocol_id = (uint)MsgType.PAUSE_HEARTBEAT_REQUEST;
        }

        public uint uin;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(this.uin);
            packTail(ba);

        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref this.uin);

        }


    }//protoPauseHeartbeatRequest
    /// <summary>
    /// Sync message with five uint fields: uin, fishId, instFishId, cardtype and cardnum.
    /// </summary>
    public class protoPirateshipCardFishSync : MsgHead
    {

        public uint uin;

        public uint fishId;

        public uint instFishId;

        public uint cardtype;

        public uint cardnum;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public protoPirateshipCardFishSync()
        {
        }

        /// <summary>
        /// Decodes the bytes at construction through getData.
        /// </summary>
        public protoPirateshipCardFishSync(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            // Writes the five uints between the header and the tail in declaration order.
            packHeader(ba);
            ba.write(this.uin);
            ba.write(this.fishId);
            ba.write(this.instFishId);
            ba.write(this.cardtype);
            ba.write(this.cardnum);
            packTail(ba);

        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // Reads the five uints in the same order packData wrote them.
            getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.fishId);
            ba.read(ref this.instFishId);
            ba.read(ref this.cardtype);
            ba.read(ref this.cardnum);

        }
    }
}//namespace FishStructs
