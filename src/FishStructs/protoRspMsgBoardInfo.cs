/*
 * Sends message board entries as a UInt32 count followed by seven fields per entry: id, uin, nick,
 * face, vip, content and publishTime. getData reads the count, then reads the seven fields of each
 * entry in the same order into a new MsgBoardInfo and appends it to msgBoardInfo. The two
 * per-entry sequences must stay in step; adding a field to only one method shifts every later
 * field and entry.
 */
using System;
using System.Collections.Generic;

namespace FishStructs
{
    public class protoRspMsgBoardInfo : MsgHead //主消息-赌场
    {
        // 留言板消息列表
        public List<MsgBoardInfo> msgBoardInfo = new List<MsgBoardInfo>();
        
        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            // With one entry the stream holds 1 and then the seven fields; with no entries it
            // holds only 0 after the header.
            UInt32 msgBoardInfo_size = (UInt32)msgBoardInfo.Count;
            ba.write(msgBoardInfo_size);
            foreach (var item in msgBoardInfo)
            {
                ba.write(item.id);
                ba.write(item.uin);
                ba.write(item.nick);
                ba.write(item.face);
                ba.write(item.vip);
                ba.write(item.content);
                ba.write(item.publishTime);
            }

            packTail(ba);
        }

        public override void getData(ByteArray ba) 
        {
            getHeader(ba);

            UInt32 msgBoardInfo_size;
            UInt32 index_of_item = 0;
            MsgBoardInfo temp;

            ba.read(out msgBoardInfo_size);
            for (index_of_item = 0; index_of_item < msgBoardInfo_size; ++index_of_item)
            {
                temp = new MsgBoardInfo();

                ba.read(out temp.id);
                ba.read(out temp.uin);
                ba.read(out temp.nick);
                ba.read(out temp.face);
                ba.read(out temp.vip);
                ba.read(out temp.content);
                ba.read(out temp.publishTime);
                // The list is not cleared first, so entries parsed here are added after any that
                // are already present.
                msgBoardInfo.Add(temp);
            }

        }
    }
}
