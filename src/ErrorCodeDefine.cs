/*
 * Fills the error-code manager with a message for each numeric error code, each tagged with an
 * ErrorGroup. init is the only public method and runs five registration steps in a fixed order,
 * each pairing codes with text fetched from LanguageManager.getValueEx at that moment. The same
 * number means different things per group, so code 2 gets separate texts under UserInfoUpdate,
 * AuthErrorCode and ActivityErrorCode. Enum-typed codes go through addDefaultMsg, which stores a
 * generic text with the number appended. Within UserInfoUpdate, codes 2 to 7 are each added twice
 * with different texts.
 */
using System;
using QWLib;

public class ErrorCodeDefine
{
    /// <summary>
    /// Public, static and not readonly, so any code can reassign it; the same value 0 is also
    /// registered as an ordinary message code in the ActivityErrorCode group.
    /// </summary>
    public static int SUCCESS_CODE = 0;
    /// <summary>
    /// Text form of SUCCESS_CODE; nothing ties the two together, so changing one means changing the
    /// other by hand.
    /// </summary>
    public static String SUCCESS_CODE_STR = "0";

    /// <summary>
    /// Must run once the language data can be read, because every message is fetched from
    /// LanguageManager here rather than when an error is shown; calling it twice repeats every
    /// addMsg call.
    /// </summary>
    public static void init()
    {
        // Each step gets ErrorCodeManager.Instance as a plain object and casts it to
        // IErrorCodeManager, so an instance that does not implement that interface throws
        // InvalidCastException here and the later steps never run.
        initGlobalErrorCode(ErrorCodeManager.Instance);
        initUserInfoUpdateErrorCode(ErrorCodeManager.Instance);
        initAuthErrorCode(ErrorCodeManager.Instance);
        initDisconntErrorCode(ErrorCodeManager.Instance);
        initActivityRewardErrorCode(ErrorCodeManager.Instance);
    }

    

