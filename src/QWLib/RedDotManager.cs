/*
 * Keeps red-dot badge state per RedDotGroup and the UI receivers that display it, indexed by
 * integer type. State comes in two ways: server records through RecvRedDotInfo, and local senders
 * through SendEvent. Both paths store the state in a per-group RedDotGroupInfo via setData, push
 * it to the live receivers registered for that type via sendData, and raise updateRedDot.
 * Receivers register through CreateRecver and read any state stored earlier via GetDataItem when
 * they start. Clear, which also runs on logout, drops all receivers and state and lets
 * ReqRedDotInfo request again.
 */
using QWPacket;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QWLib
{
    /// <summary>
    /// 红点管理
    /// </summary>
    public class RedDotManager : ManagerBase<RedDotManager, IRedDotManager>, IRedDotManager
    {


       private Dictionary<RedDotType, SwitchDefine> redDotSwtich = new Dictionary<RedDotType, SwitchDefine>();

        /// <summary>
        /// Any type without an entry in redDotSwtich yields SwitchDefine.None.
        /// </summary>
        public SwitchDefine GetReddotSwitch(RedDotType type)
        {
            if (redDotSwtich.ContainsKey(type))
            {
                return redDotSwtich[type];
            }
            return SwitchDefine.None;
        }

      
        /// <summary>
        ///请求红点信息
        /// </summary>
        public void ReqRedDotInfo()
        {
            // Only the first call sends the request; the flag is reset only by Clear, so after
            // logout the next call asks the server again.
            if (!_hasReqReddotInfo)
            {
                _hasReqReddotInfo = true;
                ReqMsgBase.GetNewItem<QWPacket.ReqRedDotInfo>().Req();
            }
        }

        /// <summary>
        /// 接收红点信息
        /// </summary>
        /// <param name="info"></param>
        public void RecvRedDotInfo(List<FishStructs.RedPointInfo> info)
        {
            for (int i = 0, len = info.Count; i < len; i++)
            {
                FishStructs.RedPointInfo data = info[i];
                // The server sends these flags as integers, and only exactly 1 counts as true.
                bool clearFlag = data.clearFlag == 1;
                bool show = data.status == 1;
                // Records of any other redPointType are ignored; the type number itself is
                // converted to a RedDotGroup, falling back to Default when it matches no enum
                // value.
                if (data.redPointType==1
                    || data.redPointType == 5
                    || data.redPointType == 6)
                {
                    // Server records carry no count here, so 0 is stored and pushed.
                    setData((int)data.redPointId, show, 0, clearFlag, Utility.EnumTool.GetEnumValue<RedDotGroup>((int)data.redPointType, RedDotGroup.Default));
                    sendData((int)data.redPointId, show, 0);
                }
            }
            // One event is raised after the whole batch, without a type argument, unlike SendEvent
            // which passes the type.
            EventSystem.SendEvent(Event_Commen.updateRedDot);
        }

        /// <summary>
        /// 改变红点信息
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="status"></param>
        /// <param name="clearFlag"></param>
        public void ReqSetRedDotStatus(int type, int id, int status, int clearFlag)
        {
            ReqMsgBase.GetNewItem<QWPacket.ReqSetRedDotStatus>().Req(type, id, status, clearFlag);
        }

        /// <summary>
        /// 接收改变红点信息
        /// </summary>
        /// <param name="result"></param>
        public void RecvSetRedDotStatus(int result)
        {

        }


        /// <summary>
        /// 获取红点信息
        /// </summary>
        /// <param name="type"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public RedDotItem GetDataItem(int type, RedDotGroup group)
        {
            // Returns null until something has been stored for the group; RedDotRecver.Start
            // treats null as nothing to show.
            if (_redDotGroup.ContainsKey(group))
            {
                return _redDotGroup[group].GetDataItem(type);
            }

            return null;
        }

        public RedDotItem GetDataItem(RedDotType type, RedDotGroup group)
        {
            return GetDataItem((int)type, group);
        }

        /// <summary>
        /// 存储数据
        /// </summary>
        /// <param name="type"></param>
        /// <param name="show"></param>
        /// <param name="count"></param>
        private void setData(int type, bool show, int count, bool clearFlag, RedDotGroup group)
        {
            RedDotGroupInfo info;
            // Group state is created lazily on the first write to that group.
            if (!_redDotGroup.ContainsKey(group))
            {
                info = new RedDotGroupInfo();
                _redDotGroup.Add(group, info);
            }
            _redDotGroup[group].setData(type, show, count, clearFlag);
        }

        /// <summary>
        /// 发送接受者
        /// </summary>
        /// <param name="type"></param>
        /// <param name="show"></param>
        private void sendData(int type, bool show, int count)
        {
            List<IRedDotRecver> list = null;
            // Receivers are looked up by type only, so every receiver of this type is notified
            // whatever group it was created with.
            if (_recverDict.ContainsKey(type))
            {
                list = _recverDict[type];
            }
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count;i++)
                {
                    IRedDotRecver recver = list[i];
                    // Destroyed receivers are pruned while iterating; i-- undoes the shift.
                    // Example: with [A, B] and A destroyed, A is removed at i=0, i becomes -1 then
                    // 0, and B is still shown.
                    if (recver.IsNullOrDestroyed())
                    {
                        list.Remove(recver);
                        i--;
                    }
                    else
                    {
                        recver.Show(show,count);
                    }
                }
            }
        }

        /// <summary>
        /// State is stored first so a receiver created later reads it in Start, then pushed to live
        /// receivers, then announced with the type.
        /// </summary>
        public void SendEvent(int type, bool show, int count, RedDotGroup group)
        {
            setData(type, show, count, false, group);
            sendData(type, show, count);
            EventSystem.SendEvent(Event_Commen.updateRedDot, type);
        }

        public void SendEvent(RedDotType type, bool show, int count, RedDotGroup group)
        {
            SendEvent((int)type, show, count, group); 
        }


        public IRedDotRecver CreateRecver(RedDotType type, Transform parent, RedDotGroup group)
        {
            return CreateRecver((int)type, parent, Vector2.zero, group);
        }

        public IRedDotRecver CreateRecver(RedDotType type, Transform parent, Vector2 pos, RedDotGroup group)
        {
            return CreateRecver((int)type, parent, pos, group);
        }

        public IRedDotSender CreateSender(RedDotType type)
        {
            return CreateSender((int)type);
        }

        public IRedDotSender CreateSender(int type)
        {
            RedDotSender sender = new RedDotSender(type);
            // The sender always passes RedDotGroup.Default, so its dots are stored in that group.
            sender.func = SendEvent;
            return sender;
        }

        /// <summary>
        /// Starts at 1 &lt;&lt; 26 = 67108864; each anonymous receiver takes the next value, so
        /// these types never repeat and stay above any smaller type number.
        /// </summary>
        private int _curIndex  = 1 << 26;
        public IRedDotRecver CreateRecver(Transform parent)
        {
            return CreateRecver(_curIndex++, parent, Vector2.zero, RedDotGroup.Default);
        }

        public IRedDotRecver CreateRecver(Transform parent, Vector2 pos)
        {
            return CreateRecver(_curIndex++, parent, pos, RedDotGroup.Default);
        }

        public IRedDotRecver CreateRecver(int type, Transform trans)
        {
            return CreateRecver(type, trans, Vector2.zero, RedDotGroup.Default);
        }

        /// <summary>
        /// 创建接收者
        /// </summary>
        /// <param name="type">红点类型</param>
        /// <param name="trans">父节点</param>
        /// <param name="pos">相对于父node的位置</param>
        /// <param name="group">红点所属大类</param>
        /// <returns></returns>
        public IRedDotRecver CreateRecver(int type, Transform trans ,Vector2 pos,RedDotGroup group = RedDotGroup.Default)
        {
            RedDotRecver recver = null;
            // A null or destroyed parent yields null and nothing is registered.
            if (!trans.IsNullOrDestroyed())
            {
                // An existing RedDotRecver on the object is reused, and its type, position and
                // group are overwritten by this call.
                recver = trans.gameObject.GetComponent<RedDotRecver>();
            }
            else
            {
                return null;
            }
            if (recver == null)
            {
                recver = trans.gameObject.AddComponent<RedDotRecver>();
            }
            recver.dotType = type;
            recver.pos = pos;
            recver.group = group;
            if (!_recverDict.ContainsKey(type))
            {
                _recverDict[type] = new List<IRedDotRecver>();
            }
            // A receiver stays in the lists of the types it was created for before (one button can
            // show several types' dots), but is listed once per type.
            if (!_recverDict[type].Contains(recver))
            {
                _recverDict[type].Add(recver);
            }
            return recver;
        }

        public override void OnLogout()
        {
            // Logout discards all badge state and receiver registrations.
            base.OnLogout();
            Clear();
        }

        public override void Clear()
        {
            base.Clear();
            _recverDict.Clear();
            _redDotGroup.Clear();
            // Without this reset, ReqRedDotInfo would never request again in the next session.
            _hasReqReddotInfo = false;
        }

        public override void OnLeaveGame()
        {
            base.OnLeaveGame();
        }

        public override void OnLeaveHall()
        {
            base.OnLeaveHall();
        }


        /// <summary>
        /// Type to receivers shown for it; a receiver can appear under several types, and dead
        /// entries are removed only when sendData walks the list.
        /// </summary>
        private Dictionary<int, List<IRedDotRecver>> _recverDict = new Dictionary<int, List<IRedDotRecver>>();

        /// <summary>
        /// Stored state per group, read by GetDataItem and written by setData.
        /// </summary>
        private Dictionary<RedDotGroup, RedDotGroupInfo> _redDotGroup = new Dictionary<RedDotGroup, RedDotGroupInfo>();

        private bool _hasReqReddotInfo = false;
    }
}
