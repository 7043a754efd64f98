/*
 * Turns two lists into bytes and back, one after the other: activity titles with four fields each,
 * then activity data with eight fields each. Each list is preceded by its uint count. Each read
 * takes the next value from the buffer with no field markers, so getData must match packData's
 * counts and field order exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FishStructs
{
    public class QueryOperateActivityRespone : MsgHead
    {
        public List<OperateActivityTitle> title_list = new List<OperateActivityTitle>();
        public List<OperateActivityData> data_list = new List<OperateActivityData>();

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write((uint)title_list.Count);
            foreach (var v in title_list)
            {
                ba.write(v.acti_id);
                ba.write(v.title);
                ba.write(v.begin_time);
                ba.write(v.end_time);
            }

            // The second count comes straight after the last title record, so the data list can
            // only be read once every title has been read.
            ba.write((uint)data_list.Count);
            foreach (var v in data_list)
            {
                ba.write(v.acti_id);
                ba.write(v.data_id);
                ba.write(v.note);
                ba.write(v.type);
                ba.write(v.status);
                ba.write(v.complete_value);
                ba.write(v.target_value);
                ba.write(v.reward_id);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            uint len, index;
            getHeader(ba);
            len = 0;
            ba.read(ref len);
            for (index = 0; index < len; index++)
            {
                OperateActivityTitle v = new OperateActivityTitle();
                ba.read(ref v.acti_id);
                ba.read(ref v.title);
                ba.read(ref v.begin_time);
                ba.read(ref v.end_time);
                title_list.Add(v);
            }
            // len is set to 0 again before the second count is read, as it was before the first;
            // the for header restarts index at 0.
            len = 0;
            ba.read(ref len);
            for (index = 0; index < len; index++)
            {
                OperateActivityData data = new OperateActivityData();
                ba.read(ref data.acti_id);
                ba.read(ref data.data_id);
                ba.read(ref data.note);
                ba.read(ref data.type);
                ba.read(ref data.status);
                ba.read(ref data.complete_value);
                ba.read(ref data.target_value);
                ba.read(ref data.reward_id);
                // Like the titles, data records are appended, so an instance that already holds
                // entries keeps them in both lists.
                data_list.Add(data);
            }
        }
    }
}