    /***
     * 全局错误码
     * 比如网络问题、协议过期，强制退出。
     * 1、-1错误码，网络中断超时后，自动抛出此错误
     * 2、100-200用于protoCommon.UnifyMsgRes.Code
     * 因为所有协议返回值中都包含返回码code，并且是全局唯一的，所以在通用协议UnifyMsgRes中进行配置全局错误码
     * ***/
    private static void initGlobalErrorCode(object mgr)
    {
        ((IErrorCodeManager)mgr).addMsg(-1, LanguageManager.getValueEx((int)1015), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(101, LanguageManager.getValueEx((int)126010), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(102, LanguageManager.getValueEx((int)126008), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(103, LanguageManager.getValueEx((int)126007), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(104, LanguageManager.getValueEx((int)126009), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(105, LanguageManager.getValueEx((int)3002), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(106, LanguageManager.getValueEx((int)3023), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(107, LanguageManager.getValueEx((int)3024), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(108, LanguageManager.getValueEx((int)3025), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(109, LanguageManager.getValueEx((int)3026), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(110, LanguageManager.getValueEx((int)3027), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(111, LanguageManager.getValueEx((int)3028), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(112, LanguageManager.getValueEx((int)3029), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(113, LanguageManager.getValueEx((int)3003), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(114, LanguageManager.getValueEx((int)3004), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(115, LanguageManager.getValueEx((int)3005), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(116, LanguageManager.getValueEx((int)3006), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(117, LanguageManager.getValueEx((int)3007), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(118, LanguageManager.getValueEx((int)3008), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(119, LanguageManager.getValueEx((int)3009), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(120, LanguageManager.getValueEx((int)3030), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(121, LanguageManager.getValueEx((int)3031), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(122, LanguageManager.getValueEx((int)3032), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(124, LanguageManager.getValueEx((int)3033), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(125, LanguageManager.getValueEx((int)3034), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(127, LanguageManager.getValueEx((int)998907), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(128, LanguageManager.getValueEx((int)998908), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(130, LanguageManager.getValueEx((int)3035), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(201, LanguageManager.getValueEx((int)3036), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(203, LanguageManager.getValueEx((int)3037), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(204, LanguageManager.getValueEx((int)3017), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(205, LanguageManager.getValueEx((int)3038), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(206, LanguageManager.getValueEx((int)3018), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(207, LanguageManager.getValueEx((int)3039), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(208, LanguageManager.getValueEx((int)3040), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(210, LanguageManager.getValueEx((int)3041), ErrorGroup.Global);
        ((IErrorCodeManager)mgr).addMsg(214, LanguageManager.getValueEx((int)3042), ErrorGroup.Global);
    }

    /**********
     1（错误）：错误 做这个更新操作过程中遇到了非预期的错误，账号码不对，失败了
    2（提醒）：刷新请求正空 你的刷新过于频繁啊，个人信息刷新和群信息刷新都可以有这个
    3（错误）：权限不足
    4（错误）：信息更新不成功 做这个更新操作过程中遇到了逻辑错误
    5（错误）：物理消耗不足
    7（错误）：功能关闭
    8（错误）：信息更新不成功 做这个更新操作过程中遇到了逻辑错误
    9（错误）：您已被踢出 您还有资格做群信息刷新，但是，您已经被群踢了
    10错误）：信息更新不成功 做这个更新操作过程中遇到了逻辑错误
    11（错误）：信息更新不成功 做这个更新操作过程中遇到了逻辑错误，指定的群信息不存在
    12（提醒）：刷新失败 刷新请求有过，但是网络异常，结果没有启动  联想到“网络异常”的错误说明
     ***********/
    private static void initUserInfoUpdateErrorCode(object mgr)
    {
        ((IErrorCodeManager)mgr).addMsg(1, LanguageManager.getValueEx((int)10100000), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(2, LanguageManager.getValueEx((int)10010012), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(3, LanguageManager.getValueEx((int)10100059), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(4, LanguageManager.getValueEx((int)10100059), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(5, LanguageManager.getValueEx((int)10010021), ErrorGroup.UserInfoUpdate);//功能暂未开启，敬请期待
        ((IErrorCodeManager)mgr).addMsg(6, LanguageManager.getValueEx((int)10010021), ErrorGroup.UserInfoUpdate);//功能暂未开启，敬请期待
        ((IErrorCodeManager)mgr).addMsg(7, LanguageManager.getValueEx((int)10010021), ErrorGroup.UserInfoUpdate);//功能暂未开启，敬请期待
        ((IErrorCodeManager)mgr).addMsg(2, LanguageManager.getValueEx((int)10100015), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(3, LanguageManager.getValueEx((int)10100015), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(4, LanguageManager.getValueEx((int)10010013), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(5, LanguageManager.getValueEx((int)10010014), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(6, LanguageManager.getValueEx((int)10010015), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(7, LanguageManager.getValueEx((int)10010016), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(8, LanguageManager.getValueEx((int)10100060), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(9, LanguageManager.getValueEx((int)10100061), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(10, LanguageManager.getValueEx((int)10100062), ErrorGroup.UserInfoUpdate);
        ((IErrorCodeManager)mgr).addMsg(12, LanguageManager.getValueEx((int)2053), ErrorGroup.UserInfoUpdate);
    }

    /// <summary>
    /// Registers a generic message for an enum-valued code: the text under key 1013, a line break,
    /// then the number. For a member whose underlying value is 7, the stored text is the 1013
    /// string, "\r\n", then "Errcode=7".
    /// </summary>
    private static void addDefaultMsg(Enum key, ErrorGroup group)
    {
        // Convert.ToInt32 turns the boxed enum into its underlying number; an enum value outside
        // the int range throws OverflowException.
        int code = Convert.ToInt32(key);
        // Unlike the init methods, this writes through ManagerBase<ErrorCodeManager,
        // IErrorCodeManager>.Instance rather than a passed-in manager, so it takes no manager
        // argument; the second Convert.ToInt32 on an int only feeds the string concatenation.
        ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.addMsg(code, LanguageManager.getValueEx((int)1013) + "\r\n" + "Errcode=" + Convert.ToInt32(code), group);
    }

    /// <summary>
    /// Disconnect reasons mix enum members, which get the generic coded text, with explicit codes
    /// 1001 to 1005 and 1008; 1002 and 1003 share text 1031, and 1008 uses key 1013 without the
    /// Errcode suffix.
    /// </summary>
    private static void initDisconntErrorCode(object mgr)
    {
        addDefaultMsg(DisConnectType.CHANGE_ACCOUNT, ErrorGroup.DisConnectType);
        ((IErrorCodeManager)mgr).addMsg(1001, LanguageManager.getValueEx((int)1037), ErrorGroup.DisConnectType);
        ((IErrorCodeManager)mgr).addMsg(1002, LanguageManager.getValueEx((int)1031), ErrorGroup.DisConnectType);
        ((IErrorCodeManager)mgr).addMsg(1003, LanguageManager.getValueEx((int)1031), ErrorGroup.DisConnectType);
        ((IErrorCodeManager)mgr).addMsg(1004, LanguageManager.getValueEx((int)1038), ErrorGroup.DisConnectType);
        ((IErrorCodeManager)mgr).addMsg(1005, LanguageManager.getValueEx((int)1034), ErrorGroup.DisConnectType);
        // These two members also get only the generic text, so their messages differ from each
        // other only by the appended number.
        addDefaultMsg(DisConnectType.ILLEGAL_SOURCE, ErrorGroup.DisConnectType);
        addDefaultMsg(DisConnectType.ILLEGAL_PROTOCOL, ErrorGroup.DisConnectType);

        ((IErrorCodeManager)mgr).addMsg(1008, LanguageManager.getValueEx((int)1013), ErrorGroup.DisConnectType);
    }

    /// <summary>
    /// The seven enum members registered first each receive the generic coded text; the explicit
    /// codes that follow share texts in pairs, with 2 and 6 both mapped to 1034 and 10 and 19 both
    /// mapped to 1035.
    /// </summary>
    private static void initAuthErrorCode(object mgr)
    {
        // Enum defaults go in before the explicit codes, so if a member's value equals one of the
        // explicit numbers, the result depends on how addMsg treats a repeated code in the same
        // group.
        addDefaultMsg(AuthErrorCode.errPendingNew, ErrorGroup.AuthErrorCode);
        addDefaultMsg(AuthErrorCode.errProtoFault, ErrorGroup.AuthErrorCode);
        addDefaultMsg(AuthErrorCode.errIpForbid, ErrorGroup.AuthErrorCode);
        addDefaultMsg(AuthErrorCode.errDevForbid, ErrorGroup.AuthErrorCode);
        addDefaultMsg(AuthErrorCode.errSysFault, ErrorGroup.AuthErrorCode);
        addDefaultMsg(AuthErrorCode.errAccountBinded, ErrorGroup.AuthErrorCode);
        addDefaultMsg(AuthErrorCode.errFetchCoinFailure, ErrorGroup.AuthErrorCode);

        ((IErrorCodeManager)mgr).addMsg(9, LanguageManager.getValueEx((int)1020), ErrorGroup.AuthErrorCode);
        ((IErrorCodeManager)mgr).addMsg(15, LanguageManager.getValueEx((int)1033), ErrorGroup.AuthErrorCode);
        ((IErrorCodeManager)mgr).addMsg(2, LanguageManager.getValueEx((int)1034), ErrorGroup.AuthErrorCode);
        ((IErrorCodeManager)mgr).addMsg(6, LanguageManager.getValueEx((int)1034), ErrorGroup.AuthErrorCode);
        ((IErrorCodeManager)mgr).addMsg(7, LanguageManager.getValueEx((int)1031), ErrorGroup.AuthErrorCode);
        ((IErrorCodeManager)mgr).addMsg(8, LanguageManager.getValueEx((int)1038), ErrorGroup.AuthErrorCode);
        ((IErrorCodeManager)mgr).addMsg(13, LanguageManager.getValueEx((int)1030), ErrorGroup.AuthErrorCode);
        ((IErrorCodeManager)mgr).addMsg(10, LanguageManager.getValueEx((int)1035), ErrorGroup.AuthErrorCode);

        ((IErrorCodeManager)mgr).addMsg(19, LanguageManager.getValueEx((int)1035), ErrorGroup.AuthErrorCode);
    }

    /// <summary>
    /// Code 0 gets its own text in this group, so in activity replies the SUCCESS_CODE value also
    /// carries message 2059; codes 2 to 4 map to consecutive text keys 10520017 to 10520019.
    /// </summary>
    private static void initActivityRewardErrorCode(object mgr)
    {
        ((IErrorCodeManager)mgr).addMsg(0, LanguageManager.getValueEx((int)2059), ErrorGroup.ActivityErrorCode);
        ((IErrorCodeManager)mgr).addMsg(2, LanguageManager.getValueEx((int)10520017), ErrorGroup.ActivityErrorCode);
        ((IErrorCodeManager)mgr).addMsg(3, LanguageManager.getValueEx((int)10520018), ErrorGroup.ActivityErrorCode);
        ((IErrorCodeManager)mgr).addMsg(4, LanguageManager.getValueEx((int)10520019), ErrorGroup.ActivityErrorCode);
    }


}
