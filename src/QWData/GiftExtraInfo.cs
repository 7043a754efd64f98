/*
 * Turns a gift string of semicolon-separated entries into GiftExtraInfo objects:
 * AnalyticGiftExtraInfoList splits on ';' and hands each piece to CreateGiftExtraInfo, which reads
 * either "type:num" or "type:itemTypeID|num" and drops pieces that have no colon.
 */
using UnityEngine;
using System.Collections.Generic;
namespace QWData
{
    public class GiftExtraInfo
    {
        public int num;
        public int type;
        public int itemTypeID;//在使用于vip礼包时type = vip类型(0体力,1次数,2经验,3物品 )时，才会用到具体的itemtypeid和num同时存在

        /// <summary>
        /// Returns null when the piece has no ':', for example the empty piece left by a trailing
        /// ';'. Text after a second ':' is ignored, and a non-numeric part makes int.Parse throw.
        /// </summary>
        private static GiftExtraInfo CreateGiftExtraInfo(object gift)
        {
            GiftExtraInfo giftExtraInfo;
            string[] result = ((string)gift).Split(':');
            if (result.Length > 1)
            {
                giftExtraInfo = new GiftExtraInfo();
                giftExtraInfo.type = int.Parse(result[0]);
                // For example, "3:1001|5" gives type 3, itemTypeID 1001 and num 5, while "0:20"
                // gives type 0 and num 20, with itemTypeID left at 0.
                if (result[1].Contains("|"))
                {
                    string[] numtypids = result[1].Split('|');
                    if (numtypids.Length > 1)
                    {
                        giftExtraInfo.itemTypeID = int.Parse(numtypids[0]);
                        giftExtraInfo.num = int.Parse(numtypids[1]);
                    }
                }
                else
                {
                    giftExtraInfo.num = int.Parse(result[1]);
                }
            }else
            {
                giftExtraInfo = null;
            }
            return giftExtraInfo;
        }


        public static List<GiftExtraInfo> AnalyticGiftExtraInfoList(string giftExtra)
        {
            List<GiftExtraInfo> giftExtraInfoList = new List<GiftExtraInfo>();
            foreach (string str in giftExtra.Split(';'))
            {
                GiftExtraInfo giftExtraInfo = CreateGiftExtraInfo(str);
                if(giftExtraInfo!=null)
                    giftExtraInfoList.Add(giftExtraInfo);
            }
            return giftExtraInfoList;
        }
    }
}
