/*
 * Request carrying a uin and a roomFlag value between the header and tail. getData reads them
 * right after the header in the same order packData writes them, uin first.
 */
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public class protoChallengeListRequest : MsgHead
    { 
       public uint uin;
       public uint roomFlag; //渔场所在的Flag
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba )
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomFlag);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out uin);
            ba.read(out roomFlag);
        }
            }
}
