/*
 * Carries a uint result, a sign string and a list of VIP_INFO_EX records, each serialized as
 * nineteen fields in a fixed order after a uint count. packData writes the header, result, sign,
 * count and records, then the tail, and getData mirrors that sequence without a tail step. Records
 * are read purely by position, so any field added to or moved in one loop must change identically
 * in the other.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoVipDictExResponse : MsgHead
	{
		/// <summary>
		/// result and sign come before the list on the wire, so they are decoded before the count.
		/// </summary>
		public uint result;
		public string sign;
		/// <summary>
		/// The list starts empty and getData only appends, so decoding twice into one instance
		/// keeps records from both buffers.
		/// </summary>
		public List<VIP_INFO_EX> vecDictVip = new List<VIP_INFO_EX>();
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			ba.write(sign);
			// With two records, the body after sign is a count of 2 followed by 38 field writes.
			uint count_5 = (uint)vecDictVip.Count;
			ba.write(count_5);
			foreach (VIP_INFO_EX vIP_INFO_EX in vecDictVip)
			{
				ba.write(vIP_INFO_EX.id);
				ba.write(vIP_INFO_EX.level);
				ba.write(vIP_INFO_EX.exp);
				ba.write(vIP_INFO_EX.exp_interval);
				ba.write(vIP_INFO_EX.reward);
				ba.write(vIP_INFO_EX.fish_conversion);
				ba.write(vIP_INFO_EX.conversion_lottery);
				ba.write(vIP_INFO_EX.seven_reward);
				ba.write(vIP_INFO_EX.match_plus);
				ba.write(vIP_INFO_EX.privileges);
				ba.write(vIP_INFO_EX.permutation);
				ba.write(vIP_INFO_EX.seven_describe);
				ba.write(vIP_INFO_EX.signin_plus);
				ba.write(vIP_INFO_EX.oar);
				ba.write(vIP_INFO_EX.oar_times);
				ba.write(vIP_INFO_EX.remittance_times);
				ba.write(vIP_INFO_EX.present_coin_tax);
				ba.write(vIP_INFO_EX.present_limit_daily);
				ba.write(vIP_INFO_EX.present_limit_everytime);
			}
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			// Records are appended to vecDictVip.
			getHeader(ba);
			ba.read(ref result);
			ba.read(ref sign);
			uint val_4 = 0u;
			ba.read(ref val_4);
			// The loop bound comes from the buffer, not from vecDictVip, so entries already in the
			// list do not change how many records are read.
			for (uint i_7 = 0u; i_7 < val_4; i_7++)
			{
				VIP_INFO_EX vIP_INFO_EX = new VIP_INFO_EX();
				ba.read(ref vIP_INFO_EX.id);
				ba.read(ref vIP_INFO_EX.level);
				ba.read(ref vIP_INFO_EX.exp);
				ba.read(ref vIP_INFO_EX.exp_interval);
				ba.read(ref vIP_INFO_EX.reward);
				ba.read(ref vIP_INFO_EX.fish_conversion);
				ba.read(ref vIP_INFO_EX.conversion_lottery);
				ba.read(ref vIP_INFO_EX.seven_reward);
				ba.read(ref vIP_INFO_EX.match_plus);
				ba.read(ref vIP_INFO_EX.privileges);
				ba.read(ref vIP_INFO_EX.permutation);
				ba.read(ref vIP_INFO_EX.seven_describe);
				ba.read(ref vIP_INFO_EX.signin_plus);
				ba.read(ref vIP_INFO_EX.oar);
				ba.read(ref vIP_INFO_EX.oar_times);
				ba.read(ref vIP_INFO_EX.remittance_times);
				ba.read(ref vIP_INFO_EX.present_coin_tax);
				ba.read(ref vIP_INFO_EX.present_limit_daily);
				ba.read(ref vIP_INFO_EX.present_limit_everytime);
				vecDictVip.Add(vIP_INFO_EX);
			}
		}
	}
}
