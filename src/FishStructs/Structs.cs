/*
 * Holds only plain data classes, each with public mutable fields and no constructors, methods or
 * checks. Code that builds them sets fields one by one. Code that reads them must handle the
 * language defaults: 0 for numeric fields and null for string fields. FishingRoomInfo and
 * BottleRecordInfo are the only classes that own collections, and the using directive is needed
 * just for their List<T> fields. Suffixed variants such as V1, V2, Ex and Vip are unrelated types
 * with no inheritance, so converting between them means copying field by field.
 */
using System.Collections.Generic;

namespace FishStructs
{
    /// <summary>
    /// Each room carries a list of limits.
    /// </summary>
    public class FishingRoomInfo
    {
        public uint roomId;
        public string roomName;
        /// <summary>
        /// Each new FishingRoomInfo gets its own empty list, so reading it needs no null check
        /// unless some code later assigns null. Because the field is public, callers can also
        /// replace the whole list, not only add to it.
        /// </summary>
        public List<LimitData> limit = new List<LimitData>();
    }

    /// <summary>
    /// minNum and maxNum are independent fields. Nothing enforces minNum &lt;= maxNum, so code that
    /// treats them as a range has to check the order itself.
    /// </summary>
    public class LimitData
    {
        public uint type;
        public uint itemId;
        public uint minNum;
        public uint maxNum;
        public uint consumeNum;
    }

    public class FishHitData
    {
        public uint fishid;
        public uint score;
    }

    /// <summary>
    /// Shares only fishid with FishHitData and replaces score with itemTypeId and num. A
    /// FishHitData value can't be used where this type is expected.
    /// </summary>
    public class FishHitDataV1
    {
        public uint fishid;
        public uint itemTypeId;
        public uint num;
    }

    public class FishData
    {
        public uint fishid;
    }


    public class FisherData
    {
        public uint uin;
        public string name;
        public uint seatid;
        public uint fishingRod;
    }

    public class GameUserData
    {
        public uint uin;
        public string name;
        public uint seatid;
        public uint bullet;
        /// <summary>
        /// gunid is a byte, so it holds 0 to 255. Assigning a uint to it needs an explicit cast,
        /// and in an unchecked context that keeps only the low eight bits, so 300 becomes 44.
        /// </summary>
        public byte gunid;
        public uint score;
    }

    public class FishingRodData
    {
        public uint fishingRodId;
        public uint durability;
        public uint price;
    }

    public class PkgInfo
    {
        public uint item_id;
        public uint item_typeid;
        public uint num;
    }

    /// <summary>
    /// The eight string parameters all start as null, and nothing records how many of them are
    /// filled in.
    /// </summary>
    public class COMMON_INFO
    {
        public uint id;
        public string param1;
        public string param2;
        public string param3;
        public string param4;
        public string param5;
        public string param6;
        public string param7;
        public string param8;
    }

    public class NewbeeLoginInfo
    {
        public uint day;
        /// <summary>
        /// The two reward and status pairs are separate numbered fields rather than a collection,
        /// so supporting a third pair would mean adding fields.
        /// </summary>
        public uint rewardId1;
        public uint status1;
        public uint rewardId2;
        public uint status2;
        public uint rechargeNum;
    }

    public class OperateActivityData
    {
        public uint acti_id;
        public uint data_id;
        public string note;
        public uint type;
        public uint status;
        /// <summary>
        /// complete_value and target_value are strings. Comparing them as text gives the wrong
        /// order for numbers: string.CompareOrdinal("9", "10") is positive. Progress checks must
        /// parse both values first and deal with text that fails to parse.
        /// </summary>
        public string complete_value;
        public string target_value;
        public uint reward_id;
    }

    public class OpActivityInfo
    {
        public uint acti_id;
        public uint type;
        public uint opType;
        public string title;
        public uint priority;
        public uint status;
        public uint enter;
    }

