// Stand-in for the game server's operating activities (the protoOpActi* family): the activity list
// and, per activity type, the detail / do / history / notice / reward replies the client's managers
// read. The payloads are the '|' ',' ':' strings each manager splits; all values come from State.
using System;
using System.Collections.Generic;
using System.Linq;
using FishStructs;

namespace GameServerStub
{
    public sealed class OpActi
    {
        public uint Id;
        /// <summary>OpActivityType: 15/16/17 check-in, 13 BoCake, 18/19 prize pool, 20 minesweeper, 66 turntable, 67 daily task, 68 gold calling.</summary>
        public uint Type;
        /// <summary>OpActivityStatusType: 0 not on shelf, 1 shelf, 2 running, 3 ended, 4 pulled.</summary>
        public uint Status = 2;
        public string Title = "";
        public uint Enter = 1;
    }

    /// <summary>One account's stake in one check-in period.</summary>
    public sealed class CheckInEntry
    {
        public uint Bought;
        public bool SignedIn;
        /// <summary>Paid out on the period's reward day.</summary>
        public bool Paid;
    }

    public sealed class DailyTask
    {
        public uint Id;
        /// <summary>TaskType: 4 chest (liveness), 5 log in, 6 hit fish ...</summary>
        public uint Type;
        public string Name = "";
        public string Desc = "";
        public uint Activity;
        public uint Target;
        public uint RewardId;
    }

    public sealed class TurntableDay
    {
        public DateTime Day;
        /// <summary>TurntableStatusEnum: 0 free to draw, 1 drawn, 2 taken, 3 paid offer (not paid), 4 paid, 5 paid drawn, 6 paid taken.</summary>
        public int Status;
        public string FreeResult = "0,0,0,0,0,0,0,0";
        public string PayResult = "0,0,0,0,0,0,0,0";
        public uint Total;
    }

    public sealed class BoCakeRoll
    {
        public uint Id;
        public uint Uin;
        public int[] Dice;
        public int Type;
        public bool Received;
        public DateTime Time;
    }

    public sealed class RedEnvelope
    {
        public uint Id;
        public uint Uin;
        public string Nick = "";
        public string Pic = "";
        public uint Amount;
        public uint Number;
        /// <summary>Pay-out factor in hundredths (150 = 1.5 times the share).</summary>
        public uint Magnification;
        public uint Thunder;
        public DateTime SendTime;
        public List<uint> Robbed = new List<uint>();
        /// <summary>The shares taken, in order.</summary>
        public List<EnvelopeShare> Shares = new List<EnvelopeShare>();
        /// <summary>When its rest went back to the sender, past its lifetime.</summary>
        public DateTime? Returned;
    }

    /// <summary>A share of a red envelope: who took it, what he got and paid the sender, and when.</summary>
    public sealed class EnvelopeShare
    {
        public uint Uin;
        public string Nick = "";
        public string Pic = "";
        public uint Receive;
        public uint Pay;
        public DateTime Time;
    }

    /// <summary>One winner of a prize-pool war's draw.</summary>
    public sealed class PrizeWin
    {
        public uint Type;
        /// <summary>The draw it was drawn in (its draw time; its day is the period).</summary>
        public DateTime Draw;
        public uint Uin;
        /// <summary>WinningType: 0 grand, 1 first, 2 second.</summary>
        public uint WinType;
        public uint Number;
        /// <summary>Numbers the winner held in that war's period.</summary>
        public uint Times;
        public uint Coin;
        public uint Reward;
        public bool Received;
    }

    public sealed partial class State
    {
        /// <summary>The activities in the list reply (sent after login).</summary>
        public List<OpActi> Activities = new List<OpActi>
        {
            new OpActi { Id = 1501, Type = 15, Title = "Check-in (coins)" },
            new OpActi { Id = 1601, Type = 16, Title = "Check-in (diamonds)" },
            new OpActi { Id = 1701, Type = 17, Title = "Check-in (tickets)" },
            new OpActi { Id = 6701, Type = 67, Title = "Daily tasks" },
            new OpActi { Id = 6601, Type = 66, Title = "Login turntable" },
            new OpActi { Id = 1301, Type = 13, Title = "BoCake" },
            new OpActi { Id = 1801, Type = 18, Title = "Prize pool war" },
            new OpActi { Id = 1901, Type = 19, Title = "Prize pool war (senior)" },
            new OpActi { Id = 6801, Type = 68, Title = "Gold calling" },
            new OpActi { Id = 2001, Type = 20, Title = "Minesweeper" },
        };

        /// <summary>Switches of the activity entry buttons: CHECKINGAME, DAILY_TASK_2, TURNTABLE, BOCAKE, PRIZE_POOL_WAR, GOLD_CALLING.</summary>
        public static readonly uint[] ActivitySwitches = { 9000010, 9000018, 9000008, 9000007, 9000015, 9000021 };

        /// <summary>Check-in price per share by type (15 coins, 16 diamonds, 17 tickets) and the most shares a day.</summary>
        public Dictionary<uint, uint> CheckInPrice = new Dictionary<uint, uint> { { 15, 1000 }, { 16, 10 }, { 17, 10 } };
        public uint CheckInMaxBuy = 5;
        /// <summary>(uin, type, period yyyyMMdd) → stake.</summary>
        public Dictionary<(uint, uint, int), CheckInEntry> CheckIns = new Dictionary<(uint, uint, int), CheckInEntry>();

        /// <summary>Reward table (QUERY_REWARDINFO): id → coins, diamonds, tickets.</summary>
        public Dictionary<uint, (uint coin, uint diamond, uint ticket)> Rewards = new Dictionary<uint, (uint, uint, uint)>
        {
            { 101, (500, 0, 0) }, { 102, (0, 10, 0) },
            { 201, (100, 0, 0) }, { 202, (200, 0, 0) }, { 203, (300, 0, 0) }, { 204, (400, 0, 0) }, { 205, (500, 0, 0) },
            { 301, (100, 0, 0) }, { 302, (200, 0, 0) }, { 303, (500, 0, 0) }, { 304, (1000, 0, 0) }, { 305, (2000, 0, 0) }, { 306, (5000, 0, 0) },
            { 401, (10000, 0, 0) }, { 402, (5000, 0, 0) }, { 403, (1000, 0, 0) }, { 404, (900, 0, 0) }, { 405, (800, 0, 0) }, { 406, (700, 0, 0) },
            { 407, (600, 0, 0) }, { 408, (500, 0, 0) }, { 409, (400, 0, 0) }, { 410, (300, 0, 0) }, { 411, (200, 0, 0) }, { 412, (100, 0, 0) },
            { 206, (0, 1, 0) }, { 207, (0, 2, 0) }, { 208, (0, 0, 1) }, { 209, (0, 0, 2) }, { 210, (1000, 0, 0) },
            { 601, (0, 50, 0) }, { 602, (0, 20, 0) }, { 603, (0, 5, 0) }, { 604, (0, 2, 0) },
            { 701, (100, 0, 0) }, { 702, (200, 0, 0) }, { 703, (300, 0, 0) }, { 704, (400, 0, 0) }, { 705, (500, 0, 0) },
            { 801, (100, 0, 0) }, { 802, (200, 0, 0) }, { 803, (500, 0, 0) }, { 804, (1000, 0, 0) }, { 805, (2000, 0, 0) },
            { 901, (1000, 0, 0) }, { 902, (2000, 0, 0) }, { 903, (3000, 0, 0) }, { 904, (4000, 0, 0) }, { 905, (5000, 0, 0) },
        };
        /// <summary>Prizes whose views name them from their item's info (the daily-task draw, BoCake, gold calling, the
        /// prize-pool war's second prizes): the reward info sends them as an item set, coins as the Gold item of the
        /// amount (CoinItem + amount, named by it), diamonds as DiamondItem with the count. Paid as the table says.</summary>
        public HashSet<uint> ItemPrizes = new HashSet<uint> { 201, 202, 203, 204, 205, 206, 207, 210, 301, 302, 303, 304, 305, 306,
            401, 402, 403, 404, 405, 406, 407, 408, 409, 410, 411, 412, 601, 602, 603, 604 };
        public const uint DiamondItem = 1000001, CoinItem = 1100000;

