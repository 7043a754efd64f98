// Stand-in for the game's servers: the hall's smaller services (jobs 24-30, 56, 57): the ad entry of the
// update-UI dictionary, red points, server-side language strings and the operators' broadcasts.
using System;
using System.Collections.Generic;
using FishStructs;

namespace GameServerStub
{
    /// <summary>A red point the server keeps for a player: shown (status 1) until the client clears it.</summary>
    public sealed class RedPoint
    {
        public uint Type;
        public uint Id;
        public uint Status;
        public uint ClearFlag;
    }

    public sealed partial class State
    {
        /// <summary>
        /// The ad shown on entering the hall (dictionary entry type 10000, sent in the update check): picture,
        /// FuncJumpType (200: open a window) and jump content. It shows only while switch AD_NOTIFY (1503001) is on.
        /// </summary>
        public string AdUrl = "http://127.0.0.1/ad/hall.png";
        public uint AdAction = 200;
        public string AdContent = "HelpWindow";

        /// <summary>Red points per uin.</summary>
        public Dictionary<uint, List<RedPoint>> RedPoints = new Dictionary<uint, List<RedPoint>>();

        /// <summary>Strings the client asks the server for (LanguageManager.getValue): id → text.</summary>
        public Dictionary<uint, string> ServerStrings = new Dictionary<uint, string>();
    }

    public sealed partial class GameServer
    {
        partial void RegisterHallMisc()
        {
            lock (State.Lock)
            {
                // VIP privileges button and the pirate-boat page of the help.
                State.Switches[1800] = 1;
                State.Switches[2604] = 1;
            }

            On<protoGetRedPointStatusRequest>(MsgType.GET_RED_POINT_STATUS_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                protoGetRedPointStatusResponse rsp = new protoGetRedPointStatusResponse();
                lock (State.Lock)
                {
                    List<RedPoint> list;
                    if (a != null && State.RedPoints.TryGetValue(a.Uin, out list))
                        foreach (RedPoint p in list)
                            rsp.redPointStatus.Add(new RedPointInfo { redPointType = p.Type, redPointId = p.Id, status = p.Status, clearFlag = p.ClearFlag, reserve = "" });
                }
                s.Send(MsgType.GET_RED_POINT_STATUS_RESPONSE, rsp);
            });

            // Sets the state of one red point; result 0 done, 1 no such player.
            On<protoSetRedPointStatusRequest>(MsgType.CLEAR_RED_POINT_STATUS_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                uint result = 1;
                if (a != null)
                {
                    lock (State.Lock)
                    {
                        List<RedPoint> list;
                        if (!State.RedPoints.TryGetValue(a.Uin, out list))
                            State.RedPoints[a.Uin] = list = new List<RedPoint>();
                        RedPoint p = list.Find(x => x.Type == req.redPointType && x.Id == req.redPointId);
                        if (p == null)
                            list.Add(p = new RedPoint { Type = req.redPointType, Id = req.redPointId });
                        p.Status = req.status;
                        p.ClearFlag = req.clearFlag;
                    }
                    result = 0;
                }
                s.Send(MsgType.CLEAR_RED_POINT_STATUS_RESPONSE, new protoSetRedPointStatusResponse { result = result });
            });

            On<protoLanguageRequest>(MsgType.LANGUAGE_REQUEST, (s, req) =>
            {
                string value;
                lock (State.Lock)
                {
                    if (!State.ServerStrings.TryGetValue(req.languageId, out value))
                        value = "";
                }
                s.Send(MsgType.LANGUAGE_RESPONSE, new protoLanguageRespone { languageId = req.languageId, value = value });
            });
        }

        /// <summary>
        /// An operator's broadcast: sent to every logged-in player. position is the BroadcastPos mask
        /// (1 hall, 2 fishing, 4 mall), style the BroadcastStyle, func the BroadcastFunc.
        /// </summary>
        public void PushBroadcast(uint position, uint style, uint func, string content, List<string> contentList = null)
        {
            List<Session> all;
            lock (_sessions) all = _sessions.FindAll(x => x.IsGame && x.Account != null);
            foreach (Session s in all)
            {
                s.Send(MsgType.PROTO_SYSTEM_UNIFY_BROADCAST, new protoSystemUnifyBroadcast
                {
                    postion = position,
                    style = style,
                    func = func,
                    content = content ?? "",
                    contentList = contentList ?? new List<string>(),
                });
            }
        }

        /// <summary>
        /// An older-style system broadcast to every logged-in player: type 1-4 and 6 are catch / shop news
        /// ("text|highlight" parts), 1000 the midnight notice, 1010 a new language pack.
        /// </summary>
        public void PushSystemBroadcast(uint type, string data)
        {
            List<Session> all;
            lock (_sessions) all = _sessions.FindAll(x => x.IsGame && x.Account != null);
            foreach (Session s in all)
                s.Send(MsgType.SYSTEMBROADCASTRESPONE, new SystemBroadcastRespone { type = type, data = data ?? "" });
        }
    }
}
