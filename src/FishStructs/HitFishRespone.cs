/*
 * Encodes and decodes a hit-result message after the MsgHead header: uin, a total score, gunid,
 * then a counted list of per-fish results. packData and getData must keep the same field order,
 * because the stream carries only the values, not field names.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FishStructs
{
    public class HitFishRespone:MsgHead
    {
        public uint uin;
        public uint score;
        public uint gunid;
        public List<FishHitData> fishdata = new List<FishHitData>();
        public HitFishRespone()
        {
        }

        public HitFishRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData( ByteArray ba)
        {
            packHeader (ba);
            ba.write (uin);
            ba.write (score);
            ba.write (gunid);
            // For three hits this writes 3, then three fishid/score pairs, which the loop in
            // getData reads back in that order.
            uint len = (uint)fishdata.Count;
            ba.write (len);
            foreach (var data in fishdata) {
                ba.write (data.fishid);
                ba.write (data.score);
            }
            packTail (ba);
        }
        public override void getData( ByteArray ba)
        {
            getHeader (ba);
            ba.read (ref uin);
            ba.read (ref score);
            ba.read (ref gunid);
            uint len = 0;
            ba.read (ref len);
            // Entries are appended, so running getData again on the same instance adds to the list
            // it already holds.
            for (uint i = 0; i < len; ++i) {
                var hitdata  = new FishHitData ();
                ba.read (ref hitdata.fishid);
                ba.read (ref hitdata.score);
                fishdata.Add (hitdata);
            }
        }
    }
}