        /// <summary>Daily tasks (type 67). Type 4 rows are the activity chests; the others give Activity when done.</summary>
        public List<DailyTask> DailyTasks = new List<DailyTask>
        {
            new DailyTask { Id = 1, Type = 5, Name = "Log in", Desc = "Log in today", Activity = 20, Target = 1 },
            new DailyTask { Id = 2, Type = 6, Name = "Hit fish", Desc = "Hit 100 fish", Activity = 20, Target = 100 },
            new DailyTask { Id = 11, Type = 4, Name = "Chest 1", Desc = "", Target = 20, RewardId = 101 },
            new DailyTask { Id = 12, Type = 4, Name = "Chest 2", Desc = "", Target = 60, RewardId = 102 },
        };
        /// <summary>Activity a daily-task draw costs, and the rewards of the draw slots (one draw per slot).</summary>
        public uint DailyDrawNeed = 20;
        public uint[] DailyDrawRewards = { 201, 202, 203, 204, 205, 206, 207, 208, 209, 210 };
        /// <summary>(uin, task id) → progress; chests taken; slots drawn, per account.</summary>
        public Dictionary<(uint, uint), uint> DailyProgress = new Dictionary<(uint, uint), uint>();
        public HashSet<(uint, uint)> DailyChestsTaken = new HashSet<(uint, uint)>();
        public Dictionary<uint, List<int>> DailyDraws = new Dictionary<uint, List<int>>();
        /// <summary>The slot the next daily-task draw takes, when set (then cleared); otherwise a free slot at random.</summary>
        public int? DailyDrawNextPick;

        /// <summary>Login turntable (66): coin values of the six wheels (free 1-3, paid 1-3, 8 slots each),
        /// bonus % by VIP level and by days logged in a row.</summary>
        public uint[][] TurntableWheels =
        {
            new uint[] { 100, 200, 300, 400, 500, 600, 700, 800 },
            new uint[] { 50, 100, 150, 200, 250, 300, 350, 400 },
            new uint[] { 10, 20, 30, 40, 50, 60, 70, 80 },
            new uint[] { 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000 },
            new uint[] { 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000 },
            new uint[] { 10, 20, 30, 40, 50, 60, 70, 80 },
        };
        public uint[] TurntableVipBonus = { 0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50 };
        public uint[] TurntableDayBonus = { 0, 10, 20, 30, 40, 50, 60 };
        /// <summary>uin → today's turntable: status (TurntableStatusEnum) and the free / paid results.</summary>
        public Dictionary<uint, TurntableDay> Turntables = new Dictionary<uint, TurntableDay>();

        /// <summary>BoCake (13): tickets a new player has, the reward of each result type 1-6, and the rolls made.</summary>
        public uint BoCakeNewTickets = 3;
        public uint[] BoCakeRewards = { 0, 301, 302, 303, 304, 305, 306 };
        public Dictionary<uint, uint> BoCakeTickets = new Dictionary<uint, uint>();
        public List<BoCakeRoll> BoCakeRolls = new List<BoCakeRoll>();
        /// <summary>The dice of the next roll, when set (then cleared); otherwise the dice are random.</summary>
        public int[] BoCakeNextDice;
        uint _nextRollId = 1;
        public uint NextRollId() { lock (Lock) return _nextRollId++; }

        /// <summary>Gold calling (68): the twelve prizes (the first GoldBest are the best ones), lucky cards a new
        /// player has (one a draw), and each account's cards.</summary>
        public uint[] GoldPrizes = { 401, 402, 403, 404, 405, 406, 407, 408, 409, 410, 411, 412 };
        public uint GoldBest = 2;
        public uint GoldNewCards = 12;
        public Dictionary<uint, uint> GoldCards = new Dictionary<uint, uint>();

        /// <summary>Prize-pool war (18 lower, 19 higher): type → pool; (uin, type) → numbers bought (a number is
        /// bought by payment only); chests taken. A chest opens at PrizeChestNeed numbers and pays PrizeChestCoin and the reward PrizeChestReward.</summary>
        public Dictionary<uint, uint> PrizePools = new Dictionary<uint, uint> { { 18, 100000 }, { 19, 1000000 } };
        public Dictionary<(uint, uint), List<uint>> PrizeNumbers = new Dictionary<(uint, uint), List<uint>>();
        public HashSet<(uint, uint)> PrizeChestsTaken = new HashSet<(uint, uint)>();
        public uint PrizeChestNeed = 10;
        public uint PrizeChestCoin = 5000;
        public uint PrizeChestReward = 604;
        /// <summary>When the wars draw this period (its day is the period); the next period begins the day after, the draw a day later.</summary>
        public DateTime PrizeDrawTime = DateTime.Today.AddHours(22);
        /// <summary>A draw's tiers, best first: WinningType, winners, each one's share of the pool (1/100 %), second prize.</summary>
        public (uint type, uint count, uint share, uint reward)[] PrizeTiers = { (0, 1, 5000, 601), (1, 3, 1000, 602), (2, 10, 200, 603) };
        /// <summary>Type → its last draw (its draw time, prize number); the winners of the draws.</summary>
        public Dictionary<uint, (DateTime at, uint number)> PrizeDraws = new Dictionary<uint, (DateTime, uint)>();
        public List<PrizeWin> PrizeWins = new List<PrizeWin>();

        /// <summary>Minesweeper (20): the bet amounts offered and the red envelopes in the pool.</summary>
        public uint[] MineAmounts = { 10000, 50000, 100000, 500000 };
        public uint MineMagnification = 150;
        /// <summary>Seconds an envelope stays in the pool; then the rest of one not fully taken goes back to its sender.</summary>
        public uint MineLifetime = 24 * 3600;
        uint _nextEnvelopeId = 2;
        public uint NextEnvelopeId() { lock (Lock) return _nextEnvelopeId++; }
        public List<RedEnvelope> Envelopes = new List<RedEnvelope>
        {
            new RedEnvelope { Id = 1, Uin = 1, Nick = "Banker", Amount = 100000, Number = 5, Magnification = 150, Thunder = 7, SendTime = DateTime.Now },
        };

        public OpActi Activity(uint id)
        {
            lock (Lock) return Activities.FirstOrDefault(a => a.Id == id);
        }
    }

