/*
 * Shared enumerations for the game data layer: areas, backpack items, broadcasts, cards, goods,
 * orders, props, rooms, rules, tasks, turntables, recharge kinds and drift bottles. Numbers are
 * explicit and often sparse, and casting any int to one of these types succeeds even when no
 * member has that value, so Enum.IsDefined is the way to tell. Several enums give one value two or
 * three names, and the unknown marker differs: -1 in some, 0 in others, 10000 in others.
 */
namespace QWData {
    /// <summary>
    /// Unknown and UNKNOWN are the same value, -1; no member is 1, so the value between Normal (0)
    /// and Arena (2) has no name.
    /// </summary>
    public enum AreaType {
        Unknown = -1,
        UNKNOWN = Unknown,
        Normal = 0,
        Arena = 2,
    }

    /// <summary>
    /// Item kinds are 11 to 13; Unknow (-1) is the default itemType of
    /// IBackpackManager.ReqBackpackItemInfoList.
    /// </summary>
    public enum BackpackItemType {
        Unknow = -1,
        Prop = 11,
        Equip = 12,
        Box = 13,
    }

    /// <summary>
    /// Each member's value matches the digit in its name, so casting 4 gives No4 and any value
    /// above 6 has no name.
    /// </summary>
    public enum BoCakeResult {
        No0 = 0,
        No1 = 1,
        No2 = 2,
        No3 = 3,
        No4 = 4,
        No5 = 5,
        No6 = 6,
    }

    /// <summary>
    /// Unknow is 0, so a field of this type that was never assigned reads as Unknow.
    /// </summary>
    public enum BroadcastFunc {
        Unknow = 0,
        All = 1,
        HitFish = 2,
        Exchange = 3,
        Bocake = 4,
        TurnTable = 5,
        PrizePoolWar = 6,
        GoldCalling = 7,
        PirateShip = 8,
    }

    /// <summary>
    /// Values are the distinct bits 1, 2 and 4; OR-ing Hall and Mall gives 5, which is not a single
    /// member.
    /// </summary>
    public enum BroadcastPos {
        Hall = 1,
        Fish = 2,
        Mall = 4,
    }

    /// <summary>
    /// Starts at 1, so default(BroadcastStyle), which is 0, matches no member.
    /// </summary>
    public enum BroadcastStyle {
        Normal = 1,
        HitLargeRateFish = 2,
        GuessingPirateShipFish = 3,
        PokerCardType = 4,
    }

    /// <summary>
    /// Unkown is 0, the value of an unassigned field.
    /// </summary>
    public enum BroadcastType {
        Unkown = 0,
        Default = 1,
        Fish = 2,
        Mall = 3,
        VipFish = 4,
    }

    /// <summary>
    /// Card kinds run 1 to 5 and Unknow is -1, so the default 0 is neither a card kind nor Unknow.
    /// </summary>
    public enum CardTypeEnum {
        Unknow = -1,
        Pairs = 1,
        Three = 2,
        TwoPairs = 3,
        Straight = 4,
        Flush = 5,
    }

    public enum CheckInGameType {
        Gold = 0,
        Diamond = 1,
        Lottery = 2,
    }

    /// <summary>
    /// Suits are 1 to 4; as in CardTypeEnum, 0 has no name and Unknown is -1.
    /// </summary>
    public enum ColorEnum {
        Unknown = -1,
        Spade = 1,
        Heart = 2,
        Club = 3,
        Diamond = 4,
    }

    /// <summary>
    /// Backed by uint, so it holds no negative values; its 5 and 6 are the same numbers
    /// PresentRecodeType uses.
    /// </summary>
    public enum DictQuotaInfoType : uint {
        Type_Present = 5,
        Type_Exchange = 6,
    }

    /// <summary>
    /// Success is 0 and every other member is nonzero, so a comparison with zero separates success
    /// from the rest.
    /// </summary>
    public enum DoResultItem {
        Success = 0,
        Faild = 1,
        ActiNotRunning = 2,
        NotInTime = 3,
        CostFaild = 4,
        RewardFaild = 5,
        NotSignup = 6,
        SigninBreakoff = 7,
        AlreadyReward = 8,
        AlreadySignIn = 9,
    }

    /// <summary>
    /// Codes 103 and 104 have no member; Unknown sits apart at 10000.
    /// </summary>
    public enum ErrorCode {
        TokenInvalid = 100,
        SignError = 101,
        CoinNotEnough = 102,
        UserNotOnline = 105,
        SystemError = 106,
        GemNotEnough = 107,
        TicketNotEnough = 108,
        VipNotEnough = 109,
        LevelNotEnough = 110,
        Unknown = 10000,
    }

