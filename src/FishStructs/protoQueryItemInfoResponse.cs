/*
 * Response holding one item's details as thirteen fields, a mix of uints and strings, that follow
 * the common header. packData writes them in declaration order between packHeader and packTail.
 * getData reads them back in that same order, and the field's type picks each read overload.
 */
namespace FishStructs
{
    public class protoQueryItemInfoResponse:MsgHead
    {
        public uint itemTypeId;

        public string itemName;

        public uint itemClass;

        public string pngUrl;

        public string itemDesc;

        public uint buyPrice;

        public uint buyCurrencyType;

        public uint sellPrice;

        public uint sellCurrencyType;

        /// <summary>
        /// reverse1 and reverse2 are uints while reverse3 and reverse4 are strings; changing a type
        /// changes which write and read overloads run on both sides.
        /// </summary>
        public uint reverse1;

        public uint reverse2;

        public string reverse3;

        public string reverse4;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.itemTypeId);
            ba.write(this.itemName);
            ba.write(this.itemClass);
            ba.write(this.pngUrl);
            ba.write(this.itemDesc);
            ba.write(this.buyPrice);
            ba.write(this.buyCurrencyType);
            ba.write(this.sellPrice);
            ba.write(this.sellCurrencyType);
            ba.write(this.reverse1);
            ba.write(this.reverse2);
            ba.write(this.reverse3);
            ba.write(this.reverse4);
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            // A field added here must also be added to packData at the same position, or every
            // value after it is read from the wrong place.
            ba.read(ref itemTypeId);
            ba.read(ref itemName);
            ba.read(ref itemClass);
            ba.read(ref pngUrl);
            ba.read(ref this.itemDesc);
            ba.read(ref buyPrice);
            ba.read(ref buyCurrencyType);
            ba.read(ref sellPrice);
            ba.read(ref sellCurrencyType);
            ba.read(ref reverse1);
            ba.read(ref reverse2);
            ba.read(ref reverse3);
            ba.read(ref reverse4);
        }
    }
}
