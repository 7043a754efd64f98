/*
 * Account state for the signed-in user: a login type enum, account info request codes, and a
 * manager. The manager takes login, currency, recharge and level responses, stores coin, bank
 * coin, icon, access token and head image, and sends signature (autograph) queries and changes.
 * Binding and permission checks, such as mobile binding, password change and recharge, are bool
 * methods.
 */
using LitJson;

namespace QWLib
{
    /// <summary>
    /// NOT_LOGINED is 0, so an unset account type reads as not logged in.
    /// </summary>
    public enum ACCOUNT_TYPE
    {
        NOT_LOGINED = 0,
        GUEST = 1,
        SDK = 2,
        MOBILE = 3,
        WECHAT = 4,
    }

    /// <summary>
    /// Only codes 1 and 9 are named; 2 to 8 have no member.
    /// </summary>
    public enum ACCOUNT_INFO_TYPE
    {
        Req_Autograph_Info = 1,         //请求签名信息
        Change_Autograph_Info = 9,     //改变签名信息
 }

    public interface IAccountManger {
        int BindAward { get; }
        string TempHeadName { get; set; }
        void RecvInfo(FishStructs.LoginRespone msg);
        bool IsSelf(uint uin);
        void SetCoin(uint coin);
        //设置银行里的钱
        void SetBankCoin(uint bankCoin);
        void SetIcon(string icon);
        void SetAccessToken(string accessToken);
        void SetUserCurrencyRespone(FishStructs.UserCurrencyRespone msg);
        void SetRechargeRespone(FishStructs.RechargeRespone msg);
        void SetUserLevelResponse(FishStructs.protoUserLevelResponse msg);
        /// <summary>
        /// Takes the update as data plus an operation code and value; OnUpdateUserInfo takes only
        /// the operation code.
        /// </summary>
        void UpdateUserInfo(string data, UserInfoUpdateOperateCodeType type, string value);
        void OnUpdateUserInfo(UserInfoUpdateOperateCodeType type);
        bool CanBindMobile();
        bool isShowFinger { get; set; }
        bool AlreadyBind();
        bool CanChgPasswd();
        void ReqAutographInfo();
        void SetAutographInfo(FishStructs.protoQueryAcctInfoResponse msg);
        void ReqChgAutographInfo(string autograph);
        void RecvChgAutographInfo(FishStructs.protoHallUpdateAcctInfoResponse msg);
        bool CanRecharge();
        void saveHeadImage(string url);
        string getHeadImage();
        bool isVerify { get; set; }
        string GetEncodePasswd(string phone, string passwd);
        void ReqUpdateUserInfo();
    }
}