    /// <summary>
    /// Unknow at 10000 is shared with HistoryItemState, MineswweperNoticeType, RewardType,
    /// StateItem, StateUserItem, SuggestState, TaskStatus, TaskType and WinningType.
    /// </summary>
    public enum FilterType {
        All = 0,
        Can = 1,
        SpecifiedRange = 2,
        Unknow = 10000,
    }

    /// <summary>
    /// Ids are far apart (20, 10001, 10002), so the values do not form a dense range.
    /// </summary>
    public enum GameIdEnum {
        Minesweeper = 20,
        Fishing = 10001,
        FishingHegemony = 10002,
    }

    /// <summary>
    /// OpActivity is another name for AppActivity (0).
    /// </summary>
    public enum GameTypeEnum {
        Unknow = -1,
        AppActivity = 0,
        OpActivity = AppActivity,
        H5 = 1,
        AppOther = 2,
    }

    public enum GoodsStatus {
        Available = 0,
        ShelvesUp = 1,
        ShelvesDown = 2,
        Replenishment = 3,
        Shelves = 4,
    }

    /// <summary>
    /// No member has the value 2; Both is 0, the default.
    /// </summary>
    public enum GoodsStyle {
        Both = 0,
        Normal = 1,
        Hot = 3,
    }

    /// <summary>
    /// Values 8 and 9 have no member; Barbette jumps to 10.
    /// </summary>
    public enum GoodsType {
        Money = 1,
        Coin = 2,
        Ticket = 3,
        Trumpet = 4,
        CallFee = 5,
        Entity = 6,
        ExchangeCoin = 7,
        Barbette = 10,
    }

    public enum HistoryItemState {
        Normal = 0,
        Doing = 1,
        NotSignIn = 2,
        NotReward = 3,
        Unknow = 10000,
    }

    public enum ItemClass {
        Unknow = -1,
        Diamond = 1,
        Gold = 2,
        Ticket = 3,
        Trumpet = 4,
        Card = 5,
        Entity = 6,
        TimeLimited = 7,
    }

    public enum MineswweperNoticeType {
        NewRedEnvelopeNotice = 0,
        RobRedEnvelopeNotice = 1,
        RedEnvelopeExpiredNotice = 2,
        EnvelopeForPersonal = 3,
        EnvelopeForAll = 4,
        StepMinesweeperForPersonal = 5,
        StepMinesweeperForAll = 6,
        RankNotice = 7,
        Unknow = 10000,
    }

    /// <summary>
    /// Unknow is 0, so an unassigned level reads as Unknow; the named levels are 1 to 3.
    /// </summary>
    public enum NORMAL_ROOMLEVEL {
        Unknow = 0,
        LOW = 1,
        MIDDLE = 2,
        HIGH = 3,
    }

    /// <summary>
    /// Shares 0 to 3 with DoResultItem (success, failed, not running, not in time); from 4 on the
    /// meanings differ, so a cast between the two keeps its meaning only up to 3.
    /// </summary>
    public enum OpActiDoErrorCode {
        RESULT_SUCCESS = 0,
        RESULT_FAILED = 1,
        RESULT_ACTI_NOT_RUNNING = 2,
        RESULT_NOT_IN_TIME = 3,
        RESULT_PARAM_ERROR = 4,
        RESULT_PARAM_SELECTITEM_ERROR = 5,
        RESULT_PARAM_SELECTLEVEL_ERROR = 6,
        RESULT_TIGERFISH_NOT_ENOUGH = 7,
        RESULT_REWARD_FAILED = 8,
    }

    public enum OrderStatus {
        InAcceptance = 0,
        InDelivery = 1,
        Finish = 2,
        OutOfStock = 3,
        InRobGoods = 4,
        InSpeedUp = 5,
        Returned = 6,
    }

    public enum PirateShipNoticeType {
        Unknown = -1,
        NoticeCatchTreasureShipForPersonal = 0,
        NoticeCatchCardShipForPersonal = 1,
        NoticeTreasureShipAward = 2,
        NoticeCardShipReward = 3,
        NoticeCardShipStart = 4,
    }

    public enum PointsDrawNoticeType {
        FishNumberNotice = 0,
        CurrentScoreNotice = 1,
    }

    /// <summary>
    /// Backed by uint like PresentType, and uses the same 5 and 6 as DictQuotaInfoType.
    /// </summary>
    public enum PresentRecodeType : uint {
        Type_Receive = 5,
        Type_Give = 6,
    }

    public enum PresentType : uint {
        Type_Coin = 1,
        Type_Crystal = 2,
        Type_Props = 3,
    }