    public sealed partial class GameServer
    {
        partial void RegisterActivities()
        {
            lock (State.Lock)
                foreach (uint sw in State.ActivitySwitches)
                    State.Switches.TryAdd(sw, 1);
            RegisterRewardInfo();

            On<protoOpActiDetialRequest>(MsgType.PROTO_OP_ACTI_DETIAL_REQUEST, (s, req) =>
            {
                OpActi a = State.Activity(req.acti_id);
                if (a == null)
                    return;
                protoOpActiDetialResponse r = new protoOpActiDetialResponse
                {
                    acti_id = a.Id, type = a.Type, op_type = 0, status = a.Status, title = a.Title, detial = "", rule_url = "",
                    begin_time = (uint)new DateTimeOffset(DateTime.Today.AddDays(-7)).ToUnixTimeSeconds(),
                    end_time = (uint)new DateTimeOffset(DateTime.Today.AddDays(7)).ToUnixTimeSeconds(),
                    extra = "",
                };
                Account acc = Who(s, req.uin);
                if (acc != null)
                    Detail(s, acc, a, r);
                s.Send(MsgType.PROTO_OP_ACTI_DETIAL_RESPONSE, r);
            });

            On<protoOpActiDoRequest>(MsgType.PROTO_OP_ACTI_DO_REQUEST, (s, req) =>
            {
                OpActi a = State.Activity(req.acti_id);
                Account acc = Who(s, req.uin);
                protoOpActiDoResponse r = new protoOpActiDoResponse { acti_id = req.acti_id, result = 2, do_result = "" };
                if (a != null && acc != null && a.Status == 2)
                    Do(s, acc, a, req.do_data ?? "", r);
                s.Send(MsgType.PROTO_OP_ACTI_DO_RESPONSE, r);
                if (r.result == 0)
                    SendCurrency(s, acc);
            });

            On<protoOpActiDoHistoryRequest>(MsgType.PROTO_OP_ACTI_DO_HISTORY_REQUEST, (s, req) =>
            {
                OpActi a = State.Activity(req.acti_id);
                Account acc = Who(s, req.uin);
                protoOpActiDoHistoryResponse r = new protoOpActiDoHistoryResponse { acti_id = req.acti_id, history_result = req.history_data ?? "" };
                if (a != null && acc != null)
                    History(acc, a, req.history_data ?? "", r);
                s.Send(MsgType.PROTO_OP_ACTI_DO_HISTORY_RESPONSE, r);
            });

            On<protoOpActiNoticeRequest>(MsgType.PROTO_OP_ACTI_NOTICE_REQUEST, (s, req) =>
            {
                OpActi a = State.Activity(req.acti_id);
                protoOpActiNoticeResponse r = new protoOpActiNoticeResponse { acti_id = req.acti_id };
                if (a != null)
                    Notice(a, r);
                s.Send(MsgType.PROTO_OP_ACTI_NOTICE_RESPONSE, r);
            });

            On<protoOpActiRewardRequest>(MsgType.PROTO_OP_ACTI_REWARD_REQUEST, (s, req) =>
            {
                OpActi a = State.Activity(req.acti_id);
                Account acc = Who(s, req.uin);
                protoOpActiRewardResponse r = new protoOpActiRewardResponse { result = 2, acti_id = req.acti_id, do_idlist = req.do_idlist ?? "" };
                if (a != null && acc != null && a.Status == 2)
                    Reward(s, acc, a, req.do_idlist ?? "", req.reward_data ?? "", r);
                s.Send(MsgType.PROTO_OP_ACTI_REWARD_RESPONSE, r);
                if (r.result == 0)
                    SendCurrency(s, acc);
            });
        }

        /// <summary>The list reply: every activity the server runs.</summary>
        List<OpActivityInfo> ActivityList()
        {
            lock (State.Lock)
                return State.Activities.Select((a, i) => new OpActivityInfo { acti_id = a.Id, type = a.Type, opType = 0, title = a.Title, priority = (uint)i, status = a.Status, enter = a.Enter }).ToList();
        }

        void Detail(Session s, Account acc, OpActi a, protoOpActiDetialResponse r)
        {
            switch (a.Type)
            {
                case 15: case 16: case 17: CheckInDetail(acc, a, r); break;
                case 67: DailyDetail(acc, a, r); break;
                case 66: TurntableDetail(acc, r); break;
                case 13: lock (State.Lock) r.extra = "x:" + BoCakeTickets(acc); break;
                case 18: case 19: PrizeDetail(acc, a, r); break;
                case 20: MineDetail(acc, r); break;
                case 68: lock (State.Lock) { r.detial = State.GoldBest + "," + GoldCards(acc); r.extra = string.Join(",", State.GoldPrizes); } break;
            }
        }

        void Do(Session s, Account acc, OpActi a, string data, protoOpActiDoResponse r)
        {
            switch (a.Type)
            {
                case 15: case 16: case 17: CheckInDo(acc, a, data, r); break;
                case 67: DailyDraw(acc, r); break;
                case 66: TurntableSpin(acc, data, r); break;
                case 13: BoCakeRoll(acc, r); break;
                case 68: GoldDraw(acc, data, r); break;
                case 20: if (data.StartsWith("1|")) MineRob(s, acc, a, data.Substring(2), r); else MineSend(acc, a, data, r); break;
            }
        }

        void History(Account acc, OpActi a, string data, protoOpActiDoHistoryResponse r)
        {
            switch (a.Type)
            {
                case 15: case 16: case 17: CheckInHistory(acc, a, r); break;
                case 13: BoCakeHistory(acc, r); break;
                case 20: MineHistory(acc, data, r); break;
                case 18: case 19: PrizeHistory(acc, a, r); break;
            }
        }

        void Notice(OpActi a, protoOpActiNoticeResponse r)
        {
            switch (a.Type)
            {
                case 13: BoCakeNotice(r); break;
                case 18: case 19: PrizeNotice(a, r); break;
            }
        }

        /// <summary>Sends each session a notice of the activity, made for its player.</summary>
        void ActiNotice(OpActi a, List<Session> to, Func<uint, string> notice)
        {
            foreach (Session x in to)
                x.Send(MsgType.PROTO_OP_ACTI_NOTICE_RESPONSE, new protoOpActiNoticeResponse { acti_id = a.Id, notice_list = { notice(x.Account.Uin) } });
        }

        void Reward(Session s, Account acc, OpActi a, string idList, string data, protoOpActiRewardResponse r)
        {
            switch (a.Type)
            {
                case 67: DailyChest(acc, idList, r); break;
                case 66: TurntableTake(acc, data, r); break;
                case 13: BoCakeTake(acc, idList, r); break;
                case 18: case 19: PrizeTake(acc, a, idList, r); break;
            }
        }

        /// <summary>Adds a reward of the table to the account (under State.Lock).</summary>
        void Give(Account acc, uint rewardId)
        {
            (uint coin, uint diamond, uint ticket) v;
            if (State.Rewards.TryGetValue(rewardId, out v))
            {
                acc.Coin += v.coin;
                acc.Diamond += v.diamond;
                acc.Ticket += v.ticket;
            }
        }

        void RegisterRewardInfo()
        {
            // queryIdList: reward ids separated by ',' or ';'; the reply carries the asker's reqId.
            On<protoQueryDictRewardRequest>(MsgType.QUERY_REWARDINFO_REQUEST, (s, req) =>
            {
                protoQueryDictRewardResponse r = new protoQueryDictRewardResponse { reqId = req.reqId };
                lock (State.Lock)
                {
                    foreach (string part in (req.queryIdList ?? "").Split(',', ';'))
                    {
                        uint id;
                        (uint coin, uint diamond, uint ticket) v;
                        if (uint.TryParse(part, out id) && State.Rewards.TryGetValue(id, out v))
                        {
                            DictReward d = new DictReward { reward_id = id, room_id = 0, rankings = "", item_sets = "", ticket_num = v.ticket, coin_num = v.coin, diamond_num = v.diamond };
                            if (State.ItemPrizes.Contains(id))
                            {
                                d.item_sets = v.coin > 0 ? (State.CoinItem + v.coin) + ":1" : State.DiamondItem + ":" + v.diamond;
                                d.coin_num = d.diamond_num = 0;
                            }
                            r.rewardList.Add(d);
                        }
                    }
                }
                s.Send(MsgType.QUERY_REWARDINFO_RESPONE, r);
            });
        }

