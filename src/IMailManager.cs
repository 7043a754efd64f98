using System.Collections.Generic;
using FishStructs;
using QWData;

/// <summary>
/// 邮件接口
/// </summary>
public interface IMailManager
{
    //请求邮件列表
    void SendMailListReq(uint index = 0);
    //设置邮件列表
    void SetMailList(List<NewMailInfo> mail_list);
    //请求邮件未领取奖励
    void SendMailRewardReq(int mailId);
    //接收未领取奖励结果
    void OnRecvMailRewardRsp(int result);
    //请求已读邮件
    void SendReadMailReq(uint mailID);
    //接收已读邮件结果
    void OnRecvReadMailRsp(CurrentMailInfo info);
    //收到新邮件
    void OnRecvNewMail(List<NewMailInfo> mail_list);
}