    /// <summary>
    /// Members are item ids, not a range, and declaration order is not numeric order: the 8000xxx
    /// skills come before the 5000xxx guns, and TYPE_TORPEDO_20_ID (4000007) follows
    /// TYPE_MONTH_CARD_BARBETTE_ID (4000006).
    /// </summary>
    public enum PropsType {
        TYPE_UNKNOWN = -1,
        TYPE_TORPEDO_5_ID = 4000002,
        TYPE_TORPEDO_50_ID = 4000003,
        TYPE_TORPEDO_CHIP_ID = 4000004,
        TYPE_MONTH_CARD_BARBETTE_ID = 4000006,
        TYPE_TORPEDO_20_ID = 4000007,
        TYPE_TORPEDO_100_ID = 4000008,
        TYPE_LOCK_FISH_SKILL = 8000001,
        TYPE_FROZEN_FISH_SKILL = 8000002,
        MetalStormGunOneDay = 5000001,
        MetalStormGunTriduum = 5000002,
        MetalStormGun7Day = 5000003,
        FireWhirlsGunOneDay = 5000004,
        FireWhirlsGunTriduum = 5000005,
        FireWhirlsGun7Day = 5000006,
        MonthCardGun30Day = 5999999,
        TwoRateCard = 9000005,
        ThreeRateCard = 9000006,
        FourRateCard = 9000007,
        FiveRateCard = 9000008,
    }

    public enum RealNameStatus {
        None = 0,
        Reviewing = 1,
        Adult = 2,
        Fail = 3,
        Nonage = 4,
    }

    public enum RecordType {
        Unreceive = 0,
        History = 1,
    }

    /// <summary>
    /// Value 1 has no member: SendRedEnvelope is 0 and ReceiveRedEnvelope is 2.
    /// </summary>
    public enum RedEnvelopeRecordType {
        SendRedEnvelope = 0,
        ReceiveRedEnvelope = 2,
        StepMinesweeper = 3,
    }

    public enum RewardType {
        GetRewardWar = 0,
        GetRewardBox = 1,
        RetryPrize = 2,
        Unknow = 10000,
    }

    /// <summary>
    /// PirateShip is 13 while the other members run from -1 to 3; IRoomInfo.roomType returns this
    /// type.
    /// </summary>
    public enum RoomType {
        Unknown = -1,
        Normal = 0,
        Master = 1,
        Match = 2,
        Vip = 3,
        PirateShip = 13,
    }

    /// <summary>
    /// Rule ids run from 3001 to 3007; Type_Unknow is -1.
    /// </summary>
    public enum RuleType {
        Type_Unknow = -1,
        Type_Agreement = 3001,
        Type_VipRoomExplain = 3002,
        Type_PointExplainEx = 3003,
        Type_GiveTorpedoExplain = 3004,
        Type_TreasureExplain = 3005,
        Type_AgreementV2 = 3006,
        Type_AgreementSecret = 3007,
    }

    public enum SelectedGoodsType {
        GoodsHot = 0,
        GoodsNormal = 1,
        Goods = 2,
    }

    /// <summary>
    /// Start is another name for SignUp (0), so the two compare equal.
    /// </summary>
    public enum StateItem {
        SignUp = 0,
        Start = SignUp,
        SignIn = 1,
        Reward = 2,
        End = 3,
        ReceiveReward = 4,
        Unknow = 10000,
    }

    /// <summary>
    /// UserNoSignUp, UserNone and None all equal 0; ToString on that value may return any of the
    /// three names.
    /// </summary>
    public enum StateUserItem {
        UserNoSignUp = 0,
        UserNone = UserNoSignUp,
        None = UserNoSignUp,
        UserSignUp = 1,
        UserWaitingSignIn = 2,
        UserSignIn = 3,
        UserWaitReward = 4,
        UserReward = 5,
        UserExpire = 6,
        Unknow = 10000,
    }

    public enum SuggestState {
        Untreated = 0,
        Accept = 1,
        Ignore = 2,
        Unknow = 10000,
    }

    public enum SystemBroadcastType {
        Type_Trumpet = 0,
        Type_ExchangeBarbette = 1,
        Type_GiveBarbette = 2,
        Type_Hall = 3,
        Type_HallAndExchange = 4,
        Type_Vip = 5,
        Type_BoCake = 6,
        Type_Time_00_00 = 1000,
        Type_UpdateLanguage = 1010,
    }

    public enum TaskStatus {
        statCanAccept = 0,
        statAccepted = 1,
        statFinished = 2,
        statCommit = 3,
        statOvertime = 4,
        statWait = 5,
        Unknow = 10000,
    }

