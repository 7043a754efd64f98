namespace FishStructs
{
	/// <summary>
	/// Clears the bets for one room; the body is only the room id.
	/// </summary>
	public class protoReqClearBetting : MsgHead
	{
		public uint room;//Required, room id( k - GUILLOCHE / NORMAL / EXCLUSIVE / SENIOR

		public override void packData ( ByteArray ba )
		{
			packHeader ( ba );
				
			ba.write ( room );

			packTail(ba);
		}
		public override void getData ( ByteArray ba )
		{
			getHeader(ba);

			ba.read(ref room);
        }
	}
}
