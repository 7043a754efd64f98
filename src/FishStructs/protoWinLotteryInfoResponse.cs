/*
 * Packs a list of strings as a uint count followed by each string through ByteArray's string
 * writer, then the tail. getData reads the count and that many strings back into
 * vecWinLotteryInfo.
 */
using System.Collections.Generic;

namespace FishStructs
{
    // 抽奖的时候下发客户端中奖信息 不带接受信息
    public class protoWinLotteryInfoResponse : MsgHead
    {
        public List<string> vecWinLotteryInfo = new List<string>();

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            uint listBorn = (uint)vecWinLotteryInfo.Count;
            ba.write(listBorn);
            foreach (var item in vecWinLotteryInfo)
            {
                ba.write(item);
            }

            packTail(ba);
        }
        
        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            uint listNum = 0;
            ba.read(ref listNum);
            // Each read starts from an empty string and adds whatever ByteArray yields, and
            // entries are appended to the existing list.
            for (uint listIndex = 0; listIndex < listNum; listIndex++)
            {
                string item = string.Empty;
                ba.read(ref item);
                vecWinLotteryInfo.Add(item);
            }
        }
    }
}
