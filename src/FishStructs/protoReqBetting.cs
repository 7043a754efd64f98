/*
 * Betting request for one room. After the header it writes the room, then the number of bets as a
 * uint, then animal, color and chip for each bet, then the tail.
 */
using System.Collections.Generic;

namespace FishStructs
{
	public class protoReqBetting : MsgHead
	{
		public uint room;//Required, room id( k - GUILLOCHE / NORMAL / EXCLUSIVE / SENIOR

        public List<UserBettingInfo> bettingInfo = new List<UserBettingInfo>();//Required

		
        public override void packData(ByteArray ba)
        {
			packHeader(ba);


            ba.write(room);


            uint cnt = (uint)bettingInfo.Count;
            ba.write(cnt);

            foreach ( var item in bettingInfo )
            {
				ba.write ( item.animal );
				ba.write ( item.color );
				ba.write ( item.chip );
			}
			
			packTail(ba);
		}

		public override void getData ( ByteArray ba )
		{
			getHeader ( ba );


			ba.read ( ref room );


			uint cnt = 0;
			ba.read ( ref cnt );

			// Reads as many entries as the count gives and appends them to bettingInfo without
			// clearing it first. With a count of 0 the list is left as it was.
			for ( uint i = 0; i < cnt; i++ ) 
			{
					UserBettingInfo _st =new UserBettingInfo ();

					ba.read ( ref _st.animal );

					ba.read ( ref _st.color );

					ba.read ( ref _st.chip );

					
				bettingInfo.Add ( _st );
			}

		}
	}
}
