// Stand-in for the game's servers: the account jobs (user info, nickname, head, signature, password,
// phone binding, real-name verification, anti-addiction). Most account replies live in GameServer.cs
// (RegisterHall); this file adds the switch the real-name jobs need, the online time that earlier
// sessions count towards anti-addiction, and the pushes a server sends unasked.
using System;
using System.Collections.Generic;
using FishStructs;

namespace GameServerStub
{
    public sealed partial class State
    {
        /// <summary>Time an account was online today before its current session (uin → time).</summary>
        public Dictionary<uint, TimeSpan> OnlineBefore = new Dictionary<uint, TimeSpan>();
    }

    public sealed partial class GameServer
    {
        partial void RegisterAccount()
        {
            // Real-name verification is on (SwitchDefine.REAL_NAME), as the hall's verify button needs.
            lock (State.Lock)
                State.Switches.TryAdd(3500, 1);
        }

        /// <summary>Hours the account was online today: earlier sessions plus this one.</summary>
        double OnlineHours(Session s, Account a)
        {
            TimeSpan before;
            lock (State.Lock)
                State.OnlineBefore.TryGetValue(a.Uin, out before);
            return (before + (DateTime.Now - s.LoginTime)).TotalHours;
        }

        /// <summary>Sends the switch list to every logged-in player, as the server does when a switch changes.</summary>
        public void PushSwitches()
        {
            foreach (Session s in LoggedIn())
                s.Send(MsgType.GAME_SWITCH_RESPONSE, new GameSvrSwitchRespone { data = SwitchList() });
        }

        /// <summary>Sends each logged-in player its anti-addiction status, as the server's timer does.</summary>
        public void PushOnlineStatus()
        {
            foreach (Session s in LoggedIn())
                SendOnlineStatus(s, s.Account);
        }

        /// <summary>Anti-addiction: adults are free; others by hours online today
        /// (1 one hour, 2 two hours, 3 half profit, 4 no profit; profit is cut from 3 on).</summary>
        void SendOnlineStatus(Session s, Account a)
        {
            int status = 0;
            if (a != null && a.IdStatus != 2)
            {
                double hours = OnlineHours(s, a);
                status = hours >= 5 ? 4 : hours >= 3 ? 3 : hours >= 2 ? 2 : hours >= 1 ? 1 : 0;
            }
            s.Send(MsgType.USER_TOTAL_ONLINE_NOTIFY, new protoUserTotalOnlineNotify { status = status, take_of = (byte)(status >= 3 ? 1 : 0), reserve1 = "" });
        }

        List<Session> LoggedIn()
        {
            lock (_sessions)
                return _sessions.FindAll(x => x.IsGame && x.Account != null);
        }
    }
}
