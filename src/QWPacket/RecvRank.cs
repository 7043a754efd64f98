/*
 * Decodes the wealth ranking response, loads it into the DataRankV2 singleton, then announces it
 * with an event. Only type 1 is accepted; any other type leaves the list empty, raises no event
 * and returns false. normalList entries become ranked rows, and specialList carries the player's
 * own figures in reused fields.
 */
using FishStructs;
using QWData;
using QWLib;
using System;

namespace QWPacket
{
    public class RecvRank : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            base.OnRecv();
            protoWealthRankResponseV2 recvData = new protoWealthRankResponseV2(msgdata);
            // The list is emptied before the type check, so a rejected response also clears what
            // was shown.
            DataRankV2.Instance.RankInfoList.Clear();
            if (recvData.type == 1)
            {
                Int32 index = 0;
                foreach (var rankItem in recvData.normalList)
                {
                    // 更新排名信息
                    var rankInfo = InitWealthRankCellInfoV2(rankItem);
                    // Ranks follow the order the server sent, starting at 1.
                    rankInfo.rank = index + 1;
                    DataRankV2.Instance.RankInfoList.Add(rankInfo);
                    index++;
                }
                // If specialList has several entries, the last one's values win.
                foreach (var rankItem in recvData.specialList)
                {
                    // 更新排名信息
                    if (!rankItem.nick.IsNullOrEmpty())
                    {
                        UInt32 myrank;
                        // The player's rank arrives as text in nick; an empty or non-numeric value
                        // is stored as 0.
                        if (UInt32.TryParse(rankItem.nick, out myrank))
                        {
                            DataRankV2.Instance.MyRank = myrank;
                        }
                        else
                        {
                            DataRankV2.Instance.MyRank = 0;
                        }
                    }
                    else
                    {
                        DataRankV2.Instance.MyRank = 0;
                    }
                    DataRankV2.Instance.MyActiveValue = (UInt32)rankItem.wealth;
                    // Fields are reused here: uin holds the refresh time and vip the number of
                    // rows shown singly before pairing starts.
                    DataRankV2.Instance.RefreshTime = rankItem.uin;
                    DataRankV2.Instance.DisplayNumber = rankItem.vip;
                }
            }
            else
            {
                return false;
            }

            EventSystem.SendEvent(Event_RankV2.RecvRankDetial, null);

            return true;
        }

        // 根据协议获取排行信息
        private RankInfoModel InitWealthRankCellInfoV2(WealthRankInfo rankItem)
        {
            RankInfoModel rankInfo = new RankInfoModel();
            rankInfo.uin = (int)rankItem.uin;
            rankInfo.name = rankItem.nick;
            rankInfo.headName = rankItem.pic;
            rankInfo.vipLevel = (int)rankItem.vip;
            rankInfo.signature = rankItem.signature;
            rankInfo.score = (long)rankItem.wealth;
            // An empty avatar name is replaced by the value LanguageManager returns for key 2133.
            if (rankInfo.headName.IsNullOrEmpty())
            {
                rankInfo.headName = LanguageManager.getValueEx(2133);
            }

            return rankInfo;
        }
    }
}