    public enum TaskType {
        KILL_SPEC_FISH = 1,
        ENTER_SPEC_ROOM = 2,
        KILLFISH_AT_COMPET = 3,
        LIVENESS_NUM = 4,
        LOGIN_IN = 5,
        HIT_FISH_NUM = 6,
        SIGN_IN = 7,
        SHARP_TIME = 8,
        ONLINE_TIME = 9,
        HIT_FISH_COIN = 10,
        JOIN_COMPET_NUM = 11,
        JOIN_TALENT_NUM = 12,
        RECHARGE_NUM = 13,
        Unknow = 10000,
    }

    /// <summary>
    /// BASE is another name for Type_Theme (0).
    /// </summary>
    public enum ThemeType {
        Type_Theme = 0,
        BASE = Type_Theme,
        Type_LuckyCat = 1,
        Type_SevenDaysRecharge = 2,
        Type_SignIn = 3,
        Type_SevenDaysLogin = 4,
        Type_DailyPackage = 5,
        Type_Share = 6,
    }

    /// <summary>
    /// Free slots are 0 to 2 and paid slots 3 to 5, so subtracting 3 from a paid index gives its
    /// free counterpart, e.g. PaySecond (4) becomes FreeSecond (1).
    /// </summary>
    public enum TurntableIndexEnum {
        FreeFirst = 0,
        FreeSecond = 1,
        FreeThird = 2,
        PayFirst = 3,
        PaySecond = 4,
        PayThird = 5,
    }

    /// <summary>
    /// Normal is -1 and FreeCanDraw is another name for FreeAvailable (0); free states take 0 to 2,
    /// Unpaid is 3, and pay states take 4 to 6.
    /// </summary>
    public enum TurntableStatusEnum {
        Normal = -1,
        FreeAvailable = 0,
        FreeCanDraw = FreeAvailable,
        FreeUnAvailable = 1,
        FreeReceived = 2,
        Unpaid = 3,
        PayAvailable = 4,
        PayUnAvailable = 5,
        PayReceived = 6,
    }

    public enum TurntableTypeEnum {
        Free = 0,
        Pay = 1,
    }

    /// <summary>
    /// None is -1 and All is 0; the other members fall into the blocks 3 to 10, 90 to 93, 99 to
    /// 101, and 1000.
    /// </summary>
    public enum VipRechargeType {
        None = -1,
        All = 0,
        MonthCard = 3,
        BlackGold = 6,
        Mole = 7,
        EAlnonix = 8,
        NovicePackage = 9,
        DailyPackage = 10,
        NewGoin = 90,
        NewDiamond = 91,
        NewItem = 92,
        NewIAlnonix = 93,
        FirstRecharge = 99,
        PrizePoolWar = 100,
        LoginTurntableV2 = 101,
        MysteryShop = 1000,
    }

    public enum WEALTH_RANK_TYPE_V2 {
        TYPE_ACTIVE_RANK = 0,
        TYEP_LIVENESS_RANK = 1,
    }

    public enum WinningType {
        GrandPrize = 0,
        FirstPrize = 1,
        SecondPrize = 2,
        ThirdPrize = 3,
        Finalist = 4,
        Unknow = 10000,
    }

    /// <summary>
    /// The only internal enum in this file; eBottleErrCode_ok is 0 and each other member is a
    /// distinct code from 1 to 10.
    /// </summary>
    internal enum eBottleErrCode {
        eBottleErrCode_ok = 0,
        eBottleErrCode_pwdUnConform = 1,
        eBottleErrCode_canNotMake = 2,
        eBottleErrCode_bottleCountMax = 3,
        eBottleErrCode_errCountMax = 4,
        eBottleErrCode_idOrPwdError = 5,
        eBottleErrCode_idErr = 6,
        eBottleErrCode_sysErr = 7,
        eBottleErrCode_takeBack = 8,
        eBottleErrCode_samePwd = 9,
        eBottleErrCode_changePwdMax = 10,
    }

    public enum eBottleRecordType {
        eBottleRecordType_make = 0,
        eBottleRecordType_receive = 1,
    }

    public enum eBottleStatus {
        eBottleStatus_unclaimed = 0,
        eBottleStatus_claimed = 1,
        eBottleStatus_takeback = 2,
        eBottleStatus_refund = 3,
    }

    /// <summary>
    /// Money, Coin, Ticket and Trumpet have the same values (1 to 4) as in GoodsType, but from 5 on
    /// the two differ: 6 is BankCoin here and Entity there.
    /// </summary>
    public enum eType {
        Money = 1,
        Coin = 2,
        Ticket = 3,
        Trumpet = 4,
        Item = 5,
        BankCoin = 6,
        GoldDiamon = 7,
    }
}
