/*
 * Carries an authorization reply as eight fields between a message header and tail. packData
 * writes them in declaration order and getData reads them back in that exact order, so any field
 * that is added or moved must change both methods the same way.
 */
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public class protoAuthorizeResp : MsgHead
    {  
        public int errcode;
        public uint uin;
        public string nick;
        public string note;
        public int newuser;
        public string channel;
        public uint source;
        public uint version;
        public protoAuthorizeResp()
        {
        }

        /// <summary>
        /// Wraps the raw bytes in a ByteArray and decodes them straight away, so the object is
        /// already filled when construction ends.
        /// </summary>
        public protoAuthorizeResp(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba )
        {
            packHeader(ba);
            ba.write(errcode);
            ba.write(uin);
            ba.write(nick);
            ba.write(note);
            ba.write(newuser);
            ba.write(channel);
            ba.write(source);
            ba.write(version);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out errcode);
            ba.read(out uin);
            ba.read(out nick);
            ba.read(out note);
            ba.read(out newuser);
            ba.read(out channel);
            ba.read(out source);
            ba.read(out version);
        }
            }
}
