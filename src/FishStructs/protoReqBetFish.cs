/*
 * Fish bet request with one type value, packed between the header and the tail and read back after
 * the header.
 */
namespace FishStructs
{
	public class protoReqBetFish : MsgHead
	{
		public uint type;//0 normal fish
		
		public override void packData ( ByteArray ba )
		{
			packHeader(ba);
			
			ba.write ( type );
			
			packTail(ba);
		}

		public override void getData ( ByteArray ba )
		{
			getHeader(ba);
			
			ba.read ( ref type );
		}
		
	}
}
