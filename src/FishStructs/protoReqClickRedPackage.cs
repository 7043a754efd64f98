/*
 * Red package click message. The fish index and then the click result follow the header, and the
 * tail ends the packed form.
 */
namespace FishStructs
{
	public class protoReqClickRedPackage : MsgHead
	{
		public uint fishIndex;//Required, fish id
		public uint point;//Required, click result
		
		public override void packData ( ByteArray ba )
		{
			packHeader(ba);
			
			ba.write ( fishIndex );
			
			ba.write ( point );
			
			packTail(ba);
		}

		public override void getData ( ByteArray ba )
		{
			getHeader(ba);
			
			ba.read ( ref fishIndex );
			
			ba.read ( ref point );
		}
		
	}
}