    public class OperateActivityTitle
    {
        public uint acti_id;
        public string title;
        /// <summary>
        /// begin_time and end_time are unsigned numbers, and nothing ensures that begin_time is not
        /// after end_time.
        /// </summary>
        public uint begin_time;
        public uint end_time;
    }

    public class OperateActivityResult
    {
        public uint do_id;
        public uint do_time;
        public uint status;
        public string note;
        public uint rewardid;
    }

    public class OperateActivityDataEx
    {
        public uint acti_id;
        /// <summary>
        /// postion is spelled this way, and any code that reads or writes the field has to use this
        /// exact name.
        /// </summary>
        public uint postion;
        public string note;
        public uint status;
        public string complete_value;
        public string target_value;
        public uint rewardid;
    }

    public class SigninExtraRewardInfo
    {
        public uint day;
        public uint rewardId;
        public uint status;
    }

    public class SevenDaysRechargeInfo
    {
        public uint day;
        public uint status;
        public uint costType;
        public uint cost;
        public string url;
        public uint rechargeId;
    }

    public class RECHARGE_ITEM
    {
        public uint recharge_id;
        public string name;
        public uint name_key;
        public uint pos;
        public string icon;
        public uint type;
        public uint label;
        public uint rmb;
        public uint money;
        /// <summary>
        /// gift_daily and gift_extra are plain strings, so any structure inside them has to be
        /// parsed by whoever reads them.
        /// </summary>
        public string gift_daily;
        public string gift_extra;
        public uint vip;
        public uint discount;
        public uint num;
    }

    public class RechargeInfo
    {
        public uint recharge_id;
        /// <summary>
        /// buy_num and limit_num are not linked. In unchecked uint arithmetic, limit_num - buy_num
        /// wraps around when buy_num is larger: 3 - 5 gives 4294967294, not -2.
        /// </summary>
        public uint buy_num;
        public uint limit_num;
        public uint buy_flag;
    }

    public class FishJackpotInfo
    {
        public uint fishId;
        public uint num;
        public uint coin;
    }

    public class FunctionInfo
    {
        public uint id;
        /// <summary>
        /// status is a byte, unlike the uint status fields in most other classes here.
        /// </summary>
        public byte status;
    }

    //*-------- socket协议 ------------*//

    public class MATCH_FISH_INFO
    {
        public uint nFishId;
        public uint nNumber;
    }

    public class FISH_MATCH
    {
        public string MatchId;
        public uint nCost;	// 消耗奖券数
        public uint nSocre;		// 获得积分
        /// <summary>
        /// nGain is a signed int while nCost and nSocre are unsigned, so only nGain can be
        /// negative. Mixing them in C# arithmetic promotes to long, so nGain + nCost is a long.
        /// </summary>
        public int nGain;		// 获得奖券数

        public uint nEnterRoom;	// 本次比赛进入的渔场
        public uint nOutRoom;	// 本次比赛可以打进的渔场
    }

    public class FISH_MATCH_V2
    {
        public string MatchId;
        /// <summary>
        /// Uses the same layout as FISH_MATCH but with 64-bit fields. Copying a V2 value into
        /// FISH_MATCH needs explicit casts, and those drop the high bits of anything above
        /// uint.MaxValue.
        /// </summary>
        public ulong nCost;	// 消耗奖券数
        public ulong nSocre;		// 获得积分
        public long nGain;		// 获得奖券数

        public uint nEnterRoom;	// 本次比赛进入的渔场
        public uint nOutRoom;	// 本次比赛可以打进的渔场
    }

    public class NoticeData
    {
        public uint level;
        public string title;
        public string note;
        public string time;
    }

    public class PVPresultInfo
    {
        public uint uin;
        public uint vip;
        public uint fees;
        public uint role;
        public uint moraWhat;
        public uint betting;
        /// <summary>
        /// isWinner is a uint rather than a bool. Nothing limits it to 0 and 1, so readers decide
        /// which values count.
        /// </summary>
        public uint isWinner;
        public uint gainCoin;
        public uint loseCoin;
        public uint losePoint;
        public string nickname;
        public string headPortrait;
    }

