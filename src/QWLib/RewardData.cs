/*
 * Holds one reward entry, built either from a config row or from a server struct. It parses
 * ';'-separated rankings and item sets, then turns currency counts and "id:amount" item strings
 * into a list of RewardItem. The first entry of that list is kept for single-reward display. The
 * copy constructor shares the lists instead of rebuilding them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace QWLib
{
    public partial class RewardData
    {
        public enum RewardType
        {
            Unknown = 0,
            Diamond = 1,    //1: 钻石
            Coin = 2,   //2: 金币
            Ticket = 3, //3: 奖券
            Trumpet = 4,
            Item = 5,
        }

        /// <summary>
        /// A new RewardItem has type Unknown and amount 0, which is what rewardItem holds when
        /// nothing is granted.
        /// </summary>
        public class RewardItem
        {
            public RewardType type;
            public int amount;  
            public uint itemId;
            public string atlas;

            /// <summary>
            /// Only the three currencies map to a sprite name; Item, Trumpet and Unknown give an
            /// empty string.
            /// </summary>
            public string resName //资源名称
            {
                get
                {
                    switch (type)
                    {
                        case RewardType.Unknown:
                            return string.Empty;
                        case RewardType.Diamond:
                            return "money1";
                        case RewardType.Coin:
                            return "gold5";
                        case RewardType.Ticket:
                            return "Lottery";
                        case RewardType.Trumpet:
                            return string.Empty;
                       default:
                            return string.Empty;
                    }
                }

            }

            /// <summary>
            /// Currency and Trumpet names come from LanguageManager text ids; Item and Unknown give
            /// an empty string.
            /// </summary>
            public string name
            {
                get
                {
                    switch (type)
                    {
                        case RewardType.Unknown:
                            return string.Empty;
                        case RewardType.Diamond:
                            return LanguageManager.getValueEx(2048);
                        case RewardType.Coin:
                            return LanguageManager.getValueEx(2047);
                        case RewardType.Ticket:
                            return LanguageManager.getValueEx(2049);
                        case RewardType.Trumpet:
                            return LanguageManager.getValueEx(2130);
                        default:
                            return string.Empty;
                    }
                }
            }
        }

        public int ID;
        public int roomID;
        public List<int> rank;
        public List<string> items; //道具集合
        public int ticket; //奖券
        public int gold; //金币
        public int diamond; //钻石

        public List<RewardItem> rewardItems;    //奖励各项
        public RewardItem rewardItem;  //页面显示单个奖励

        /// <summary>
        /// All fields read by makeRewardItems, and the empty rewardItems list, must be set before
        /// it is called.
        /// </summary>
        public RewardData(LanvoVex.tDictReward config)
        {
            ID = config.REWARD_ID;
            roomID = config.ROOM_ID;
            rank = getRewardRankList(config.RANKINGS);
            items = getRewardItemList(config.ITEM_SETS);
            ticket = config.TICKET_NUM;
            gold = config.COIN_NUM;
            diamond = config.DIAMOND_NUM;
            rewardItems = new List<RewardItem>();
            makeRewardItems();
        }

        public RewardData(FishStructs.DictReward reward)
        {
            // Server values are cast to int before use, the same as the config constructor's int
            // fields.
            ID = (int)reward.reward_id;
            roomID = (int)reward.room_id;
            rank = getRewardRankList(reward.rankings);
            items = getRewardItemList(reward.item_sets);
            ticket = (int)reward.ticket_num;
            gold = (int)reward.coin_num;
            diamond = (int)reward.diamond_num;
            rewardItems = new List<RewardItem>();
            makeRewardItems();
        }

        /// <summary>
        /// Copy that shares the lists of the original; callers change only the currency amounts.
        /// </summary>
        public RewardData(RewardData other)
        {
            ID = other.ID;
            roomID = other.roomID;
            rank = other.rank;
            items = other.items;
            ticket = other.ticket;
            gold = other.gold;
            diamond = other.diamond;
            // makeRewardItems is not run here, so the shared item list keeps the original amounts
            // even if ticket, gold or diamond are changed on the copy.
            rewardItems = other.rewardItems;
            rewardItem = other.rewardItem;
        }

        /// <summary>
        /// For example, "1;2;3" gives [1,2,3], while null or empty gives an empty list. int.Parse
        /// throws on any non-numeric piece, including the empty piece left by a trailing ';'.
        /// </summary>
        public List<int> getRewardRankList(string rankings)
        {
            var list = new List<int>();
            if (string.IsNullOrEmpty(rankings)) return list;
            var array = rankings.Split(';');
            foreach (var temp in array)
            {
                list.Add(int.Parse(temp));
            }
            return list;
        }

        /// <summary>
        /// For example, "1001:2;1002:5" gives ["1001:2","1002:5"]; pieces stay unparsed until
        /// makeRewardItems.
        /// </summary>
        public List<string> getRewardItemList(string item_sets)
        {
            var list = new List<string>();
            if (string.IsNullOrEmpty(item_sets)) return list;
            var array = item_sets.Split(';');
            foreach (var temp in array)
            {
                list.Add(temp);
            }
            return list;
        }

        void makeRewardItems()
        {

            // Entries are added in the order diamond, coin, ticket, then items; a currency amount
            // of zero or less adds nothing.
            if (diamond > 0)
            {
                // Diamond
                var dia = new RewardItem();
                dia.type = RewardType.Diamond;
                dia.amount = diamond;
                rewardItems.Add(dia);
            }

            if (gold > 0)
            {
                var coin = new RewardItem();
                coin.type = RewardType.Coin;
                coin.amount = gold;
                rewardItems.Add(coin);
            }
            if (ticket > 0)
            {
                var tick = new RewardItem();
                tick.type = RewardType.Ticket;
                tick.amount = ticket;
                rewardItems.Add(tick);
            }
            if (items != null && items.Count > 0)
            {
                foreach (var item in items)
                {
                    var temp = item.Split(':');
                    // "1001:2" becomes item 1001 with amount 2. Entries without exactly one ':'
                    // are skipped, but non-numeric parts still make the Parse calls throw.
                    if (temp.Length == 2)
                    {
                        var itemID = UInt32.Parse(temp[0]);
                        var amount = int.Parse(temp[1]);
                        var reward = new RewardItem();
                        reward.type = RewardType.Item;
                        reward.itemId = itemID;
                        reward.amount = amount;
                        rewardItems.Add(reward);
                    }
                }
            }


            // Diamond wins the display slot whenever it is present. Otherwise the slot holds an
            // empty Unknown item rather than null.
            if (rewardItems.Count>0)
            {
                rewardItem = rewardItems[0];
            }
            else
            {
                rewardItem = new RewardItem();
            }
        }
    }
}
