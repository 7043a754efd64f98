/*
 * Rebuilds the notice store from a server notice reply, always clearing it first and always
 * reporting the message as handled.
 */
using System;
using QWLib;
namespace QWPacket
{
	public class RecvNoticeResp : RecvMsgBase
    {
      protected override bool OnRecv()
            {
                FishStructs.UpdateSvrNoticeRespone response = new FishStructs.UpdateSvrNoticeRespone(msgdata);
                QWData.DataModule<QWData.DataNotice>.Instance.Clear();

                // Server notices are used only when the reply has entries and DataSwitch reports
                // BULLET_SWITCH; otherwise one built-in notice replaces them.
                if (response.data != null && response.data.Count != 0
                    && QWData.DataModule<QWData.DataSwitch>.Instance.SwitchFlag(SwitchDefine.BULLET_SWITCH, false))
                {
                    foreach (FishStructs.NoticeData noticeData in response.data)
                    {
                        QWData.NoticeItem item = new QWData.NoticeItem();
                        item.level = (int)noticeData.level;
                        item.time = noticeData.time;
                        item.title = noticeData.title;
                        item.content = noticeData.note;
                        QWData.DataModule<QWData.DataNotice>.Instance.add(item);
                    }
                    // Sorting after all adds puts higher levels and newer dates first for readers
                    // of getDataList.
                    QWData.DataModule<QWData.DataNotice>.Instance.Sort();
                    return true;
                }

                // The fallback notice has level 0 and today's date in "yyyy.M.d" form, which
                // NoticeItem.getTime can split on '.'.
                QWData.NoticeItem noticeItem = new QWData.NoticeItem();
                noticeItem.level = 0;
                DateTime now = DateTime.Now;
                DateTime localNow = now.ToLocalTime();
                noticeItem.time = localNow.ToString("yyyy.M.d");
                noticeItem.title = Singleton<ClientInfo>.Instance.appName;
                // With an app name, key 10200014 is used as a format string that takes the name;
                // without one, the text for key 10200002 is shown as is.
                if (!Extension.IsNullOrEmpty(Singleton<ClientInfo>.Instance.appName))
                {
                    noticeItem.content = string.Format(LanguageManager.getValueEx(10200014), Singleton<ClientInfo>.Instance.appName);
                }
                else
                {
                    noticeItem.content = LanguageManager.getValueEx(10200002);
                }
                QWData.DataModule<QWData.DataNotice>.Instance.add(noticeItem);
                return true;
            }
	}
}
