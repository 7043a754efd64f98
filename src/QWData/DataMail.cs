/*
 * Keeps the client's mail list for the session, plus the page counters shown with it. Mail joins
 * at the end through AddMail or at the front through InsertMail. It leaves by id through
 * RemoveMail and is read back as an array copy. OnLogin and OnLogout both empty the list, so one
 * account's mail is not carried into the next. SetSelectedMailItem writes the selection straight
 * onto the stored items, so any view holding those objects sees the flag change.
 */
using System.Collections.Generic;

namespace QWData
{
    //描述单封邮件的数据协议

    public class CurrentMailInfo
    {
        /// 邮件唯一ID
        public int id;

        /// 邮件内容
        public string content;

        /// 邮件附件金币
        public int coin;

        /// 邮件附件点卷
        public int ticket;

        /// 邮件附件点现金
        public int money;

        /// 邮件附件物品
        public string items;
    }

    public class MailItem
    {
        /////邮件ID
        public uint mailId;

        /////发送人
        public string senderName;

        /////主题
        public string title;

        /////邮件种类
        public int mailType;

        /////发送时间
        public string sendTime;

        /// <summary>
        /// Written by SetSelectedMailItem: true on each item whose mailId matches the chosen id,
        /// false on every other item.
        /// </summary>
        public bool isSelected;

        public UnityEngine.UI.ToggleGroup toggleGroup;
    }

    public class DataMail : DataModule<DataMail>
    {
        private List<MailItem> _mailList = new List<MailItem>();

        public uint TotalPages { get; set; }                    //获取总页码数
        public uint CurrentPage { get; set; }                   //获取当前列表数据显示的页码

        public void AddMail(MailItem mail)                      //新增一封邮件
        {
            if (mail == null)
                return;
            // Contains uses reference equality because MailItem does not override Equals. This
            // only stops the same object being added twice; a different object with the same
            // mailId is still added.
            if (_mailList.Contains(mail))
                return;
            _mailList.Add(mail);
        }

        public void InsertMail(MailItem mail)                   //新增一封邮件
        {
            if (mail == null)
                return;
            if (_mailList.Contains(mail))
                return;
            // Index 0 puts the mail at the top of the list, ahead of mail added by AddMail.
            _mailList.Insert(0, mail);
        }

        public void RemoveMail(int mailId)                      //删除一封邮件
        {
            for (int i = 0; i < _mailList.Count; i++)
            {
                if (_mailList[i].mailId == mailId)
                {
                    _mailList.RemoveAt(i);
                    continue;
                }
            }
        }

        public MailItem[] GetMailList()                         //获取邮件列表
        {
            // Returns a new array, so callers can't change the list's order or length, though the
            // items in it are the same objects.
            return _mailList.ToArray();
        }

        public int GetMailCount()                               //获取邮件个数
        {
            return _mailList.Count;
        }

        public override void OnLogin()
        {
            base.OnLogin();
            Clear();
        }

        public override void OnLogout()
        {
            base.OnLogout();
            Clear();
        }

        public override void Clear()
        {
            _mailList.Clear();
        }

        public void SetSelectedMailItem(uint mailId)
        {
            foreach (MailItem mailItem in _mailList)
            {
                if (mailItem.mailId == mailId)
                {
                    mailItem.isSelected = true;
                    continue;
                }
                mailItem.isSelected = false;
            }
        }
    }
}
