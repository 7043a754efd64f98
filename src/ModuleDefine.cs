/*
 * Gathers the client's start-up registrations into one class whose public methods each pair a
 * feature prefix (Account, Backpack, Mail, GameScene and so on) with a phase suffix, plus
 * unprefixed methods for the shared core. InitRegisterWindow methods bind a window type to a
 * "UIPanel/..." path through WindowManager. InitRegisterPacket methods bind a Recv or Resp type to
 * a MsgType id on the packet manager. AddSendPacketAfterLogin methods queue Req types on the login
 * packet manager, AddRecvPacketBeforeLoginFinished methods add literal message numbers to it, and
 * the AfterStartFrame methods add managers to the Manager list. No method here calls another, so
 * whoever invokes them sets the phase order, and PacketManager.Instance and
 * LoginPacketManager.Instance must resolve before any packet method runs.
 */
using DG.Tweening;
using FishStructs;
using ICSharpCode.SharpZipLib.Zip;
using QWLib;
using QWPacket;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using ValbeRo;

/// <summary>
/// Its only state is the two cached manager references. All other work goes through static or
/// singleton registries: WindowManager, Manager, StartWindowMgr and ErrorCodeDefine. Several
/// instances therefore register into the same places but keep separate caches.
/// </summary>
public class ModuleDefine
{
    /// <summary>
    /// Private accessor used by every InitRegisterPacket method. On each read it passes the cached
    /// field to Extension.IsNullOrDestroyed, and if that returns true it reloads the field from
    /// PacketManager.Instance before returning it. A later replacement instance is therefore picked
    /// up on the next read. If PacketManager.Instance is itself null at that moment, null comes
    /// back and the AddUnPacket call that follows fails.
    /// </summary>
    IPacketManager packetManager
    {
        // Like every member here, the getter is marked NoInlining, which tells the JIT to keep it
        // as a real call instead of folding it into its callers.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (Extension.IsNullOrDestroyed(s_packetManager))
                s_packetManager = PacketManager.Instance;
            return s_packetManager;
        }
    }

    /// <summary>
    /// Same refresh-on-read logic as packetManager, but for LoginPacketManager.Instance. It is
    /// protected, so subclasses can reach it. The AddSendPacketAfterLogin and
    /// AddRecvPacketBeforeLoginFinished methods are its only users in this class.
    /// </summary>
    protected ILoginPacketManager loginPacketManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (Extension.IsNullOrDestroyed(s_loginPacketManager))
                s_loginPacketManager = LoginPacketManager.Instance;
            return s_loginPacketManager;
        }
    }

    /// <summary>
    /// Cache behind packetManager, written only by that getter. Despite the s_ prefix it is an
    /// instance field, so each ModuleDefine holds its own copy.
    /// </summary>
    IPacketManager s_packetManager;

    /// <summary>
    /// Cache behind loginPacketManager, written only by that getter; also an instance field, not a
    /// static one.
    /// </summary>
    ILoginPacketManager s_loginPacketManager;

    /// <summary>
    /// Registers the account-area windows, one type to one prefab path per call. The path does not
    /// always echo the type name: UserInfoWindow loads "UIPanel/AccountPanel_V2" and
    /// BindPhoneWindow loads "UIPanel/PhonePanel". A renamed prefab must be updated in these
    /// strings; it cannot be inferred from the class name.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Account_InitRegisterWindow()
    {
        #region Account
        WindowManager.RegistWindow<UserInfoWindow>("UIPanel/AccountPanel_V2");
        // UserInfoPanel is a separate type from UserInfoWindow above and has its own path, so the
        // two are opened independently.
        WindowManager.RegistWindow<UserInfoPanel>("UIPanel/UserInfoPanel");
        WindowManager.RegistWindow<PwdModifyWindow>("UIPanel/PwdModifyPanel");
        WindowManager.RegistWindow<NameModifyWindow>("UIPanel/NameModifyPanel");
        WindowManager.RegistWindow<HeadSelectWindow>("UIPanel/HeadSelectPanel");
        WindowManager.RegistWindow<PhoneVerificationWindow>("UIPanel/PhoneVerificationWindow");
        WindowManager.RegistWindow<AutographWindow>("UIPanel/AutographPanel");
        WindowManager.RegistWindow<SystemHeadSelectWindow>("UIPanel/SystemHeadSelectPanel");
        WindowManager.RegistWindow<BindPhoneWindow>("UIPanel/PhonePanel");
        #endregion
    }

    /// <summary>
    /// Tells the packet manager which Recv type to decode for each account MsgType.
    /// RecvGetCustomPic, RecvIdentificationStatus and RecvAccessToken share name stems with the
    /// three Req types queued in Account_AddSendPacketAfterLogin.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Account_InitRegisterPacket()
    {
        #region Account
        packetManager.AddUnPacket<RecvAccountInfo>(MsgType.ACCOUNTRESPONE);
        packetManager.AddUnPacket<RecvGetNick>(MsgType.GETNICKIFUPDATERESPONE);
        packetManager.AddUnPacket<RecvUpdateUserInfo>(MsgType.UPDATEACCTINFORESPONE);
        packetManager.AddUnPacket<RecvAuthenticationStatus>(MsgType.HALL_SUBMIT_IDINFO_RESPONSE);
        packetManager.AddUnPacket<RecvIdentificationStatus>(MsgType.HALL_QUERY_IDINFO_RESPONSE);
        packetManager.AddUnPacket<RecvAuthenticationFlag>(MsgType.HALL_LIMIT_IDINFO_RESPONE);
        // RecvAccessToken is bound to a GIFTSHOP_ constant, not an account one. Grouping in this
        // class follows the feature region, not the MsgType prefix.
        packetManager.AddUnPacket<RecvAccessToken>(MsgType.GIFTSHOP_LOGIN_RESPONE);
        packetManager.AddUnPacket<RecvUserInfo>(MsgType.QUERY_USER_INFO_RESPONSE);
        packetManager.AddUnPacket<RecvSubmitCustomPic>(MsgType.HALL_SUBMIT_CUSTOM_PIC_RESPONE);
        packetManager.AddUnPacket<RecvAuditingCustomPic>(MsgType.HALL_AUDITING_CUSTOM_PIC_RESPONE);
        packetManager.AddUnPacket<RecvGetCustomPic>(MsgType.HALL_GET_PLAYER_PIC_RESPONSE);
        packetManager.AddUnPacket<RecvUserCurrency>(MsgType.USER_CURRENCY_RESPONE);
        packetManager.AddUnPacket<RecvAutographInfo>(MsgType.QUERY_ACCT_INFO_RESPONSE);
        packetManager.AddUnPacket<RecvChgAutographInfo>(MsgType.HALL_UPDATE_ACCT_INFO_RESPONSE);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Account_InitRegisterErrorcode()
    {
        #region Account
        #endregion
    }

    /// <summary>
    /// Queues three request types on the login packet manager. The type argument alone identifies
    /// each request; no message id is passed. The decoders with matching name stems are bound in
    /// Account_InitRegisterPacket.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Account_AddSendPacketAfterLogin()
    {
        #region Account
        loginPacketManager.addSendMsg<ReqGetCustomPic>();
        loginPacketManager.addSendMsg<ReqIdentificationStatus>();
        loginPacketManager.addSendMsg<ReqAccessToken>();
        #endregion
    }

    /// <summary>
    /// Adds two message numbers to the login packet manager's receive list. They are literal ints,
    /// not MsgType members, so renumbering MsgType does not update them; check them by hand when
    /// editing either side.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Account_AddRecvPacketBeforeLoginFinished()
    {
        #region Account
        loginPacketManager.addRecvMsg(230105);
        loginPacketManager.addRecvMsg(110376);
        #endregion
    }

    /// <summary>
    /// AdNotifyWindow registered here is also the first entry InitStartWindow adds, gated there by
    /// SwitchDefine.AD_NOTIFY.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AdNotify_InitRegisterWindow()
    {
        #region AdNotify
        WindowManager.RegistWindow<AdNotifyWindow>("UIPanel/AdNotifyPanel");
        #endregion
    }

    /// <summary>
    /// Agreement registers two windows; AgreementWindow's path ends in Panel while
    /// AgreementNotifyWindow's keeps the Window suffix.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Agreement_InitRegisterWindow()
    {
        #region Agreement
        WindowManager.RegistWindow<AgreementWindow>("UIPanel/AgreementPanel");
        WindowManager.RegistWindow<AgreementNotifyWindow>("UIPanel/AgreementNotifyWindow");
        #endregion
    }

    /// <summary>
    /// Adds AntiAddictionManager as a mono manager through Manager.Instance.MgrList.
    /// InitManagerAfterStartFrame writes to Singleton&lt;Manager&gt;.Instance.MgrList instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AntiAddiction_InitManagerAfterStartFrame()
    {
        #region AntiAddiction
        Manager.Instance.MgrList.AddMonoManager<AntiAddictionManager>();
        #endregion
    }

    /// <summary>
    /// RecvAntiAddictionStatus decodes USER_TOTAL_ONLINE_NOTIFY. That is a NOTIFY constant, and no
    /// anti-addiction request is queued after login in this class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AntiAddiction_InitRegisterPacket()
    {
        #region AntiAddiction
        packetManager.AddUnPacket<RecvAntiAddictionStatus>(MsgType.USER_TOTAL_ONLINE_NOTIFY);
        #endregion
    }

    /// <summary>
    /// Adds BackpackManager as a mono manager. This is the only InitDataAfterStartFrame method here
    /// with a body; the core, ExtraGame, Notice and PirateShip ones are empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Backpack_InitDataAfterStartFrame()
    {
        #region Backpack
        Manager.Instance.MgrList.AddMonoManager<BackpackManager>();
        #endregion
    }

    /// <summary>
    /// Two backpack windows: the main list and the item trading window.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Backpack_InitRegisterWindow()
    {
        #region Backpack
        WindowManager.RegistWindow<BackpackWindow>("UIPanel/BackpackWindow");
        WindowManager.RegistWindow<BackpackItemTradingWindow>("UIPanel/BackpackItemTradingWindow");
        #endregion
    }

    /// <summary>
    /// Binds fourteen backpack decoders. Besides list and count updates, the group covers
    /// presenting items, bank password change, compounding, buying, torpedo use and selling.
    /// Handlers for those flows are looked up under these MsgType ids, not under Market or
    /// GameScene.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Backpack_InitRegisterPacket()
    {
        #region Backpack
        packetManager.AddUnPacket<RecvBackpackItemList>(MsgType.PACKAGE_LIST_RESPONSE);
        packetManager.AddUnPacket<RecvBackpackItemCountChange>(MsgType.PACKAGE_INFO_CHANGE_NOTIFY);
        packetManager.AddUnPacket<RecvBackpackItemInfoDetail>(MsgType.PACKAGE_ITEM_INFO_RESPONSE);
        packetManager.AddUnPacket<RecvUseProps>(MsgType.USE_ITEM_RESPONSE);
        packetManager.AddUnPacket<RecvPresentCond>(MsgType.PRESENT_COND_RESPONSE);
        packetManager.AddUnPacket<RecvPresentBarbetteCheck>(MsgType.PRESENT_CHECK_RESPONSE);
        packetManager.AddUnPacket<RecvPresentBarbette>(MsgType.PRESENT_RESPONSE);
        // Note the _V1 suffix. RecvPresentRecord is bound only to PRESENT_RECORD_RESPONSE_V1.
        packetManager.AddUnPacket<RecvPresentRecord>(MsgType.PRESENT_RECORD_RESPONSE_V1);
        packetManager.AddUnPacket<RecvModifyBankPwd>(MsgType.MODIFY_BANK_PASSWD_RESPONE);
        packetManager.AddUnPacket<RecvItemCompound>(MsgType.ITEM_COMPOUND_RESPONSE);
        packetManager.AddUnPacket<RecvItemCompoundInfo>(MsgType.ITEM_COMPOUND_INFO_RESPONSE);
        packetManager.AddUnPacket<RecvNewBuyItem>(MsgType.HALL_BUY_ITEM_RESPONSE);
        // RecvSendTorpedo is bound to USE_TORPEDO_ITEM_RESPONSE here, while the separate
        // USE_TORPEDO_TIEM_SYNC constant is decoded as RecvUserTorpedoSync in
        // GameScene_InitRegisterPacket.
        packetManager.AddUnPacket<RecvSendTorpedo>(MsgType.USE_TORPEDO_ITEM_RESPONSE);
        packetManager.AddUnPacket<RecvSellBackpackItem>(MsgType.SELL_ITEM_RESPONSE);
        #endregion
    }

    /// <summary>
    /// BoCake registers five windows: main, result, reward, rule and reward exchange.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BoCake_InitRegisterWindow()
    {
        #region BoCake
        WindowManager.RegistWindow<BoCakeWindow>("UIPanel/BoCakeWindow");
        WindowManager.RegistWindow<BoCakeResultWindow>("UIPanel/BoCakeResultWindow");
        WindowManager.RegistWindow<BoCakeRewardWindow>("UIPanel/BoCakeRewardWindow");
        WindowManager.RegistWindow<BoCakeRuleWindow>("UIPanel/BoCakeRuleWindow");
        WindowManager.RegistWindow<BoCakeRewardExchangeWindow>("UIPanel/BoCakeRewardExchangeWindow");
        #endregion
    }

    /// <summary>
    /// Queues ReqOrderBroadCast after login. RecvOrderBroadCast, sharing its stem, is bound to
    /// ORDER_BROADCAST_RESPONE in Broadcast_InitRegisterPacket.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Broadcast_AddSendPacketAfterLogin()
    {
        #region Broadcast
        loginPacketManager.addSendMsg<ReqOrderBroadCast>();
        #endregion
    }

    /// <summary>
    /// Three broadcast decoders. The unified system broadcast, PROTO_SYSTEM_UNIFY_BROADCAST, is
    /// registered separately in NewBroadcast_InitRegisterPacket.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Broadcast_InitRegisterPacket()
    {
        #region Broadcast
        packetManager.AddUnPacket<RecvOrderBroadCast>(MsgType.ORDER_BROADCAST_RESPONE);
        packetManager.AddUnPacket<RecvSystemBroadcastRespone>(MsgType.SYSTEMBROADCASTRESPONE);
        packetManager.AddUnPacket<RecvBroadcastFish>(MsgType.FISH_BROADCAST_RESPONE);
        #endregion
    }

    /// <summary>
    /// Bug feature windows: the main window, a note window and a help window, each under its own
    /// path.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Bug_InitRegisterWindow()
    {
        #region Bug
        WindowManager.RegistWindow<BugWindow>("UIPanel/BugWindow");
        WindowManager.RegistWindow<BugNoteWindow>("UIPanel/BugNoteWindow");
        WindowManager.RegistWindow<BugHelpWindow>("UIPanel/BugHelpWindow");
        #endregion
    }

    /// <summary>
    /// Four check-in windows; the type names say CheckIn while the region and method prefix say
    /// CheckInGame.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CheckInGame_InitRegisterWindow()
    {
        #region CheckInGame
        WindowManager.RegistWindow<CheckInGameWindow>("UIPanel/CheckInGameWindow");
        WindowManager.RegistWindow<CheckInHelpWindow>("UIPanel/CheckInHelpWindow");
        WindowManager.RegistWindow<CheckInRecordWindow>("UIPanel/CheckInRecordWindow");
        WindowManager.RegistWindow<CheckInGiveWindow>("UIPanel/CheckInGiveWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DailyPackage_InitRegisterWindow()
    {
        #region DailyPackage
        WindowManager.RegistWindow<DailyPackageWindow>("UIPanel/DailyPackageWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DailyTaskRevision_InitRegisterWindow()
    {
        #region DailyTaskRevision
        WindowManager.RegistWindow<DailyTaskRevisionWindow>("UIPanel/DailyTaskRevisionWindow");
        #endregion
    }

    /// <summary>
    /// Type and path names differ here. DriftBottleChangePwdWinow loads
    /// DriftBottleModifyPasswordWindow, and DriftBottlePwdWindow loads DriftBottlePasswordWindow.
    /// Reference the types with the spelling they are declared with.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DriftBottle_InitRegisterWindow()
    {
        #region DriftBottle
        WindowManager.RegistWindow<DriftBottleWindow>("UIPanel/DriftBottleWindow");
        WindowManager.RegistWindow<DriftBottleChangePwdWinow>("UIPanel/DriftBottleModifyPasswordWindow");
        WindowManager.RegistWindow<DriftBottleMakeConfirmWindow>("UIPanel/DriftBottleMakeConfirmWindow");
        WindowManager.RegistWindow<DriftBottlePwdWindow>("UIPanel/DriftBottlePasswordWindow");
        #endregion
    }

    /// <summary>
    /// Seven drift-bottle decoders, all under the PROTO_DRIFTBOTTLE_ prefix. No drift-bottle
    /// request is queued after login in this class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DriftBottle_InitRegisterPacket()
    {
        #region DriftBottle
        packetManager.AddUnPacket<RecvDriftBottleTakeback>(MsgType.PROTO_DRIFTBOTTLE_TAKEBACK_RESPONSE);
        packetManager.AddUnPacket<RecvDriftBottleRecord>(MsgType.PROTO_DRIFTBOTTLE_RECORD_RESPONSE);
        packetManager.AddUnPacket<RecvDriftBottleCondition>(MsgType.PROTO_DRIFTBOTTLE_CONDITION_RESPONSE);
        packetManager.AddUnPacket<RecvDriftBottleIDQuery>(MsgType.PROTO_DRIFTBOTTLE_QUERY_RESPONSE);
        packetManager.AddUnPacket<RecvDriftBottleOpen>(MsgType.PROTO_DRIFTBOTTLE_OPEN_RESPONSE);
        packetManager.AddUnPacket<RecvDriftBottleChangePwd>(MsgType.PROTO_DRIFTBOTTLE_CHANGEPWD_RESPONSE);
        packetManager.AddUnPacket<RecvDriftBottleMake>(MsgType.PROTO_DRIFTBOTTLE_MAKE_RESPONSE);
        #endregion
    }

    /// <summary>
    /// ExchangeCoinWindow loads the ExchangeCoinPanel prefab.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExchangeCoin_InitRegisterWindow()
    {
        #region ExchangeCoin
        WindowManager.RegistWindow<ExchangeCoinWindow>("UIPanel/ExchangeCoinPanel");
        #endregion
    }

    /// <summary>
    /// The exchange reply is bound to TICKET_EXCHANGE_RESPONE, so its handler is found under the
    /// ticket constant, not a coin one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExchangeCoin_InitRegisterPacket()
    {
        #region ExchangeCoin
        packetManager.AddUnPacket<RecvTicketExchangeRespone>(MsgType.TICKET_EXCHANGE_RESPONE);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExtraGame_InitManagerAfterStartFrame()
    {
        #region ExtraGame
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExtraGame_InitDataAfterStartFrame()
    {
        #region ExtraGame
        #endregion
    }

    /// <summary>
    /// Of the ExtraGame phase methods, only this one registers anything: two windows with separate
    /// types and paths.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExtraGame_InitRegisterWindow()
    {
        #region ExtraGame
        WindowManager.RegistWindow<ExtraGameWindow>("UIPanel/ExtraGameWindow");
        WindowManager.RegistWindow<ExtraGame2Window>("UIPanel/ExtraGame2Window");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExtraGame_InitRegisterPacket()
    {
        #region ExtraGame
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExtraGame_AddSendPacketAfterLogin()
    {
        #region ExtraGame
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ExtraGame_AddRecvPacketBeforeLoginFinished()
    {
        #region ExtraGame
        #endregion
    }

    /// <summary>
    /// FirstRechargeWindow maps to the FirstChargeWindow prefab; the path name is shorter than the
    /// type name.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FirstRecharge_InitRegisterWindow()
    {
        #region FirstRecharge
        WindowManager.RegistWindow<FirstRechargeWindow>("UIPanel/FirstChargeWindow");
        #endregion
    }

    /// <summary>
    /// FishReward is wired through four phases in this class: this window, the
    /// QUERY_VIPFISHREWARD_RESPONE decoder, ReqQueryVipFishReward queued after login, and one
    /// literal receive number.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FishReward_InitRegisterWindow()
    {
        #region FishReward
        WindowManager.RegistWindow<FishRewardWindow>("UIPanel/FishRewardWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FishReward_InitRegisterPacket()
    {
        #region FishReward
        packetManager.AddUnPacket<RecvQueryVipFishReward>(MsgType.QUERY_VIPFISHREWARD_RESPONE);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FishReward_AddSendPacketAfterLogin()
    {
        #region FishReward
        // ReqQueryVipFishReward shares its stem with RecvQueryVipFishReward, bound in
        // FishReward_InitRegisterPacket.
        loginPacketManager.addSendMsg<ReqQueryVipFishReward>();
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FishReward_AddRecvPacketBeforeLoginFinished()
    {
        #region FishReward
        // Literal number, not a MsgType member; keep it aligned with MsgType by hand.
        loginPacketManager.addRecvMsg(110314);
        #endregion
    }

    /// <summary>
    /// GetSelfIp only binds a decoder; it registers no window or login step.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetSelfIp_InitRegisterPacket()
    {
        #region GetSelfIp
        packetManager.AddUnPacket<RecvClientIp>(MsgType.CLIENT_IP_RESPONE);
        #endregion
    }

    /// <summary>
    /// GoldCalling registers the main window and its reward window.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoldCalling_InitRegisterWindow()
    {
        #region GoldCalling
        WindowManager.RegistWindow<GoldCallingWindow>("UIPanel/GoldCallingWindow");
        WindowManager.RegistWindow<GoldCallingRewardWindow>("UIPanel/GoldCallingRewardWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GunEquip_InitRegisterWindow()
    {
        #region GunEquip
        WindowManager.RegistWindow<GunEquipWindow>("UIPanel/GunEquipWindow");
        #endregion
    }

    /// <summary>
    /// Binds RecvUserEquipedItem and RecvEquippingItem, the latter to a _V1 constant. The related
    /// WEARED_ITEMS_SYNC constant is decoded as RecvSyncBarbette in GameScene_InitRegisterPacket.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GunEquip_InitRegisterPacket()
    {
        #region GunEquip
        packetManager.AddUnPacket<RecvUserEquipedItem>(MsgType.USER_WEARED_ITEMS_RESPONSE);
        packetManager.AddUnPacket<RecvEquippingItem>(MsgType.ITEM_WEAR_RESPONSE_V1);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void H5Game_InitRegisterWindow()
    {
        #region H5Game
        WindowManager.RegistWindow<H5GameWindow>("UIPanel/H5GameWindow");
        #endregion
    }

    /// <summary>
    /// FUNCTION_RESPONSE and FUNCTION_OPEN_NOTIFY are bound under the H5Game region, though neither
    /// MsgType name carries that prefix.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void H5Game_InitRegisterPacket()
    {
        #region H5Game
        packetManager.AddUnPacket<RecvH5GameFunc>(MsgType.FUNCTION_RESPONSE);
        packetManager.AddUnPacket<RecvFunctionOpenNotify>(MsgType.FUNCTION_OPEN_NOTIFY);
        #endregion
    }

    /// <summary>
    /// Two help windows: HelpWindow and GeneralHelpWindow, each with its own path.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Help_InitRegisterWindow()
    {
        #region Help
        WindowManager.RegistWindow<HelpWindow>("UIPanel/HelpWindow");
        WindowManager.RegistWindow<GeneralHelpWindow>("UIPanel/GeneralHelpWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoginTurntableV2_InitRegisterWindow()
    {
        #region LoginTurntableV2
        // LoginTurntableV2Window is a window registration only; the TURN_TABLE start entry is
        // added separately in InitStartWindow.
        WindowManager.RegistWindow<LoginTurntableV2Window>("UIPanel/LoginTurntableV2Window");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Mail_InitRegisterWindow()
    {
        #region Mail
        // MailWindow2 is the type bound to the MailPanel prefab.
        WindowManager.RegistWindow<MailWindow2>("UIPanel/MailPanel");
        #endregion
    }

    /// <summary>
    /// Four mail decoders. RecvMailExList, bound to MAILLIST_RESPONE_EX, shares its stem with
    /// ReqMailExList queued in Mail_AddSendPacketAfterLogin. NEW_MAIL_NOTIFY has no queued request
    /// here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Mail_InitRegisterPacket()
    {
        #region Mail
        packetManager.AddUnPacket<RecvNewMail>(MsgType.NEW_MAIL_NOTIFY);
        packetManager.AddUnPacket<RecvMailExList>(MsgType.MAILLIST_RESPONE_EX);
        packetManager.AddUnPacket<RecvReadMail>(MsgType.READ_NEWMAIL_RESPONE);
        packetManager.AddUnPacket<RecvMailReward>(MsgType.RECEIVE_MAIL_REWARD_RESPONE);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Mail_AddSendPacketAfterLogin()
    {
        #region Mail
        loginPacketManager.addSendMsg<ReqMailExList>();
        #endregion
    }

    /// <summary>
    /// Six market windows, including PersonalInformationWindow, which is registered under Market
    /// rather than Account.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Market_InitRegisterWindow()
    {
        #region Market
        WindowManager.RegistWindow<MarketWindow>("UIPanel/MarketWindow");
        WindowManager.RegistWindow<MarketOrderWindow>("UIPanel/MarketOrderWindow");
        WindowManager.RegistWindow<PersonalInformationWindow>("UIPanel/PersonalInformationWindow");
        WindowManager.RegistWindow<MarketLotteryItemDetailWindow>("UIPanel/MarketLotteryItemDetailWindow");
        WindowManager.RegistWindow<MarketHelpWindow>("UIPanel/MarketHelpWindow");
        WindowManager.RegistWindow<MarketItemBuyWindow>("UIPanel/MarketItemBuyWindow");
        #endregion
    }

    /// <summary>
    /// Four market decoders. EXCHANGE_RECHARGE_NOTIFY is a notify bound here, not in the core
    /// recharge group of InitRegisterPacket.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Market_InitRegisterPacket()
    {
        #region Market
        packetManager.AddUnPacket<RecvDictQuotaInfo>(MsgType.DICT_QUOTA_INFO_RESPONSE);
        packetManager.AddUnPacket<RecvExchangeRechargeNotify>(MsgType.EXCHANGE_RECHARGE_NOTIFY);
        packetManager.AddUnPacket<RecvIAlnonixLimit>(MsgType.IAPPTUZI_LIMIT_RESPONSE);
        packetManager.AddUnPacket<RecvUserPresentInfo>(MsgType.USER_PRESENT_INFO_RESPONSE);
        #endregion
    }

    /// <summary>
    /// Minesweeper registers seven windows: main, filter, help, record, out, open and result.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Minesweeper_InitRegisterWindow()
    {
        #region Minesweeper
        WindowManager.RegistWindow<MinesweeperWindow>("UIPanel/MinesweeperWindow");
        WindowManager.RegistWindow<MinesweeperFilterWindow>("UIPanel/MinesweeperFilterWindow");
        WindowManager.RegistWindow<MinesweeperHelpWindow>("UIPanel/MinesweeperHelpWindow");
        WindowManager.RegistWindow<MinesweeperRecordWindow>("UIPanel/MinesweeperRecordWindow");
        WindowManager.RegistWindow<MinesweeperOutWindow>("UIPanel/MinesweeperOutWindow");
        WindowManager.RegistWindow<MinesweeperOpenWindow>("UIPanel/MinesweeperOpenWindow");
        WindowManager.RegistWindow<MinesweeperResultWindow>("UIPanel/MinesweeperResultWindow");
        #endregion
    }

    /// <summary>
    /// Fills StartWindowMgr's start-window list in this order: the ad notice, FISHSCROE, recharge,
    /// the novice reward, the turntable and the visitor tips. AdNotifyWindow is given as a type
    /// argument while the rest are StartWindowMgr constants. The optional second argument is a
    /// SwitchDefine key, passed for three entries and omitted for the other three. StartWindowMgr
    /// is also added to the manager list in InitManagerAfterStartFrame.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitStartWindow()
    {
        StartWindowMgr.Instance.AddStartWindow<AdNotifyWindow>(SwitchDefine.AD_NOTIFY);
        // FISHSCROE is written as the StartWindowMgr constant is spelled, and it is paired with
        // the VIP_BUTTON switch rather than a fish-score one.
        StartWindowMgr.Instance.AddStartWindow(StartWindowMgr.FISHSCROE, SwitchDefine.VIP_BUTTON);
        StartWindowMgr.Instance.AddStartWindow(StartWindowMgr.RECHARGE);
        StartWindowMgr.Instance.AddStartWindow(StartWindowMgr.NOVICE_REWARD);
        StartWindowMgr.Instance.AddStartWindow(StartWindowMgr.TURN_TABLE, SwitchDefine.TURNTABLE);
        StartWindowMgr.Instance.AddStartWindow(StartWindowMgr.VISITOR_TIPS);
    }

    /// <summary>
    /// Adds six core managers to Singleton&lt;Manager&gt;.Instance.MgrList in the order written:
    /// three through AddMonoManager, then StartWindowMgr, URLManager and TipsManager through
    /// AddManager. Feature managers such as AntiAddictionManager, BackpackManager and
    /// UserLevelManager are added by their own prefixed methods through Manager.Instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitManagerAfterStartFrame()
    {
        Singleton<Manager>.Instance.MgrList.AddMonoManager<WeChatManager>();
        Singleton<Manager>.Instance.MgrList.AddMonoManager<HeartBeatManager>();
        Singleton<Manager>.Instance.MgrList.AddMonoManager<ActivityGameManager>();
        Singleton<Manager>.Instance.MgrList.AddManager<StartWindowMgr>();
        Singleton<Manager>.Instance.MgrList.AddManager<URLManager>();
        Singleton<Manager>.Instance.MgrList.AddManager<TipsManager>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitDataAfterStartFrame()
    {
    }

    /// <summary>
    /// Core windows not tied to a feature prefix: the shared reward panel, the real-name notice and
    /// the catch-diamond settlement window. RealNameNotifyPanel is registered here, not in
    /// Account_InitRegisterWindow.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitRegisterWindow()
    {
        WindowManager.RegistWindow<RewardWindow>("UIPanel/RewardPanel");
        WindowManager.RegistWindow<RealNameNotifyPanel>("UIPanel/RealNameNotifyPanel");
        WindowManager.RegistWindow<CatchDiamondSettlementWindow>("UIPanel/CatchDiamondSettlementWindow");
    }

    /// <summary>
    /// Core decoders shared across features: authentication, heartbeat, room list, login, recharge,
    /// room entry, switches, the encryption key, language strings, dictionaries, item info, errors,
    /// rewards, red dots and update lists. RecvLanguageString, bound to LANGUAGE_RESPONSE, shares
    /// its stem with ReqLanguage queued in AddSendPacketAfterLogin.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitRegisterPacket()
    {
        packetManager.AddUnPacket<RespAuth>(MsgType.PROTO_AUTHRESP_AUTHRESULT);
        packetManager.AddUnPacket<RecvHeartBeat>(MsgType.CLIENT_HEARTBEAT_RESPONE);
        packetManager.AddUnPacket<RespRoomList>(MsgType.ROOMLISTRESPONE);
        packetManager.AddUnPacket<RecvClientClose>(MsgType.CLOSE_CLIENT_ERROR_RESPONE);
        packetManager.AddUnPacket<RespLogin>(MsgType.LOGIN_RESPONE);
        packetManager.AddUnPacket<RecvCheckRecharge>(MsgType.RECHARGE_CHECKEX_RESPONE);
        packetManager.AddUnPacket<RecvEnterRoom>(MsgType.INTOGAMERESPONE);
        packetManager.AddUnPacket<RecvBackpackItemCount>(MsgType.HALL_QUERY_ITEM_NUM_RESPONSE);
        packetManager.AddUnPacket<RecvGameSwitchResp>(MsgType.GAME_SWITCH_RESPONSE);
        // RECHARGE_RESPONE and RECHARGE_RESPONE_EX further down are distinct constants with
        // distinct decoders, RecvRecharge and RecvRechargeEx. Keep the pairs apart when editing.
        packetManager.AddUnPacket<RecvRecharge>(MsgType.RECHARGE_RESPONE);
        packetManager.AddUnPacket<RecvUpdateSwitchResp>(MsgType.UPD_SWITCH_RESPONE);
        packetManager.AddUnPacket<RecvRechargeEx>(MsgType.RECHARGE_RESPONE_EX);
        packetManager.AddUnPacket<RecvEncryptKey>(MsgType.PROTO_ENCRYPT_KEY_NOTIFY);
        packetManager.AddUnPacket<RecvLanguageString>(MsgType.LANGUAGE_RESPONSE);
        // RecvtDictCommen is the type name as declared; search for that spelling when tracing
        // HALL_COMMON_DICT_RESPONSE.
        packetManager.AddUnPacket<RecvtDictCommen>(MsgType.HALL_COMMON_DICT_RESPONSE);
        packetManager.AddUnPacket<RecvQueryItemInfoBatch>(MsgType.QUERY_ITEM_INFO_BATCH_RESPONSE);
        // RecvErrorRespone decodes ERROR_RESPONE. The error-code definitions themselves are set up
        // separately by InitRegisterErrorcode.
        packetManager.AddUnPacket<RecvErrorRespone>(MsgType.ERROR_RESPONE);
        packetManager.AddUnPacket<RecvReward>(MsgType.QUERY_REWARDINFO_RESPONE);
        packetManager.AddUnPacket<RecvRedDotInfo>(MsgType.GET_RED_POINT_STATUS_RESPONSE);
        packetManager.AddUnPacket<RecvSetRedDotStatus>(MsgType.CLEAR_RED_POINT_STATUS_RESPONSE);
        packetManager.AddUnPacket<RecvUpdateList>(MsgType.UPD_UPDATELIST_RESPONSE);
        packetManager.AddUnPacket<RecvQueryDictUpdateCommon>(MsgType.PROTO_RSP_QUERY_DICT_UPDATE_UI);
    }

    /// <summary>
    /// Delegates all error-code setup to ErrorCodeDefine.init. The per-feature Errorcode method,
    /// Account_InitRegisterErrorcode, adds nothing on top.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitRegisterErrorcode()
    {
        ErrorCodeDefine.init();
    }

    /// <summary>
    /// The only core request queued after login. Features append their own through their prefixed
    /// AddSendPacketAfterLogin methods.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddSendPacketAfterLogin()
    {
        loginPacketManager.addSendMsg<ReqLanguage>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddRecvPacketBeforeLoginFinished()
    {
    }

    /// <summary>
    /// The unified broadcast decoder sits in its own method rather than in
    /// Broadcast_InitRegisterPacket, so a caller must invoke both to bind all broadcast types.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void NewBroadcast_InitRegisterPacket()
    {
        packetManager.AddUnPacket<RecvSystemUnifyBroadCast>(MsgType.PROTO_SYSTEM_UNIFY_BROADCAST);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Notice_InitDataAfterStartFrame()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Notice_InitRegisterWindow()
    {
        #region Notice
        // Notice registers this window and, below, the UPD_NOTICE_RESPONE decoder; its
        // InitDataAfterStartFrame method above has no body.
        WindowManager.RegistWindow<NoticeWindow>("UIPanel/NoticeWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Notice_InitRegisterPacket()
    {
        #region Notice
        packetManager.AddUnPacket<RecvNoticeResp>(MsgType.UPD_NOTICE_RESPONE);
        #endregion
    }

    /// <summary>
    /// The novice package is wired through four phases in this class: this decoder,
    /// NoviceRewardWindow, ReqQueryNewUserGift sent after login, and a literal receive number.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void NovicePackage_InitRegisterPacket()
    {
        #region NovicePackage
        packetManager.AddUnPacket<RecvQueryNewUserGift>(MsgType.NEWUSER_GIFT_STATUS_RESPONSE);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void NovicePackage_InitRegisterWindow()
    {
        #region NovicePackage
        WindowManager.RegistWindow<NoviceRewardWindow>("UIPanel/NoviceRewardWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void NovicePackage_AddSendPacketAfterLogin()
    {
        #region NovicePackage
        loginPacketManager.addSendMsg<ReqQueryNewUserGift>();
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void NovicePackage_AddRecvPacketBeforeLoginFinished()
    {
        #region NovicePackage
        // Literal number kept outside MsgType, like the Account and FishReward ones; update it by
        // hand.
        loginPacketManager.addRecvMsg(231241);
        #endregion
    }

    /// <summary>
    /// Six operation-activity decoders. RecvOpActiDetial and PROTO_OP_ACTI_DETIAL_RESPONSE share
    /// that spelling, so search for "Detial" when tracing the detail reply.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpActivity_InitRegisterPacket()
    {
        #region OpActivity
        packetManager.AddUnPacket<RecvOpActiList>(MsgType.PROTO_OP_ACTI_LIST_RESPONSE);
        packetManager.AddUnPacket<RecvOpActiNotice>(MsgType.PROTO_OP_ACTI_NOTICE_RESPONSE);
        packetManager.AddUnPacket<RecvOpActiDetial>(MsgType.PROTO_OP_ACTI_DETIAL_RESPONSE);
        packetManager.AddUnPacket<RecvOpActiDo>(MsgType.PROTO_OP_ACTI_DO_RESPONSE);
        packetManager.AddUnPacket<RecvOpActiDoHistory>(MsgType.PROTO_OP_ACTI_DO_HISTORY_RESPONSE);
        packetManager.AddUnPacket<RecvOpActiReward>(MsgType.PROTO_OP_ACTI_REWARD_RESPONSE);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpActivity_AddSendPacketAfterLogin()
    {
        #region OpActivity
        // ReqOpActiList shares its stem with RecvOpActiList, bound to PROTO_OP_ACTI_LIST_RESPONSE
        // above.
        loginPacketManager.addSendMsg<ReqOpActiList>();
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PirateShip_InitManagerAfterStartFrame()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PirateShip_InitDataAfterStartFrame()
    {
    }

    /// <summary>
    /// PirateTreasureResultWindow is registered under PirateShip alongside the ship and help
    /// windows.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PirateShip_InitRegisterWindow()
    {
        #region PirateShip
        WindowManager.RegistWindow<PirateShipWindow>("UIPanel/PirateShipWindow");
        WindowManager.RegistWindow<PirateShipHelpWindow>("UIPanel/PirateShipHelpWindow");
        WindowManager.RegistWindow<PirateTreasureResultWindow>("UIPanel/PirateTreasureResultWindow");
        #endregion
    }

    /// <summary>
    /// Both PirateShip constants are SYNC messages. The treasure one is decoded as
    /// RecvPirateTreasureRewardNotify even though its constant is PIRATESHIP_TREASUREFISH_SYNC.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PirateShip_InitRegisterPacket()
    {
        #region PirateShip
        packetManager.AddUnPacket<RecvPirateShipCardFishSync>(MsgType.PIRATESHIP_CARDFISH_SYNC);
        packetManager.AddUnPacket<RecvPirateTreasureRewardNotify>(MsgType.PIRATESHIP_TREASUREFISH_SYNC);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PirateShip_AddSendPacketAfterLogin()
    {
        #region PirateShip
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PirateShip_AddRecvPacketBeforeLoginFinished()
    {
        #region PirateShip
        #endregion
    }

    /// <summary>
    /// PointsDraw registers three windows: the draw, the flop and help.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PointsDraw_InitRegisterWindow()
    {
        #region PointsDraw
        WindowManager.RegistWindow<PointsDrawWindow>("UIPanel/PointsDrawWindow");
        WindowManager.RegistWindow<PointsDrawFlopWindow>("UIPanel/PointsDrawFlopWindow");
        WindowManager.RegistWindow<PointsDrawHelpWindow>("UIPanel/PointsDrawHelpWindow");
        #endregion
    }

    /// <summary>
    /// PrizePoolWar registers six windows: main, award, box, name, reward and help.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PrizePoolWar_InitRegisterWindow()
    {
        #region PrizePoolWar
        WindowManager.RegistWindow<PrizePoolWarWindow>("UIPanel/PrizePoolWarWindow");
        WindowManager.RegistWindow<PrizePoolWarAwardWindow>("UIPanel/PrizePoolWarAwardWindow");
        WindowManager.RegistWindow<PrizePoolWarBoxWindow>("UIPanel/PrizePoolWarBoxWindow");
        WindowManager.RegistWindow<PrizePoolWarNameWindow>("UIPanel/PrizePoolWarNameWindow");
        WindowManager.RegistWindow<PrizePoolWarRewardWindow>("UIPanel/PrizePoolWarRewardWindow");
        WindowManager.RegistWindow<PrizePoolWarHelpWindow>("UIPanel/PrizePoolWarHelpWindow");
        #endregion
    }

    /// <summary>
    /// RegisterAccountWindow is registered in the PwdReset group. Its stem-matching decoder,
    /// RecvRegisterAccount, is bound in PwdReset_InitRegisterPacket.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PwdReset_InitRegisterWindow()
    {
        #region PwdReset
        WindowManager.RegistWindow<RegisterAccountWindow>("UIPanel/RegisterAccountWindow");
        WindowManager.RegistWindow<PwdResetWindow>("UIPanel/PwdResetWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PwdReset_InitRegisterPacket()
    {
        #region PwdReset
        // The reset reply is bound to RESET_PASSWD_NEW_RESPONE, the NEW-suffixed constant.
        packetManager.AddUnPacket<RecvRegisterAccount>(MsgType.REGISTER_RESPONSE);
        packetManager.AddUnPacket<RecvResetPwd>(MsgType.RESET_PASSWD_NEW_RESPONE);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void QueryAccount_InitRegisterWindow()
    {
        // Unlike most feature methods this one has no #region. QueryAccountWindow loads the
        // LoginUserSelectPanel prefab.
        WindowManager.RegistWindow<QueryAccountWindow>("UIPanel/LoginUserSelectPanel");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RankV2_InitRegisterWindow()
    {
        #region RankV2
        WindowManager.RegistWindow<RankV2Window>("UIPanel/RankV2Window");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RankV2_InitRegisterPacket()
    {
        #region RankV2
        // RecvRank is bound only to the _V2 wealth rank constant.
        packetManager.AddUnPacket<RecvRank>(MsgType.WEALTH_RANK_RESPONSE_V2);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RechargeFund_InitRegisterWindow()
    {
        #region RechargeFund
        WindowManager.RegistWindow<RechargeFundWindow>("UIPanel/RechargeFundWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RoomTable_InitRegisterWindow()
    {
        #region RoomTable
        // RoomTableWindow loads RoomTablePanel; its decoder for ROOM_TABLE_RESPONE is bound in
        // RoomTable_InitRegisterPacket.
        WindowManager.RegistWindow<RoomTableWindow>("UIPanel/RoomTablePanel");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RoomTable_InitRegisterPacket()
    {
        #region RoomTable
        packetManager.AddUnPacket<RecvRoomTable>(MsgType.ROOM_TABLE_RESPONE);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Service_InitRegisterWindow()
    {
        #region Service
        // ServiceWindow loads ServicePanel, a Panel-suffixed path like the account ones.
        WindowManager.RegistWindow<ServiceWindow>("UIPanel/ServicePanel");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Setting_InitRegisterWindow()
    {
        #region Setting
        WindowManager.RegistWindow<SettingWindow>("UIPanel/SettingWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Share_InitRegisterWindow()
    {
        #region Share
        WindowManager.RegistWindow<ShareTaskDescWindow>("UIPanel/ShareTaskDescWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Tropedo_InitRegisterWindow()
    {
        #region Tropedo
        // Torpedo windows, plus PointExplainWindow, which is grouped under this region.
        WindowManager.RegistWindow<TorpedoWindow>("UIPanel/TorpedoWindow");
        WindowManager.RegistWindow<TorpedoGiveConfirmWindow>("UIPanel/TorpedoGiveConfirmWindow");
        WindowManager.RegistWindow<PointExplainWindow>("UIPanel/PointExplainWindow");
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UploadImage_InitRegisterPacket()
    {
        #region UploadImage
        // RecvUploadCheck decodes PROTO_RSP_GETUPLOADTOKEN; uploads register no window or login
        // step in this class.
        packetManager.AddUnPacket<RecvUploadCheck>(MsgType.PROTO_RSP_GETUPLOADTOKEN);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UserLevel_InitManagerAfterStartFrame()
    {
        #region UserLevel
        // UserLevelManager is added with AddManager, not AddMonoManager, through Manager.Instance.
        Manager.Instance.MgrList.AddManager<UserLevelManager>();
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UserLevel_InitRegisterPacket()
    {
        #region UserLevel
        // Three level messages: a response, a level-up notify and a sync. RecvUserLevel shares its
        // stem with ReqUserLevel queued in UserLevel_AddSendPacketAfterLogin.
        packetManager.AddUnPacket<RecvUserLevel>(MsgType.USER_LEVEL_RESPONSE);
        packetManager.AddUnPacket<RecvUserLevelUp>(MsgType.USER_LEVEL_UP_NOTIFY);
        packetManager.AddUnPacket<RecvUserLevelSync>(MsgType.USER_LEVEL_SYNC);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UserLevel_AddSendPacketAfterLogin()
    {
        #region UserLevel
        loginPacketManager.addSendMsg<ReqUserLevel>();
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void VerifyCode_InitRegisterPacket()
    {
        #region VerifyCode
        // Only the _V2 verify-code constant is bound.
        packetManager.AddUnPacket<RecvVerifyCode>(MsgType.VERIFY_CODE_RESPONSE_V2);
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void VipPrivileges_InitRegisterWindow()
    {
        #region VipPrivileges
        // VipPrivilegesWindow is registered alone; VIP_BUTTON as a switch key appears in
        // InitStartWindow, not here.
        WindowManager.RegistWindow<VipPrivilegesWindow>("UIPanel/VipPrivilegesWindow");
        #endregion
    }

    /// <summary>
    /// Windows used in the game scene. The dole decoders, RecvDoleInfo and RecvGetDole, are bound
    /// in GameScene_InitRegisterPacket.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GameScene_InitRegisterWindow()
    {
        WindowManager.RegistWindow<DoleWindow>("UIPanel/DoleWindow");
        WindowManager.RegistWindow<ExitRoomConfirmWindow>("UIPanel/ExitRoomConfirmWindow");
    }

    /// <summary>
    /// Game-scene decoders with twenty bindings, the largest group here. They cover scene info and
    /// state, joining, seat and info changes, shooting and catching fish, money and item gains,
    /// torpedo and equipment syncs, the energy gun, leaving, dole, lock-on start and end, and skill
    /// duration. Like the other scene methods it has no #region.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GameScene_InitRegisterPacket()
    {
        packetManager.AddUnPacket<RecvSceneInfo>(MsgType.SCENERESPONE);
        packetManager.AddUnPacket<RecvSceneState>(MsgType.SCENESTATERESPONE);
        packetManager.AddUnPacket<RecvUserJoin>(MsgType.PLAYERJOINRESPONE);
        packetManager.AddUnPacket<RecvUserGainMoneyNotify>(MsgType.USER_GAIN_MONEY_NOTIFY);
        packetManager.AddUnPacket<RecvGetItem>(MsgType.FISH_GAIN_ITEMS_NOTIFY);
        packetManager.AddUnPacket<RecvUserShoot>(MsgType.SHOOTRESPONE);
        packetManager.AddUnPacket<RecvUserTorpedoSync>(MsgType.USE_TORPEDO_TIEM_SYNC);
        packetManager.AddUnPacket<RecvSyncBarbette>(MsgType.WEARED_ITEMS_SYNC);
        // PROTO_DOUBLE_REWARD and its READY variant are decoded as RecvEnergyGun and
        // RecvEnergyGunReady. Type and constant names differ, so search by either when tracing.
        packetManager.AddUnPacket<RecvEnergyGun>(MsgType.PROTO_DOUBLE_REWARD);
        packetManager.AddUnPacket<RecvEnergyGunReady>(MsgType.PROTO_DOUBLE_REWARD_READY);
        packetManager.AddUnPacket<RecvSyncScene>(MsgType.SYNC_SCENE_RESPONE);
        packetManager.AddUnPacket<RecvCatchFish>(MsgType.HITFISHRESPONE);
        packetManager.AddUnPacket<RecvChangeSeat>(MsgType.CHANGE_SEAT_RESPONE);
        packetManager.AddUnPacket<RecvUserChangeInfo>(MsgType.PLAYERINFOCHANGERESPONE);
        packetManager.AddUnPacket<RecvQuitRoom>(MsgType.OUTGAMERESPONE);
        packetManager.AddUnPacket<RecvDoleInfo>(MsgType.ACCOUNTALMSINFORESPONE);
        packetManager.AddUnPacket<RecvGetDole>(MsgType.ACCOUNTALMSRESPONE);
        // Lock-on end uses USER_TRACKSKILL_END_NOTIFY while start uses
        // USER_TRACK_FISH_NOTIFY_SYNC; the two constants follow different naming.
        packetManager.AddUnPacket<RecvLockFishEndNotify>(MsgType.USER_TRACKSKILL_END_NOTIFY);
        packetManager.AddUnPacket<RecvLockFishStartNotify>(MsgType.USER_TRACK_FISH_NOTIFY_SYNC);
        packetManager.AddUnPacket<RecvSkillCDTimeNotify>(MsgType.USER_SKILL_DURATION_NOTIFY);
    }

    /// <summary>
    /// FishingCopyWindow is the only hall-scene window; HallScene_InitRegisterPacket below binds
    /// nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HallScene_InitRegisterWindow()
    {
        WindowManager.RegistWindow<FishingCopyWindow>("UIPanel/FishingCopyWindow");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HallScene_InitRegisterPacket()
    {
    }
}
