/*
 * Plain data holders for item gifting and for item replies from the server. ResultInfo carries an
 * int result code shared by the present check, compound, buy and sell replies, each adding its own
 * fields. PresentPropsInfo groups PresentPropsRecordInfo entries under one recordType, and each
 * entry also keeps its own recordType.
 */
using UnityEngine;
using System.Collections.Generic;

namespace QWData
{
    public class PresentPropsCondition
    {
        public uint vip;
        public uint presentLimitEveryTime;//单次上限

        public uint type;
        public uint reverse2;
        public uint level;
        public uint totalRecharge;
    }

    public class ResultInfo
    {
        public int result;
    }

    public class PresentCheckInfo : ResultInfo
    {
        public uint value;
    }

    public class ItemCompoundRequestInfo : ResultInfo
    {
        public uint itemTypeId;
    }

    public class BuyBackpackItemResultInfo : ResultInfo
    {
        public uint itemId;
        public uint num;
    }

    public class SellBackpackItemResultInfo : ResultInfo
    {
        public uint currencyType;
        public uint currencyValue;
    }

    public class TorpedoGiveConfirmPanelModel
    {
        public uint giveUin;
        public string giveNick;
        public uint itemId;
        public uint giveTorpedoCount;
        public uint giveTorpedoValue;
        public string givePropsIcon;
        public uint leftPresentPriceToday;
    }

    public class PresentPropsRecordInfo
    {
        public uint uin;
        public string nick;
        public uint time;
        public int num; //赠送的数量
        public uint itemTypeId; 
        public string param;     //参数
        public PresentRecodeType recordType;
    }

    /// <summary>
    /// One kind of gift record with its entries.
    /// </summary>
    public class PresentPropsInfo
    {
        public PresentRecodeType recordType;
        /// <summary>
        /// Created empty with the object, so records can be appended to a new group without a null
        /// check.
        /// </summary>
        public List<PresentPropsRecordInfo> infoList = new List<PresentPropsRecordInfo>();
    }
}
