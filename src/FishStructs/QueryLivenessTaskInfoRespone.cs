/*
 * Turns a list of task records into bytes and back. After a uint count, each record is written and
 * read as four fields: task_id, status, complete_value and remaining_time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FishStructs
{
    public class QueryLivenessTaskInfoRespone : MsgHead
    {
        public List<TaskInfo> task_list = new List<TaskInfo>();


        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write((uint)task_list.Count);
            foreach (var v in task_list)
            {
                ba.write(v.task_id);
                ba.write(v.status);
                ba.write(v.complete_value);
                ba.write(v.remaining_time);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            uint len, index;
            getHeader(ba);
            len = 0;
            // len is the record count that packData writes first; a count of 0 reads no records
            // and leaves task_list unchanged.
            ba.read(ref len);
            for (index = 0; index < len; index++)
            {
                TaskInfo v = new TaskInfo();
                ba.read(ref v.task_id);
                ba.read(ref v.status);
                ba.read(ref v.complete_value);
                ba.read(ref v.remaining_time);
                // New tasks are appended, so parsing into an instance that already holds tasks
                // keeps the old entries.
                task_list.Add(v);
            }
        }
    }
}
