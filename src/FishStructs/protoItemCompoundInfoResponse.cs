/*
 * Carries a list of compound recipes, each an item type with three material and count pairs, and
 * converts it to and from a ByteArray. packData writes the header, a uint entry count, the seven
 * fields of each entry and then the tail. getData reads back the same layout, so the two must
 * change together.
 */
namespace FishStructs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class protoItemCompoundInfoResponse : MsgHead
    {
        public List<CompoundInfo> infoList = new List<CompoundInfo>();

        public protoItemCompoundInfoResponse()
        {
        }

        /// <summary>
        /// Decodes the given bytes at construction, so infoList is filled before the caller sees
        /// the object.
        /// </summary>
        public protoItemCompoundInfoResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // The count is written as a uint so getData knows how many seven-field entries follow;
            // an empty list writes just 0.
            ba.write((uint) this.infoList.Count);
            foreach (CompoundInfo item in this.infoList)
            {
                ba.write(item.itemTypeId);
                ba.write(item.Material1);
                ba.write(item.MtrNum1);
                ba.write(item.Material2);
                ba.write(item.MtrNum2);
                ba.write(item.Material3);
                ba.write(item.MtrNum3);
            }
            this.packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            uint num = 0;
            ba.read(ref num);
            for (uint num2 = 0; num2 < num; num2++)
            {
                CompoundInfo info = new CompoundInfo();
                ba.read(ref info.itemTypeId);
                ba.read(ref info.Material1);
                ba.read(ref info.MtrNum1);
                ba.read(ref info.Material2);
                ba.read(ref info.MtrNum2);
                ba.read(ref info.Material3);
                ba.read(ref info.MtrNum3);
                // Entries are appended, so reading into an instance that already holds entries
                // adds to them.
                this.infoList.Add(info);
            }
        }
    }
}