        #region daily tasks (67)
        // The login task is done by logging in; a done task adds its activity. Activity opens the
        // chests and pays for draws (DailyDrawNeed each, one per slot).
        uint DailyDone(Account acc, DailyTask t)
        {
            uint p;
            State.DailyProgress.TryGetValue((acc.Uin, t.Id), out p);
            return t.Type == 5 ? 1 : p;
        }

        uint DailyTotal(Account acc) => (uint)State.DailyTasks.Where(t => t.Type != 4 && DailyDone(acc, t) >= t.Target).Sum(t => t.Activity);

        List<int> Draws(Account acc)
        {
            List<int> d;
            if (!State.DailyDraws.TryGetValue(acc.Uin, out d))
                State.DailyDraws[acc.Uin] = d = new List<int>();
            return d;
        }

        /// <summary>"total,remaining,draws,need|drawIdx,drawIdx…".</summary>
        string DailyState(Account acc)
        {
            uint total = DailyTotal(acc);
            List<int> d = Draws(acc);
            uint used = (uint)d.Count * State.DailyDrawNeed;
            return string.Join(",", total, total - Math.Min(used, total), State.DailyDrawRewards.Length - d.Count, State.DailyDrawNeed) + "|" + string.Join(",", d);
        }

        void DailyDetail(Account acc, OpActi a, protoOpActiDetialResponse r)
        {
            lock (State.Lock)
            {
                uint total = DailyTotal(acc);
                r.detial = DailyState(acc);
                r.extra = string.Join(",", State.DailyDrawRewards);
                uint pos = 0;
                foreach (DailyTask t in State.DailyTasks)
                {
                    uint done = t.Type == 4 ? total : DailyDone(acc, t);
                    // TaskStatus: 1 accepted, 2 finished (chest to take), 3 committed.
                    uint status = t.Type == 4
                        ? (State.DailyChestsTaken.Contains((acc.Uin, t.Id)) ? 3u : total >= t.Target ? 2u : 1u)
                        : (done >= t.Target ? 3u : 1u);
                    r.acti_data.Add(new OperateActivityDataEx
                    {
                        acti_id = a.Id, postion = pos++, note = string.Join(",", t.Id, t.Type, t.Name, t.Desc, t.Activity), status = status,
                        complete_value = "x:" + Math.Min(done, t.Target), target_value = "x:" + t.Target, rewardid = t.RewardId,
                    });
                }
            }
        }

        /// <summary>Draw "": one slot not drawn yet, paid with DailyDrawNeed activity.</summary>
        void DailyDraw(Account acc, protoOpActiDoResponse r)
        {
            lock (State.Lock)
            {
                List<int> d = Draws(acc);
                uint total = DailyTotal(acc);
                List<int> free = Enumerable.Range(0, State.DailyDrawRewards.Length).Where(i => !d.Contains(i)).ToList();
                if (free.Count == 0 || total < (uint)(d.Count + 1) * State.DailyDrawNeed)
                {
                    r.result = 1;
                    return;
                }
                int pick = State.DailyDrawNextPick ?? free[new Random().Next(free.Count)];
                State.DailyDrawNextPick = null;
                d.Add(pick);
                Give(acc, State.DailyDrawRewards[pick]);
                r.result = 0;
                r.do_result = DailyState(acc);
            }
        }

        /// <summary>Reward "taskId" of a chest whose activity is reached; the reply's do_idlist is the reward id.</summary>
        void DailyChest(Account acc, string idList, protoOpActiRewardResponse r)
        {
            uint id;
            lock (State.Lock)
            {
                DailyTask t = uint.TryParse(idList, out id) ? State.DailyTasks.FirstOrDefault(x => x.Id == id && x.Type == 4) : null;
                if (t == null)
                    r.result = 1;
                else if (State.DailyChestsTaken.Contains((acc.Uin, id)))
                    r.result = 8;
                else if (DailyTotal(acc) < t.Target)
                    r.result = 5;
                else
                {
                    State.DailyChestsTaken.Add((acc.Uin, id));
                    Give(acc, t.RewardId);
                    r.result = 0;
                    r.do_idlist = t.RewardId.ToString();
                }
            }
        }
        #endregion

        #region login turntable (66)
        // One free spin a day (the wheels the days logged in a row open; a new player has one), then the paid
        // offer until midnight. The paid spin needs a payment, which this server never receives.
        TurntableDay Today(Account acc)
        {
            TurntableDay t;
            if (!State.Turntables.TryGetValue(acc.Uin, out t) || t.Day != DateTime.Today)
                State.Turntables[acc.Uin] = t = new TurntableDay { Day = DateTime.Today };
            return t;
        }

        void TurntableDetail(Account acc, protoOpActiDetialResponse r)
        {
            lock (State.Lock)
            {
                TurntableDay t = Today(acc);
                uint countDown = (uint)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
                r.detial = string.Join(",", t.Status, acc.LoginStreak, Math.Min(3, acc.LoginStreak), countDown) + "|" + string.Join(",", State.TurntableVipBonus)
                    + "|" + string.Join(",", State.TurntableDayBonus) + "|" + t.FreeResult + "|" + t.PayResult;
                r.extra = string.Join("|", State.TurntableWheels.Select(w => string.Join(",", w)));
            }
        }

        /// <summary>do "0" free spin, "1" paid spin; do_result "type|oneIndex,oneAward,twoIndex,twoAward,threeIndex,loginBonus,vipBonus,total".</summary>
        void TurntableSpin(Account acc, string data, protoOpActiDoResponse r)
        {
            lock (State.Lock)
            {
                TurntableDay t = Today(acc);
                bool pay = data == "1";
                if (data != "0" && !pay)
                {
                    r.result = 1;
                    return;
                }
                if (pay ? t.Status != 4 : t.Status != 0)
                {
                    r.result = pay ? 4u : 9u;
                    return;
                }
                Random rand = new Random();
                uint[][] w = State.TurntableWheels;
                int first = pay ? 3 : 0, wheels = pay ? 3 : (int)Math.Min(3, acc.LoginStreak);
                int i1 = rand.Next(8), i2 = wheels > 1 ? rand.Next(8) : -1, i3 = wheels > 2 ? rand.Next(8) : -1;
                uint one = w[first][i1], two = i2 >= 0 ? w[first + 1][i2] : 0;
                uint login = i3 >= 0 ? w[first + 2][i3] : State.TurntableDayBonus[Math.Min(acc.LoginStreak, (uint)State.TurntableDayBonus.Length) - 1];
                uint vip = State.TurntableVipBonus[Math.Min(acc.Vip, (uint)State.TurntableVipBonus.Length - 1)];
                t.Total = (one + two) * (100 + login + vip) / 100;
                string result = string.Join(",", i1 + 1, one, i2 + 1, two, i3 + 1, login, vip, t.Total);
                if (pay) { t.PayResult = result; t.Status = 5; }
                else { t.FreeResult = result; t.Status = 1; }
                r.result = 0;
                r.do_result = (pay ? 1 : 0) + "|" + result;
            }
        }

        /// <summary>reward_data "0" takes the free spin's coins (then the paid offer opens), "1" the paid spin's.</summary>
        void TurntableTake(Account acc, string data, protoOpActiRewardResponse r)
        {
            lock (State.Lock)
            {
                TurntableDay t = Today(acc);
                if (data == "0" ? t.Status != 1 : data == "1" ? t.Status != 5 : true)
                {
                    r.result = 5;
                    return;
                }
                acc.Coin += t.Total;
                t.Status = data == "0" ? 3 : 6;
                r.result = 0;
            }
        }
        #endregion