    public class DictReward
    {
        public uint reward_id;

        public uint room_id;

        /// <summary>
        /// rankings and item_sets are single strings, so any list or range they encode has to be
        /// parsed by the reader.
        /// </summary>
        public string rankings;

        public string item_sets;

        public uint ticket_num;

        public uint coin_num;

        public uint diamond_num;

        public uint billpiece;
    }

    public class BottleItemInfo
    {
        public uint type;
        public uint id;
        /// <summary>
        /// num is a signed 64-bit long here, while most counts in this namespace are uint.
        /// </summary>
        public long num;
    }

    public class BottleRecordInfo
    {
        public uint uin;
        public string nick;
        public long time;
        public string id;
        /// <summary>
        /// Each BottleRecordInfo starts with its own empty item list, so adding items to one record
        /// never affects another.
        /// </summary>
        public List<BottleItemInfo> vecBottleItem = new List<BottleItemInfo>();
        public string pwd;
        public uint status;
        /// <summary>
        /// The explicit 0 matches the int default. The field is signed, so decrementing it below
        /// zero is not prevented.
        /// </summary>
        public int curChangePwdCount = 0;
    }

    public class ArenaRankInfo
    {
        public uint uin;
        public string nick;
        public long score;
        /// <summary>
        /// rank and reward_flag are signed ints, whereas RankInfo stores rank as a uint.
        /// </summary>
        public int rank;
        public int reward_flag;
    }

    public class OrderBroadcastInfo
    {
        public string nick;
        public string time;
        public uint itemId;
    }

    public class ItemBroadcastInfo
    {
        public string nick;
        public string time;
        public string itemName;
        public uint num;
    }

    public class CurrencyData
    {
        public uint type;
        public uint itemId;
        public uint num;
    }

    public class AuctionItemInfo
    {
        public uint index;
        public uint itemId;
        public uint periods;
        /// <summary>
        /// totalShare, singleShare, currentShare and userShare are unrelated fields. Nothing keeps
        /// currentShare or userShare at or below totalShare.
        /// </summary>
        public uint totalShare;
        public uint singleShare;
        public uint currencyType;
        public uint price;
        public uint currentShare;
        public uint userShare;
        public uint status;
        public uint countDown;
    }

    public class AuctionPublishInfo
    {
        public uint index;
        public uint itemId;
        public uint periods;
        public uint totalShare;
        public uint userShare;
        public uint winnerShare;
        public string winnerName;
        public string publishTime;
        public uint bWin;
        public uint countDown;
    }

    /// <summary>
    /// Repeats a subset of the AuctionItemInfo fields as a separate type, so updating an
    /// AuctionItemInfo from it means copying each matching field.
    /// </summary>
    public class AuctionShareNotify
    {
        public uint index;
        public uint itemId;
        public uint periods;
        public uint currentShare;
        public uint userShare;
        public uint status;
        public uint countDown;
    }

    public class PresentRecordInfo
    {
        public uint uin;
        public string nick;
        public uint time;
        /// <summary>
        /// num is a signed int while time is unsigned, so num can be negative.
        /// </summary>
        public int num;
    }

    public class PresentRecordInfoV1
    {
        public uint uin;
        public string nick;
        public uint time;
        public int num;
        public uint itemTypeId;
        /// <summary>
        /// Extends the PresentRecordInfo layout with itemTypeId and reserve1 but does not derive
        /// from it.
        /// </summary>
        public string reserve1;
    }

    public class PresentInfo
    {
        public uint id;
        public uint num;
    }

    public class FriendInfo
    {
        public int f_type;
        public uint f_uin;
        public string f_name;
        /// <summary>
        /// today_gift is a signed int, unlike most counters here.
        /// </summary>
        public int today_gift;
        public string f_icon;
    }

