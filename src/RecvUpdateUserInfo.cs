/*
 * Handles the reply to an account-info update. A flag of 1 counts as success and routes the
 * reply's type field to onSuccuss; any other flag is treated as an error code for onFail. On
 * success the account manager learns which operation finished, and a per-operation localized
 * notice is shown. On failure a message from the UserInfoUpdate error group is shown. OnRecv
 * returns true either way.
 */
using QWLib;
using static QWLib.Utility;
using UnityEngine;

public class RecvUpdateUserInfo:RecvMsgBase
{
	protected override bool OnRecv()
	{
		FishStructs.UpdateAcctInfoRespone tRet = new FishStructs.UpdateAcctInfoRespone(msgdata);
            // For example, flag 1 with type 3 calls onSuccuss(3), while flag 5 calls onFail(5) and
            // never reads type.
            if (tRet.flag == 1u)
                onSuccuss(tRet.type);
            else
                onFail(tRet.flag);
        return true;
	}
    /// <summary>
    /// Despite its name, errCode here holds the operation type taken from the reply, not an error.
    /// </summary>
    void onSuccuss(uint errCode)
    {
        // Converts the raw type to the enum, passing None as the default. None matches no case
        // below, so for it only the account manager is notified.
        UserInfoUpdateOperateCodeType tType = (UserInfoUpdateOperateCodeType)EnumTool.GetEnumValue<UserInfoUpdateOperateCodeType>((int)errCode, UserInfoUpdateOperateCodeType.None);
        // The account manager is informed before any notice is shown, and this happens for every
        // type.
        ManagerBase<AccountManger, IAccountManger>.Instance.OnUpdateUserInfo(tType);

        switch (tType)
        {
            // A head update shows no notice; only the account manager call above applies.
            case UserInfoUpdateOperateCodeType.UpdateHead:
                break;
            case UserInfoUpdateOperateCodeType.UpdateNick:
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100000), null);
                break;
            case UserInfoUpdateOperateCodeType.GetMsisdVerifyCode:
            case UserInfoUpdateOperateCodeType.GetEMailVerifyCode:
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100015), null);
                break;
            case UserInfoUpdateOperateCodeType.BindPhone:
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100059), null);
                // Phone binding is the only case that also logs the success and calls
                // ResetReqVerifyCodeTime on the verify-code manager.
                Singleton<LogManager, ILogManager>.Instance.BindSucc();
                ManagerBase<VerifyCodeManager, IVerifyCodeManager>.Instance.ResetReqVerifyCodeTime();
                break;
            case UserInfoUpdateOperateCodeType.BindEmail:
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100059), null);
                break;
            case UserInfoUpdateOperateCodeType.UpdatePassword:
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010012), null);
                break;
        }

    }
    void onFail(uint errCode)
    {
        // The reply flag is reinterpreted as a result code. Any code not listed falls to default,
        // which shows the same error-group message.
        UserInfoUpdateResultCodeType tType = (UserInfoUpdateResultCodeType)(int)errCode;
        switch (tType)
        {
            // Every case except LessMoney shows only the error-group message for the code, so
            // these branches behave alike.
            case UserInfoUpdateResultCodeType.VerifyCodeErr:
                MessageNotify.Instance.showMessageNotify(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg((int)errCode, ErrorGroup.UserInfoUpdate), null);
                break;
            case UserInfoUpdateResultCodeType.NickEmpty:
            case UserInfoUpdateResultCodeType.NickIllege:
            case UserInfoUpdateResultCodeType.NickRepeat:
            case UserInfoUpdateResultCodeType.GetMobileIdentifyErr:
            case UserInfoUpdateResultCodeType.GetMailIdentifyErr:
            case UserInfoUpdateResultCodeType.GetMobileIdAndPasswordErr:
            case UserInfoUpdateResultCodeType.SetPictureErr:
                MessageNotify.Instance.showMessageNotify(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg((int)errCode, ErrorGroup.UserInfoUpdate), null);
                break;
            case UserInfoUpdateResultCodeType.OldPasswordErr:
                MessageNotify.Instance.showMessageNotify(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg((int)errCode, ErrorGroup.UserInfoUpdate), null);
                break;
            case UserInfoUpdateResultCodeType.LessCoin:
                MessageNotify.Instance.showMessageNotify(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg((int)errCode, ErrorGroup.UserInfoUpdate), null);
                break;
            case UserInfoUpdateResultCodeType.LessMoney:
                MessageNotify.Instance.showMessageNotify(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg((int)errCode, ErrorGroup.UserInfoUpdate), null);
                // LessMoney adds a second notice: string 2054 when the DIAMOND switch check is
                // true, otherwise 10100016. The break inside the if keeps the two from both
                // showing.
                if (QWData.DataModule<QWData.DataSwitch>.Instance.SwitchFlag(SwitchDefine.DIAMOND, false))
                {
                    MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(2054), null);
                    break;
                }
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100016), null);
                break;
            default:
                MessageNotify.Instance.showMessageNotify(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg((int)errCode, ErrorGroup.UserInfoUpdate), null);
                break;
        }
    }
}