        #region BoCake (13)
        // Each roll costs a ticket and throws six dice; the result type (1 one four ... 6 top prize)
        // wins that type's reward, taken with reward "type|rollId" (or "type|all").
        uint BoCakeTickets(Account acc)
        {
            uint n;
            if (!State.BoCakeTickets.TryGetValue(acc.Uin, out n))
                State.BoCakeTickets[acc.Uin] = n = State.BoCakeNewTickets;
            return n;
        }

        static int BoCakeType(int[] dice)
        {
            int fours = dice.Count(d => d == 4);
            int most = dice.GroupBy(d => d).Max(g => g.Count());
            if (fours >= 4 || most >= 5) return 6;
            if (dice.Distinct().Count() == 6) return 5;
            if (fours == 3) return 4;
            if (most == 4) return 3;
            if (fours == 2) return 2;
            return fours == 1 ? 1 : 0;
        }

        /// <summary>do "": do_result "type|tickets|d,d,d,d,d,d|rewardId|rollId".</summary>
        void BoCakeRoll(Account acc, protoOpActiDoResponse r)
        {
            lock (State.Lock)
            {
                uint tickets = BoCakeTickets(acc);
                if (tickets == 0)
                {
                    r.result = 4;
                    return;
                }
                Random rand = new Random();
                int[] dice = State.BoCakeNextDice ?? Enumerable.Range(0, 6).Select(i => rand.Next(1, 7)).ToArray();
                State.BoCakeNextDice = null;
                BoCakeRoll roll = new BoCakeRoll { Id = State.NextRollId(), Uin = acc.Uin, Dice = dice, Type = BoCakeType(dice), Time = DateTime.Now };
                roll.Received = roll.Type == 0;
                State.BoCakeRolls.Add(roll);
                State.BoCakeTickets[acc.Uin] = tickets - 1;
                r.result = 0;
                r.do_result = string.Join("|", roll.Type, tickets - 1, string.Join(",", dice), State.BoCakeRewards[roll.Type], roll.Id);
            }
        }

        /// <summary>One entry per winning type: do_id type, note "total|received|unreceivedId,…".</summary>
        void BoCakeHistory(Account acc, protoOpActiDoHistoryResponse r)
        {
            lock (State.Lock)
            {
                foreach (var g in State.BoCakeRolls.Where(x => x.Uin == acc.Uin && x.Type > 0).GroupBy(x => x.Type).OrderBy(g => g.Key))
                {
                    r.do_result.Add(new FishStructs.OperateActivityResult
                    {
                        do_id = (uint)g.Key, do_time = (uint)new DateTimeOffset(g.Max(x => x.Time)).ToUnixTimeSeconds(),
                        status = g.All(x => x.Received) ? 1u : 0u, rewardid = State.BoCakeRewards[g.Key],
                        note = g.Count() + "|" + g.Count(x => x.Received) + "|" + string.Concat(g.Where(x => !x.Received).Select(x => x.Id + ",")),
                    });
                }
            }
        }

        void BoCakeTake(Account acc, string idList, protoOpActiRewardResponse r)
        {
            string[] p = idList.Split('|');
            int type;
            lock (State.Lock)
            {
                List<BoCakeRoll> open = p.Length == 2 && int.TryParse(p[0], out type)
                    ? State.BoCakeRolls.Where(x => x.Uin == acc.Uin && x.Type == type && !x.Received && (p[1] == "all" || x.Id.ToString() == p[1])).ToList()
                    : new List<BoCakeRoll>();
                if (open.Count == 0)
                {
                    r.result = 5;
                    return;
                }
                foreach (BoCakeRoll x in open)
                {
                    x.Received = true;
                    Give(acc, State.BoCakeRewards[x.Type]);
                }
                r.result = 0;
                r.rewardId = State.BoCakeRewards[open[0].Type];
            }
        }

        /// <summary>The latest wins, "nick rolled type N" lines.</summary>
        void BoCakeNotice(protoOpActiNoticeResponse r)
        {
            lock (State.Lock)
            {
                foreach (BoCakeRoll x in State.BoCakeRolls.Where(x => x.Type > 0).Reverse().Take(20))
                    r.notice_list.Add((State.Find(x.Uin)?.Nick ?? "") + " No." + x.Type);
            }
        }
        #endregion

        #region gold calling (68)
        uint GoldCards(Account acc)
        {
            uint n;
            if (!State.GoldCards.TryGetValue(acc.Uin, out n))
                State.GoldCards[acc.Uin] = n = State.GoldNewCards;
            return n;
        }

        /// <summary>do "1" / "10": that many draws, a lucky card each; do_result "cardsLeft|count|prizeIndex,…".
        /// The best prizes come one time in twenty.</summary>
        void GoldDraw(Account acc, string data, protoOpActiDoResponse r)
        {
            uint n;
            lock (State.Lock)
            {
                uint cards = GoldCards(acc);
                if (!uint.TryParse(data, out n) || (n != 1 && n != 10))
                    r.result = 1;
                else if (cards < n)
                    r.result = 4;
                else
                {
                    Random rand = new Random();
                    List<int> won = new List<int>();
                    for (int i = 0; i < n; i++)
                    {
                        int idx = rand.Next(20) == 0 ? rand.Next((int)State.GoldBest) : rand.Next((int)State.GoldBest, State.GoldPrizes.Length);
                        won.Add(idx);
                        Give(acc, State.GoldPrizes[idx]);
                    }
                    State.GoldCards[acc.Uin] = cards - n;
                    r.result = 0;
                    r.do_result = (cards - n) + "|" + n + "|" + string.Join(",", won);
                }
            }
        }
        #endregion

        #region prize-pool war (18/19)
        // Numbers are bought with the paid buttons (payment never arrives here), so a player's
        // numbers and chest progress only grow when State says so. The draw is at State.PrizeDrawTime.
        List<uint> PrizeNumbers(Account acc, uint type)
        {
            List<uint> n;
            return State.PrizeNumbers.TryGetValue((acc.Uin, type), out n) ? n : new List<uint>();
        }

        bool PrizeChestOpen(Account acc, uint type) => PrizeNumbers(acc, type).Count >= State.PrizeChestNeed && !State.PrizeChestsTaken.Contains((acc.Uin, type));

        /// <summary>Draws each war whose draw time has come: its period's numbers, in a random order, take the tiers' places
        /// in turn, the first (the grand prize's) being the prize number. When the next period begins, the draw moves on a
        /// day and the old period's numbers and chests go (under State.Lock).</summary>
        void PrizeClock()
        {
            DateTime at = State.PrizeDrawTime;
            Random rand = new Random();
            foreach (uint type in State.PrizePools.Keys)
            {
                (DateTime at, uint number) d;
                if (DateTime.Now < at || State.PrizeDraws.TryGetValue(type, out d) && d.at == at)
                    continue;
                List<PrizeWin> wins = State.PrizeNumbers.Where(kv => kv.Key.Item2 == type)
                    .SelectMany(kv => kv.Value.Select(n => new PrizeWin { Type = type, Draw = at, Uin = kv.Key.Item1, Number = n, Times = (uint)kv.Value.Count }))
                    .OrderBy(w => rand.Next()).Zip(State.PrizeTiers.SelectMany(t => Enumerable.Repeat(t, (int)t.count)), (w, t) =>
                    {
                        w.WinType = t.type;
                        w.Coin = (uint)((ulong)State.PrizePools[type] * t.share / 10000);
                        w.Reward = t.reward;
                        return w;
                    }).ToList();
                State.PrizeWins.AddRange(wins);
                State.PrizeDraws[type] = (at, wins.Count > 0 ? wins[0].Number : 0);
            }
            while (DateTime.Now >= State.PrizeDrawTime.Date.AddDays(1))
            {
                State.PrizeDrawTime = State.PrizeDrawTime.AddDays(1);
                State.PrizeNumbers.Clear();
                State.PrizeChestsTaken.Clear();
            }
        }