    public class GiveCoinInfo
    {
        public uint id;
        public uint coin;
        public uint tax;
    }

    public class ChallengeRoomData
    {
        public uint roomId;
        public uint scheduleId;
        public int status;
        public uint cost;
        public uint costType;
        public string beginTime;
        public uint duration;
        public uint number;
        public uint roomType;
        public uint minNumber;
        public uint maxNumber;
        public string icon;
        public string roomName;
    }

	/// <summary>
	/// Stores three material and count pairs as numbered fields. Nothing marks a slot as unused, so
	/// the code that fills the object decides how an empty slot looks.
	/// </summary>
	public class CompoundInfo
	{
		public uint itemTypeId;
		public uint Material1;
		public uint MtrNum1;
		public uint Material2;
		public uint MtrNum2;
		public uint Material3;
		public uint MtrNum3;
    }

    public class PackageListInfo
    {
        public uint itemId;
        public uint itemClass;
        public string itemName;
        public uint num;
        public uint label;
        public string url;
        /// <summary>
        /// dispaly is spelled this way, and code that reads or writes it has to use this exact
        /// name.
        /// </summary>
        public uint dispaly;
    }

    /// <summary>
    /// Repeats the animal, color and odds fields of PartyOddsInfo and adds two betting totals.
    /// Nothing keeps userBetting at or below totalBetting.
    /// </summary>
    public class PartyBettingInfo
    {
        public uint animal;
        public uint color;
        public uint odds;
        public uint userBetting;
        public uint totalBetting;
    }

    public class PartyOddsInfo
    {
        public uint animal;
        public uint color;
        public uint odds;
    }

    /// <summary>
    /// Holds only animal and color, a subset of the fields of PartyOddsInfo.
    /// </summary>
    public class PartyLotteryResInfo
    {
        public uint animal;
        public uint color;
    }

    public class PartyUserWinningInfo
    {
        public string face;
        public string nick;
        public uint vip;
        public uint coin;
        public uint getCoin;
    }

    public class PartyUserBettingInfo
    {
        public string face;
        public string nick;
        public uint vip;
        public uint coin;
        public uint bettingCoin;
    }

    public class PartyCoinLimitInfo
    {
        public uint roomId;
        public uint coinLimit;
        public uint roomNameKey;
    }

    public class DiscountGift
    {
        public uint recharge_id;
        public uint price;
        public uint num;
        /// <summary>
        /// reward is a string, while addreward is a number. Readers have to parse reward
        /// themselves.
        /// </summary>
        public string reward;
        public uint addreward;
        public uint pos;
    }

    public class PackageInfo
    {
        public uint itemId;
        public uint itemTypeId;
        public uint num;
        public string url;
        public uint itemClass;
        /// <summary>
        /// reverse2 through reverse4 mix a uint with strings, so code using them has to know the
        /// type of each one.
        /// </summary>
        public uint reverse2;
        public string reverse3;
        public string reverse4;
    }

    public class RedPointInfo
    {
        public uint redPointType;
        public uint redPointId;
        public uint status;
        public uint clearFlag;
        public string reserve;
    }


    public class CoinExchangeRecord
    {
        public uint time;
        /// <summary>
        /// direct is a signed int, so it can carry negative values, unlike num and time.
        /// </summary>
        public int direct;
        public uint num;
    }

    public class PkgVersionList
    {
        public uint version;
        public uint vertype;
        public uint fsize;
        public string fname;
        /// <summary>
        /// fmd5 is kept as a string, so checking it against a computed digest has to match its text
        /// format exactly.
        /// </summary>
        public string fmd5;
        public string furl;
    }

    public class DictUiInfo
    {
        public uint id;
        public string name;
        public string url;
        public uint reserve1;
        public string reserve2;
    }

    public class DictRuleInfo
    {
        public uint id;
        public uint type;
        public uint language;
        public string name;
        public string url;
        public uint reserve1;
        public string reserve2;
    }

