/*
 * Builds a ResetPasswdNewRequest and sends it to the verify-code server. One overload takes raw
 * phone, password and code, with source and channel from ClientInfo. The other takes a
 * ReqResetPwdInfo that carries its own source and channel. Both overloads encode the password
 * together with the phone number through AccountManger before sending.
 */
using FishStructs;
using QWLib;
using QWPacket;
using UnityEngine;

namespace QWPacket
{
    public class ReqResetPwd : ReqMsgBase
    {
        // 向服务器发送
        public void Req(string phoneNum, string pwd, string verifyCode)
        {
            var reqResetPwd = new ResetPasswdNewRequest();
            reqResetPwd.msisdn = phoneNum;
            reqResetPwd.verify_code = verifyCode;
            
            reqResetPwd.new_passwd = AccountManger.Instance.GetEncodePasswd(phoneNum, pwd);

            reqResetPwd.source = ClientInfo.Instance.source;
            reqResetPwd.channel = ClientInfo.Instance.channel;
            Send(reqResetPwd, ServerType.VERIFY_CODE_SERVER);
        }

        // 向服务器发送
        public void Req(ReqResetPwdInfo data)
        {
            // A null or destroyed info object sends nothing.
            if (data.IsNullOrDestroyed())
                return;

            var reqResetPwd = new ResetPasswdNewRequest();
            reqResetPwd.msisdn = data.phoneNum;
            reqResetPwd.verify_code = data.verifyCode;

            reqResetPwd.new_passwd = AccountManger.Instance.GetEncodePasswd(data.phoneNum, data.passwd);

            reqResetPwd.source = data.source;
            reqResetPwd.channel = data.channel;
            Send(reqResetPwd, ServerType.VERIFY_CODE_SERVER);
        }

    }
}
