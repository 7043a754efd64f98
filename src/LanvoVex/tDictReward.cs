/*
 * Holds one reward row read from JSON. init copies each keyed value into a private field, and the
 * read-only properties expose those fields afterwards, so the values are only meaningful once init
 * has run on the row's JsonData.
 */
using UnityEngine;
using System.ComponentModel;
using LitJson;

namespace LanvoVex
{
    public class tDictReward : tDictBase
    {
        /// <summary>
        /// Each member's name doubles as its JSON key, because init passes the member's ToString().
        /// Renaming a member changes the key it reads; init never uses the Description text.
        /// </summary>
        public enum ItemDefine
        {
            [Description("REWARD_ID")] REWARD_ID,	// 索引键
            [Description("ROOM_ID")] ROOM_ID,	// 类型ID
            [Description("RANKINGS")] RANKINGS,	// 根据排名得到的奖励
            [Description("ITEM_SETS")] ITEM_SETS,	// 根据车漆得到的奖励
            [Description("TICKET_NUM")] TICKET_NUM,	// 奖券数目
            [Description("COIN_NUM")] COIN_NUM,	// 金币数目
            [Description("DIAMOND_NUM")] DIAMOND_NUM,	// 钻石数目
            [Description("BILLPIECE")] BILLPIECE,	// 账单签数目
        }

        private int _REWARD_ID;
        public int REWARD_ID { get { return _REWARD_ID; } }

        private int _ROOM_ID;
        public int ROOM_ID { get { return _ROOM_ID; } }

        /// <summary>
        /// RANKINGS and ITEM_SETS are kept as raw strings, and this class does not parse them
        /// further.
        /// </summary>
        private string _RANKINGS;
        public string RANKINGS { get { return _RANKINGS; } }

        private string _ITEM_SETS;
        public string ITEM_SETS { get { return _ITEM_SETS; } }

        private int _TICKET_NUM;
        public int TICKET_NUM { get { return _TICKET_NUM; } }

        private int _COIN_NUM;
        public int COIN_NUM { get { return _COIN_NUM; } }

        private int _DIAMOND_NUM;
        public int DIAMOND_NUM { get { return _DIAMOND_NUM; } }

        private int _BILLPIECE;
        public int BILLPIECE { get { return _BILLPIECE; } }

        #region 重写基类方法
        /// <summary>
        /// Fills every field through one CParseJsonData.getJsonData call per key. How a missing or
        /// mistyped key is handled depends on that helper.
        /// </summary>
        public override void init(JsonData data)
        {
            CParseJsonData.getJsonData(data, ItemDefine.REWARD_ID.ToString(), out _REWARD_ID);
            CParseJsonData.getJsonData(data, ItemDefine.ROOM_ID.ToString(), out _ROOM_ID);
            CParseJsonData.getJsonData(data, ItemDefine.RANKINGS.ToString(), out _RANKINGS);
            CParseJsonData.getJsonData(data, ItemDefine.ITEM_SETS.ToString(), out _ITEM_SETS);
            CParseJsonData.getJsonData(data, ItemDefine.TICKET_NUM.ToString(), out _TICKET_NUM);
            CParseJsonData.getJsonData(data, ItemDefine.COIN_NUM.ToString(), out _COIN_NUM);
            CParseJsonData.getJsonData(data, ItemDefine.DIAMOND_NUM.ToString(), out _DIAMOND_NUM);
            CParseJsonData.getJsonData(data, ItemDefine.BILLPIECE.ToString(), out _BILLPIECE);
        }
        #endregion 重写基类方法
    }
}