    public class MonthCardRewardInfo
    {
        public uint type;
        public uint num;
    }

    public class DictADInfo
    {
        public string icon;
        public uint action;
        public string content;
    }

    public class DictItemInfo
    {
        public uint itemTypeId;
        public string itemName;
        public uint itemClass;
        public string pngUrl;
        public string itemDesc;
        public uint buyPrice;
        public uint buyCurrencyType;
        public uint sellPrice;
        public uint sellCurrencyType;
        /// <summary>
        /// Like most counts here, minPresentNum is unsigned, so a negative minimum can't be stored.
        /// </summary>
        public uint minPresentNum;
        public uint reverse1;
        public uint reverse2;
        public uint reverse3;
        public string reverse4;
        public string reverse5;
        public string reverse6;
    }

    public class DictQuotaInfo
    {
        public uint type;
        public uint value;
        public uint point;
    }

    public class RewardInfo
    {
        public uint itemType;
        public uint itemId;
        public uint quantity;
        public uint extra;
    }

    public class RoomListData
    {
        public uint room_id;
        public string room_name;
        /// <summary>
        /// room_flag is a byte, so it holds 0 to 255.
        /// </summary>
        public byte room_flag;
        public uint online_numbers;
        public uint mincoin;
        /// <summary>
        /// gunlist is one string, so any list inside it has to be split by the reader.
        /// </summary>
        public string gunlist;
        /// <summary>
        /// chage_count and maxchage_count are independent, and nothing keeps the first at or below
        /// the second.
        /// </summary>
        public uint chage_count;
        public uint maxchage_count;
        public uint openflag;
        /// <summary>
        /// lefttime is numeric while endtime and nexttime are strings, so comparing them needs a
        /// conversion first.
        /// </summary>
        public uint lefttime;
        public string endtime;
        public string nexttime;
        public uint staytime;
        public uint cur_cost;
        public uint cur_score;
        public uint user_score;
        public uint user_ranking;
    }

    public class NewRankInfo
    {
        public uint uin;
        public string nick;
        public long score;
        public int rank;
    }

    /// <summary>
    /// Copies the NewRankInfo layout and adds vip. Neither type derives from the other.
    /// </summary>
    public class NewRankInfoVip
    {
        public uint uin;
        public string nick;
        public long score;
        public int rank;
        public uint vip;
    }

    public class NewMailInfo
    {
        public uint mail_id;
        public string sender_name;
        public string title;
        public int mail_type;
        public string send_time;
    }

    public class MailInfo
    {
        public uint mail_id;
        public uint sender_id;
        public uint recv_id;
        public string sender_name;
        public string title;
        public string content;
        public int mail_type;
        /// <summary>
        /// is_read is a uint rather than a bool, and nothing limits its values.
        /// </summary>
        public uint is_read;
        public string send_time;
    }

    public class ChestItem
    {
        /// <summary>
        /// All four fields are unsigned, and none is checked against another.
        /// </summary>
        public uint nIndex;

        public uint nId;

        public uint nStatus;

        public uint nNumber;
    }

    public class RankInfo
    {
        public uint uin;
        /// <summary>
        /// rank and score are unsigned here, whereas NewRankInfo uses an int rank and a long score.
        /// </summary>
        public uint rank;
        public string nick;
        public uint score;
        public string begin_time;
    }

    public class MsgBoardInfo
    {
        public uint id;
        public uint uin;
        public string nick;
        public string face;
        public uint vip;
        public string content;
        /// <summary>
        /// publishTime is a uint, while RankInfo keeps begin_time as a string.
        /// </summary>
        public uint publishTime;
    }

    /// <summary>
    /// Pairs a uin with a level and nothing else, so any further detail has to come from another
    /// object.
    /// </summary>
    public class LevelInfo
    {
        public uint uin;
        public uint level;
    }
}
