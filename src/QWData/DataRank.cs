/*
 * Holds the ranking list and the player's own rank figures that the receive handler fills, and
 * turns the stored list into display rows. Rows past DisplayNumber are paired two to a row by
 * attaching the next entry as secondPlayerRankInfo.
 */
using System.Collections.Generic;

namespace QWData
{
    public class RankInfoModel
    {
        public int rank;                 // 排名
        public int uin;                  // uin
        public string name;              // 昵称
        public string headName;          // 头像
        public long score;               // 分数
        public int vipLevel;             // vip
        public string signature;         // 个性签名
        /// <summary>
        /// Set only by GetContentRankList, on entries at or past DisplayNumber.
        /// </summary>
        public RankInfoModel secondPlayerRankInfo;     // 第二个玩家的信息
    }

    public class DataRankV2 : DataModule<DataRankV2>
    {
        public List<RankInfoModel> RankInfoList
        {
            get { return _rankInfoList; }
        }

        public uint RefreshTime { get; set; }           // 刷新时间
        public uint DisplayNumber { get; set; }         // 显示条数
        public uint MyActiveValue { get; set; }         // 我的活跃度
        public uint MyRank { get; set; }                // 我的排名

        public override void Init()
        {
            base.Init();
        }

        public override void OnLogin()
        {
            base.OnLogin();
            
        }

        // 清除
        public override void Clear()
        {
            base.Clear();
            _rankInfoList.Clear();
            MyRank = 0;
        }

        // 获取具体分页RankInfoList
        public List<RankInfoModel> GetContentRankList()
        {
            List<RankInfoModel> rankInfoList = new List<RankInfoModel>();
            for(int i = 0; i < _rankInfoList.Count; i++ )
            {
                RankInfoModel rankInfo = new RankInfoModel();
                // The row is the stored entry itself, so secondPlayerRankInfo is written onto the
                // list element and stays there for later calls.
                rankInfo = _rankInfoList[i];
                // Example: with DisplayNumber 3 and six entries, indices 0 to 2 each make a row,
                // index 3 takes index 4 as its partner, and index 5 stands alone, giving five
                // rows.
                if(i >= DisplayNumber)
                {
                    // Advancing i here, plus the loop's own step, skips the partner so it is not
                    // added again as its own row.
                    i++;
                    if( i < _rankInfoList.Count && !_rankInfoList[i].IsNullOrDestroyed())
                    {
                        rankInfo.secondPlayerRankInfo = _rankInfoList[i];
                    }
                }
                rankInfoList.Add(rankInfo);
            }
            return rankInfoList;
        }

        private List<RankInfoModel> _rankInfoList = new List<RankInfoModel> ();        // 排名信息
    }
}