        /// <summary>detial "level_reward_status,…|type_number_reward1_reward2,…|nextBeginMs,stopMs,lotteryMs|" (reward1 the pool's share in
        /// 1/100 %, reward2 a second prize; the times left in whole seconds, counted down; nextBeginMs after the draw);
        /// extra "period|pool|prizeNumber|myNumber,…|schedule_condition_reward_other_available" (prizeNumber once drawn).</summary>
        void PrizeDetail(Account acc, OpActi a, protoOpActiDetialResponse r)
        {
            lock (State.Lock)
            {
                PrizeClock();
                uint pool = State.PrizePools[a.Type];
                DateTime lottery = State.PrizeDrawTime;
                (DateTime at, uint number) drawn;
                bool done = State.PrizeDraws.TryGetValue(a.Type, out drawn) && drawn.at == lottery;
                // rounded up, so that the client, counting whole seconds, asks again once the time has come
                Func<DateTime, long> left = t => (long)Math.Ceiling(Math.Max(0, (t - DateTime.Now).TotalSeconds)) * 1000;
                r.detial = "1_1_1,6_6_1|" + string.Join(",", State.PrizeTiers.Select(t => string.Join("_", t.type, t.count, t.share, t.reward)))
                    + "|" + (done ? left(lottery.Date.AddDays(1)) : 0) + "," + left(lottery.AddMinutes(-5)) + "," + left(lottery) + "|";
                List<uint> mine = PrizeNumbers(acc, a.Type);
                r.extra = string.Join("|", lottery.ToString("yyyyMMdd"), pool, done ? drawn.number : 0, string.Join(",", mine),
                    string.Join("_", mine.Count, State.PrizeChestNeed, State.PrizeChestCoin, State.PrizeChestReward, PrizeChestOpen(acc, a.Type) ? 1 : 0));
            }
        }

        /// <summary>One note per win of the player in this war, "period|winType|prizeNo|reward1|reward2|received".</summary>
        void PrizeHistory(Account acc, OpActi a, protoOpActiDoHistoryResponse r)
        {
            lock (State.Lock)
            {
                PrizeClock();
                foreach (PrizeWin w in State.PrizeWins.Where(w => w.Type == a.Type && w.Uin == acc.Uin))
                    r.do_result.Add(new FishStructs.OperateActivityResult { do_id = w.Number, do_time = (uint)new DateTimeOffset(w.Draw).ToUnixTimeSeconds(),
                        note = string.Join("|", w.Draw.ToString("yyyyMMdd"), w.WinType, w.Number, w.Coin, w.Reward, w.Received ? 1 : 0) });
            }
        }

        /// <summary>One entry per winner of the war's last draw, "period|type|uin|vip|head|times|prize|reward1|reward2".</summary>
        void PrizeNotice(OpActi a, protoOpActiNoticeResponse r)
        {
            lock (State.Lock)
            {
                PrizeClock();
                foreach (PrizeWin w in State.PrizeWins.Where(w => w.Type == a.Type && w.Draw == State.PrizeDraws[a.Type].at))
                {
                    Account x = State.Accounts[w.Uin];
                    r.notice_list.Add(string.Join("|", w.Draw.ToString("yyyyMMdd"), w.WinType, w.Uin, x.Vip, x.Pic, w.Times, w.Number, w.Coin, w.Reward));
                }
            }
        }

        /// <summary>The Diamond item of n diamonds, "id:n" (none for 0).</summary>
        static string DiamondItems(uint n) => n > 0 ? State.DiamondItem + ":" + n : "";

        /// <summary>do_idlist "0" the player's unclaimed wins of the war (reply type 2), "1" the chest; reply do_idlist
        /// "type|coin|diamond|ticket|id:n,…", the prizes other than coins as items.</summary>
        void PrizeTake(Account acc, OpActi a, string idList, protoOpActiRewardResponse r)
        {
            lock (State.Lock)
            {
                List<PrizeWin> wins = State.PrizeWins.Where(w => w.Type == a.Type && w.Uin == acc.Uin && !w.Received).ToList();
                if (idList == "0" && wins.Count > 0)
                {
                    uint coin = 0, diamond = 0;
                    foreach (PrizeWin w in wins)
                    {
                        w.Received = true;
                        acc.Coin += w.Coin;
                        Give(acc, w.Reward);
                        coin += w.Coin + State.Rewards[w.Reward].coin;
                        diamond += State.Rewards[w.Reward].diamond;
                    }
                    r.result = 0;
                    r.do_idlist = "2|" + coin + "|0|0|" + DiamondItems(diamond);
                    return;
                }
                if (idList != "1" || !PrizeChestOpen(acc, a.Type))
                {
                    // Refused: the same kind, with nothing in it (the client reads the kind, not the result).
                    r.result = 5;
                    r.do_idlist = idList + "|0|0|0|";
                    return;
                }
                State.PrizeChestsTaken.Add((acc.Uin, a.Type));
                acc.Coin += State.PrizeChestCoin;
                Give(acc, State.PrizeChestReward);
                r.result = 0;
                r.do_idlist = "1|" + State.PrizeChestCoin + "|0|0|" + DiamondItems(State.Rewards[State.PrizeChestReward].diamond);
            }
        }
        #endregion

        #region minesweeper (20)
        /// <summary>"uin,nick,pic,id,amount,number,magnification,thunder,isRob|sendTime" (yyyy-MM-dd HH:mm:ss).</summary>
        static string Envelope(RedEnvelope e, uint me, bool time)
        {
            return string.Join(",", e.Uin, e.Nick, e.Pic, e.Id, e.Amount, e.Number, e.Magnification, e.Thunder,
                time ? e.SendTime.ToString("yyyy-MM-dd HH:mm:ss") : (e.Robbed.Contains(me) ? "1" : "0"));
        }

