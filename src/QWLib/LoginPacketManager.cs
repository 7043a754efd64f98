/*
 * Holds back the end of login until the game server has answered a chosen set of packets. Other
 * code registers request types to send and packet ids to await. OnLogin hooks this object into the
 * packet manager, sends the queued requests and snapshots the awaited ids. OnRecvPacket strikes
 * each arriving id off the snapshot and, once it is empty, unhooks itself and raises LoginFinshed.
 */
using System.Collections.Generic;
using QWData;
using QWPacket;
using UnityEngine;

namespace QWLib
{
    public class LoginPacketManager : ManagerBase<LoginPacketManager, ILoginPacketManager>, ILoginPacketManager, IPacketRecver
    {
        private List<int> _waitResponseList = new List<int>();
        private List<int> _waitResponseListCopy;
        /// <summary>
        /// Keyed by the request type's name, so adding the same T again keeps the first factory.
        /// OnLogin asks each factory for a message to send.
        /// </summary>
        private Dictionary<string, IReqMsgFactory> _waitSendMsg = new Dictionary<string, IReqMsgFactory>();

        public override void Init()
        {
            base.Init();
        }

        public override void OnLogin()
        {
            ManagerBase<PacketManager, IPacketManager>.Instance.AddPacketRecver(this);
            sendGameServerSwitch();
            // Taken after sendGameServerSwitch so it reflects whether 110107 is awaited this time.
            // Working on a copy leaves the master list intact for the next login.
            _waitResponseListCopy = new List<int>(_waitResponseList);

            foreach (var pair in _waitSendMsg)
            {
                ReqMsgBase msg = pair.Value.GetMsg();
                if (!msg.Send(ServerType.GAME_SERVER))
                {
                    Debug.LogError(pair.Key + " send failed");
                    // Sending stops at the first failure, leaving any remaining queued requests
                    // unsent for this login.
                    break;
                }
            }
        }

        private void sendGameServerSwitch()
        {
            // When switch data is already present, the switch request and its reply 110107 are
            // dropped. Otherwise both are queued, so the flags are fetched on login.
            if (DataModule<DataSwitch>.Instance.count() != 0)
            {
                this.removeSendMsg<ReqGameSwitchFlag>();
                removeRecvMsg(110107);
            }
            else
            {
                this.addSendMsg<ReqGameSwitchFlag>();
                addRecvMsg(110107);
            }
        }

        public override void Clear()
        {
            _waitResponseListCopy = null;
        }

        public void addSendMsg<T>() where T : ReqMsgBase, new()
        {
            string key = typeof(T).ToString();
            if (!_waitSendMsg.ContainsKey(key))
            {
                _waitSendMsg[key] = new ReqMsgFactory<T>();
            }
        }

        public void removeSendMsg<T>() where T : ReqMsgBase, new()
        {
            string key = typeof(T).ToString();
            _waitSendMsg.Remove(key);
        }

        public void addRecvMsg(int type)
        {
            _waitResponseList.Add(type);
        }

        public void removeRecvMsg(int type)
        {
            // List.Remove drops only one occurrence, so an id added twice needs two removals.
            _waitResponseList.Remove(type);
        }

        public bool OnRecvPacket(int id, byte[] data)
        {
            _waitResponseListCopy.Remove(id);
            // Ids not in the snapshot change nothing. With an empty snapshot, the first packet of
            // any id finishes login.
            if (_waitResponseListCopy.Count != 0)
            {
                return true;
            }
            ManagerBase<PacketManager, IPacketManager>.Instance.RemovePacketRecver(this);
            EventSystem.SendEvent(Event_Login.LoginFinshed, null);
            return true;
        }
    }
}