        /// <summary>"uin,nick,pic,receive,pay,receiveTime".</summary>
        static string Share(EnvelopeShare x)
        {
            return string.Join(",", x.Uin, x.Nick, x.Pic, x.Receive, x.Pay, x.Time.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>"|uin,nick,pic,coin" for each of the ten richest players (under State.Lock).</summary>
        string MineRank()
        {
            return string.Concat(State.Accounts.Values.OrderByDescending(x => x.Coin).Take(10).Select(x => "|" + string.Join(",", x.Uin, x.Nick, x.Pic, x.Coin)));
        }

        /// <summary>detial "amount,…|uin,nick,pic,coin|…" (bet amounts, then the richest players); extra the envelopes.</summary>
        void MineDetail(Account acc, protoOpActiDetialResponse r)
        {
            lock (State.Lock)
            {
                r.detial = string.Join(",", State.MineAmounts) + MineRank();
                r.extra = string.Join("|", State.Envelopes.Where(e => e.Robbed.Count < e.Number && e.Returned == null).Select(e => Envelope(e, acc.Uin, false)));
            }
        }

        /// <summary>do "0|amount,number,thunderPoint": a red envelope of amount coins in number shares, put in the
        /// pool and announced to every player (notice "0|envelope"), for MineLifetime seconds.</summary>
        void MineSend(Account acc, OpActi a, string data, protoOpActiDoResponse r)
        {
            string[] p = data.Split('|');
            string[] f = p.Length == 2 && p[0] == "0" ? p[1].Split(',') : new string[0];
            uint amount = 0, number = 0, thunder = 0;
            if (f.Length != 3 || !uint.TryParse(f[0], out amount) || !uint.TryParse(f[1], out number) || !uint.TryParse(f[2], out thunder)
                || amount == 0 || number == 0 || number > 10 || thunder > 9)
            {
                r.result = 1;
                return;
            }
            RedEnvelope e;
            lock (State.Lock)
            {
                if (acc.Coin < amount)
                {
                    r.result = 4;
                    return;
                }
                acc.Coin -= amount;
                e = new RedEnvelope { Id = State.NextEnvelopeId(), Uin = acc.Uin, Nick = acc.Nick, Pic = acc.Pic, Amount = amount, Number = number, Magnification = State.MineMagnification, Thunder = thunder, SendTime = DateTime.Now };
                State.Envelopes.Add(e);
            }
            r.result = 0;
            r.do_result = e.Id.ToString();
            ActiNotice(a, LoggedIn(), u => "0|" + Envelope(e, u, false));
            After(State.MineLifetime * 1000, () => MineExpire(acc, a, e));
        }

        /// <summary>An envelope past its lifetime, not fully taken: the rest goes back to the sender, who is told
        /// "2|envelope|taken count,taken coin", and every player's pool drops it ("4|envelope|share|…").</summary>
        void MineExpire(Account acc, OpActi a, RedEnvelope e)
        {
            long taken;
            string shares;
            lock (State.Lock)
            {
                if (e.Robbed.Count == e.Number)
                    return;
                e.Returned = DateTime.Now;
                taken = e.Shares.Sum(x => (long)x.Receive);
                acc.Coin += e.Amount - (uint)taken;
                shares = string.Concat(e.Shares.Select(x => "|" + Share(x)));
            }
            ActiNotice(a, SessionsOf(acc), u => "2|" + Envelope(e, u, false) + "|" + e.Shares.Count + "," + taken);
            ActiNotice(a, LoggedIn(), u => "4|" + Envelope(e, u, false) + shares);
            PushPurse(acc);
        }

        /// <summary>do "1|id": a share of another's envelope (equal shares, the last takes what is left), for a player who
        /// could pay amount × magnification: he pays it to the sender when the share's last digit is the thunder point.
        /// He is told "1|envelope|uin,nick,pic,share,paid"; every player "4|envelope|share|…" when it is fully taken, and
        /// its sender "3|envelope" then; on the mine the sender "5|envelope|share" and every player "6|uin,nick"; every
        /// player the ranking "7|uin,nick,pic,coin|…", and the sender his purse.</summary>
        void MineRob(Session s, Account acc, OpActi a, string id, protoOpActiDoResponse r)
        {
            uint eid, share, pay;
            RedEnvelope e;
            EnvelopeShare taken;
            bool done;
            string shares, rank;
            lock (State.Lock)
            {
                e = uint.TryParse(id, out eid) ? State.Envelopes.Find(x => x.Id == eid) : null;
                if (e == null || e.Returned != null || e.Uin == acc.Uin || e.Robbed.Contains(acc.Uin) || e.Robbed.Count >= e.Number)
                {
                    r.result = 1;
                    return;
                }
                pay = (uint)((ulong)e.Amount * e.Magnification / 100);
                if (acc.Coin < pay)
                {
                    r.result = 4;
                    return;
                }
                share = e.Robbed.Count + 1 == e.Number ? e.Amount - e.Amount / e.Number * (e.Number - 1) : e.Amount / e.Number;
                if (share % 10 != e.Thunder)
                    pay = 0;
                e.Robbed.Add(acc.Uin);
                e.Shares.Add(taken = new EnvelopeShare { Uin = acc.Uin, Nick = acc.Nick, Pic = acc.Pic, Receive = share, Pay = pay, Time = DateTime.Now });
                acc.Coin = acc.Coin + share - pay;
                Account sender = State.Find(e.Uin);
                if (sender != null)
                    sender.Coin += pay;
                done = e.Robbed.Count == e.Number;
                shares = string.Concat(e.Shares.Select(x => "|" + Share(x)));
                rank = "7" + MineRank();
            }
            r.result = 0;
            r.do_result = e.Id.ToString();
            s.Send(MsgType.PROTO_OP_ACTI_NOTICE_RESPONSE, new protoOpActiNoticeResponse { acti_id = a.Id, notice_list = { "1|" + Envelope(e, acc.Uin, false) + "|" + string.Join(",", acc.Uin, acc.Nick, acc.Pic, share, pay) } });
            PushPurse(acc);
            List<Session> all = LoggedIn(), his = all.FindAll(x => x.Account.Uin == e.Uin);
            if (done)
            {
                ActiNotice(a, all, u => "4|" + Envelope(e, u, false) + shares);
                ActiNotice(a, his, u => "3|" + Envelope(e, u, false));
            }
            if (pay > 0)
            {
                ActiNotice(a, his, u => "5|" + Envelope(e, u, false) + "|" + Share(taken));
                ActiNotice(a, all, u => "6|" + acc.Uin + "," + acc.Nick);
            }
            ActiNotice(a, all, u => rank);
            foreach (Session x in his)
                SendCurrency(x, x.Account);
        }

        /// <summary>history "0" the envelopes sent ("0|envelope,sendTime|"), each with its shares taken ("1|envelope,sendTime|share")
        /// and, once its rest went back, "3|envelope,sendTime|taken count,taken coin,returnTime"; "1" the shares he took and "2"
        /// the shares that stepped on a mine, his own or on his envelopes ("k|envelope,sendTime|share"); history_result echoes the kind.</summary>
        void MineHistory(Account acc, string kind, protoOpActiDoHistoryResponse r)
        {
            kind = r.history_result = kind == "1" || kind == "2" ? kind : "0";
            void Add(RedEnvelope e, DateTime time, string note) =>
                r.do_result.Add(new FishStructs.OperateActivityResult { do_id = e.Id, do_time = (uint)new DateTimeOffset(time).ToUnixTimeSeconds(), note = note });
            lock (State.Lock)
            {
                foreach (RedEnvelope e in State.Envelopes)
                {
                    bool sent = e.Uin == acc.Uin;
                    string head = "|" + Envelope(e, acc.Uin, true) + "|";
                    if (kind == "0" && sent)
                        Add(e, e.SendTime, "0" + head);
                    foreach (EnvelopeShare x in e.Shares)
                        if (kind == "0" ? sent : kind == "1" ? x.Uin == acc.Uin : x.Pay > 0 && (sent || x.Uin == acc.Uin))
                            Add(e, x.Time, (kind == "0" ? "1" : kind) + head + Share(x));
                    if (kind == "0" && sent && e.Returned != null)
                        Add(e, e.Returned.Value, "3" + head + string.Join(",", e.Shares.Count, e.Shares.Sum(x => (long)x.Receive), e.Returned.Value.ToString("yyyy-MM-dd HH:mm:ss")));
                }
            }
        }
        #endregion

        #region check-in (15/16/17)
        // A period is a day (yyyyMMdd). Day 0 (today) sells shares, day 1 (yesterday's buyers) signs
        // in, day 2 pays: the pool of a period is shared by the buyers who signed in.
        static int Period(int daysAgo) => int.Parse(DateTime.Today.AddDays(-daysAgo).ToString("yyyyMMdd"));

        static long Ms(DateTime t) => new DateTimeOffset(t).ToUnixTimeMilliseconds();

        CheckInEntry Stake(uint uin, uint type, int period)
        {
            CheckInEntry e;
            return State.CheckIns.TryGetValue((uin, type, period), out e) ? e : null;
        }

        /// <summary>Pool, buyers and the gain rate (1/100 %) of signed-in shares of a period.</summary>
        (uint pool, uint number, uint rate) PeriodSums(uint type, int period)
        {
            uint price = State.CheckInPrice[type];
            var all = State.CheckIns.Where(kv => kv.Key.Item2 == type && kv.Key.Item3 == period).Select(kv => kv.Value).ToList();
            uint pool = (uint)all.Sum(e => e.Bought) * price;
            uint signed = (uint)all.Where(e => e.SignedIn).Sum(e => e.Bought) * price;
            uint rate = signed == 0 ? 0 : (uint)((ulong)(pool - signed) * 10000 / signed);
            return (pool, (uint)all.Count(e => e.Bought > 0), rate);
        }

        /// <summary>13 fields: period,stage,boardState,openTime,beginMs,endMs,pool,number,buyTime,boughtTime,profit,userState,price.</summary>
        string CheckInRecord(Account acc, uint type, int day)
        {
            int period = Period(day);
            var sums = PeriodSums(type, period);
            CheckInEntry e = Stake(acc.Uin, type, period);
            uint bought = e != null ? e.Bought : 0;
            uint user;
            if (bought == 0)
                user = 0;
            else if (day == 0)
                user = 1;
            else if (day == 1)
                user = e.SignedIn ? 3u : 2u;
            else
                user = !e.SignedIn ? 6u : e.Paid ? 5u : 4u;
            DateTime begin = DateTime.Today, end = DateTime.Today.AddDays(1);
            return string.Join(",", period, day, 1, begin.ToString("HH:mm") + "-24:00", Ms(begin), Ms(end), sums.pool, sums.number,
                State.CheckInMaxBuy, bought, sums.rate, user, State.CheckInPrice[type]);
        }

        string CheckInRecords(Account acc, uint type)
        {
            return string.Join("|", CheckInRecord(acc, type, 0), CheckInRecord(acc, type, 1), CheckInRecord(acc, type, 2));
        }

        void CheckInDetail(Account acc, OpActi a, protoOpActiDetialResponse r)
        {
            CheckInPay(a);
            lock (State.Lock)
            {
                r.extra = CheckInRecords(acc, a.Type);
                // the most shares a day for each VIP level, 0-8: the help window's nine rows
                r.detial = State.CheckInPrice[a.Type] + "|" + string.Join(",", Enumerable.Repeat(State.CheckInMaxBuy, 9)) + "|0|00:00-24:00|0";
            }
        }

        /// <summary>The player's purse in the check-in's currency: coins (15), diamonds (16), tickets (17).</summary>
        static ref uint CheckInPurse(Account acc, uint type)
        {
            if (type == 15) return ref acc.Coin;
            if (type == 16) return ref acc.Diamond;
            return ref acc.Ticket;
        }

        /// <summary>"period,count": buy count shares of today's period; "period,0": sign in for yesterday's.</summary>
        void CheckInDo(Account acc, OpActi a, string data, protoOpActiDoResponse r)
        {
            string[] p = data.Split(',');
            int period;
            uint count;
            string note = null;
            if (p.Length != 2 || !int.TryParse(p[0], out period) || !uint.TryParse(p[1], out count))
            {
                r.result = 1;
                return;
            }
            lock (State.Lock)
            {
                uint price = State.CheckInPrice[a.Type];
                CheckInEntry e = Stake(acc.Uin, a.Type, period);
                if (count > 0)
                {
                    uint had = e != null ? e.Bought : 0;
                    ulong cost = (ulong)count * price;
                    uint purse = CheckInPurse(acc, a.Type);
                    if (period != Period(0))
                        r.result = 3;
                    else if (had + count > State.CheckInMaxBuy)
                        r.result = 1;
                    else if (purse < cost)
                        r.result = 4;
                    else
                    {
                        CheckInPurse(acc, a.Type) -= (uint)cost;
                        if (e == null)
                            State.CheckIns[(acc.Uin, a.Type, period)] = e = new CheckInEntry();
                        e.Bought += count;
                        r.result = 0;
                    }
                }
                else if (period != Period(1))
                    r.result = 3;
                else if (e == null || e.Bought == 0)
                    r.result = 6;
                else if (e.SignedIn)
                    r.result = 9;
                else
                {
                    e.SignedIn = true;
                    r.result = 0;
                }
                if (r.result == 0)
                {
                    r.do_result = CheckInRecords(acc, a.Type);
                    var sums = PeriodSums(a.Type, period);
                    note = string.Join("|", "_", period, count > 0 ? 0 : 1, sums.number, count > 0 ? sums.pool : sums.rate);
                }
            }
            if (note != null)
                ActiNotice(a, LoggedIn(), u => note);
        }

        /// <summary>Pays each signed-in buyer of the periods at their reward day, once: his shares' cost and the profit at the
        /// period's rate, with his purse and the notice "_|period|4|number|amount".</summary>
        void CheckInPay(OpActi a)
        {
            List<(Account, string)> paid = new List<(Account, string)>();
            lock (State.Lock)
            {
                foreach (var kv in State.CheckIns.Where(kv => kv.Key.Item2 == a.Type && kv.Key.Item3 <= Period(2) && kv.Value.SignedIn && !kv.Value.Paid))
                {
                    Account acc = State.Find(kv.Key.Item1);
                    var sums = PeriodSums(a.Type, kv.Key.Item3);
                    uint cost = kv.Value.Bought * State.CheckInPrice[a.Type];
                    uint amount = cost + (uint)((ulong)cost * sums.rate / 10000);
                    CheckInPurse(acc, a.Type) += amount;
                    kv.Value.Paid = true;
                    paid.Add((acc, string.Join("|", "_", kv.Key.Item3, 4, sums.number, amount)));
                }
            }
            foreach (var (acc, note) in paid)
            {
                ActiNotice(a, SessionsOf(acc), u => note);
                PushPurse(acc);
            }
        }

        /// <summary>First "_|totalInput|totalGain|successTimes", then per period "period|bought|cost|profit|profitState|rate".</summary>
        void CheckInHistory(Account acc, OpActi a, protoOpActiDoHistoryResponse r)
        {
            lock (State.Lock)
            {
                uint price = State.CheckInPrice[a.Type];
                ulong input = 0, gain = 0;
                int success = 0;
                List<FishStructs.OperateActivityResult> items = new List<FishStructs.OperateActivityResult>();
                foreach (var kv in State.CheckIns.Where(kv => kv.Key.Item1 == acc.Uin && kv.Key.Item2 == a.Type && kv.Value.Bought > 0).OrderByDescending(kv => kv.Key.Item3))
                {
                    uint cost = kv.Value.Bought * price;
                    uint rate = PeriodSums(a.Type, kv.Key.Item3).rate;
                    bool settled = kv.Key.Item3 <= Period(2);
                    uint profit = settled && kv.Value.SignedIn ? (uint)((ulong)cost * rate / 10000) : 0;
                    input += cost;
                    if (settled && kv.Value.SignedIn)
                    {
                        gain += cost + profit;
                        success++;
                    }
                    uint state = !settled ? 1u : !kv.Value.SignedIn ? 2u : kv.Value.Paid ? 0u : 3u;
                    items.Add(new FishStructs.OperateActivityResult { do_id = (uint)kv.Key.Item3, note = string.Join("|", kv.Key.Item3, kv.Value.Bought, cost, profit, state, rate / 100 + "%"), rewardid = 0 });
                }
                r.do_result.Add(new FishStructs.OperateActivityResult { do_id = 0, note = "_|" + input + "|" + gain + "|" + success, rewardid = 0 });
                r.do_result.AddRange(items);
            }
        }
        #endregion
    }
}
