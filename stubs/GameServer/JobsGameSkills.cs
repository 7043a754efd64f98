// Stand-in for the game server's in-room extras: the lock and frozen skills (items used in the room),
// torpedoes fired in the room, the energy gun (double reward), diamonds dropped by fish, the dole
// (relief coins for a broke player), the pirate ship's cards and chests, and the scene sync. Every reply
// is computed from the request and State.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FishStructs;

namespace GameServerStub
{
    public sealed partial class State
    {
        /// <summary>Skill item (8000001 lock, 8000002 frozen) → how long it lasts, in ms.</summary>
        public Dictionary<uint, uint> SkillMs = new Dictionary<uint, uint> { { 8000001, 30000 }, { 8000002, 10000 } };
        /// <summary>Coins a player's catches must add up to for the energy gun, and how long it lasts (ms);
        /// while it lasts every catch pays double.</summary>
        public uint EnergyNeed = 5000;
        public int EnergyMs = 20000;
        /// <summary>uin → coins caught towards the energy gun; uin → end of a running energy gun.</summary>
        public Dictionary<uint, uint> Energy = new Dictionary<uint, uint>();
        public Dictionary<uint, DateTime> EnergyUntil = new Dictionary<uint, DateTime>();
        /// <summary>Fish type → diamonds it drops when caught.</summary>
        public Dictionary<uint, uint> DiamondFish = new Dictionary<uint, uint>();
        /// <summary>Coins a dole gives, the doles a day, and the purse below which one is given.</summary>
        public uint DoleMoney = 3000;
        public uint DoleTimes = 4;
        public uint DoleBelow = 1;
        /// <summary>uin → doles taken today.</summary>
        public Dictionary<uint, uint> Doles = new Dictionary<uint, uint>();
        /// <summary>uin → fish the player's lock skill follows (0 none).</summary>
        public Dictionary<uint, uint> Locked = new Dictionary<uint, uint>();
        /// <summary>Tables whose scene a frozen skill stops, with when it stopped.</summary>
        public Dictionary<GameTable, DateTime> FrozenAt = new Dictionary<GameTable, DateTime>();

        /// <summary>Points draw (activity type 65, in the three normal rooms): catching TargetNum fish of
        /// TargetFish opens a draw; caught coins are points, which choose the gear; a gear is (points needed,
        /// its five cards' reward ids).</summary>
        public uint PointsDrawId = 6501;
        public uint PointsDrawTargetFish = 2;
        public uint PointsDrawTargetNum = 10;
        public List<(string name, uint need, uint[] rewards)> PointsDrawGears = new List<(string, uint, uint[])>
        {
            ("Bronze", 10, new uint[] { 701, 702, 703, 704, 705 }),
            ("Silver", 1000, new uint[] { 801, 802, 803, 804, 805 }),
        };
        /// <summary>Pirate ship (activity type 69, in the pirate room, room flag 13): the player's cards of the four
        /// colours (1 spade .. 4 diamond) and the seconds the treasure choice waits.</summary>
        public uint PirateShipId = 6901;
        public uint PirateRoom = 16781317;
        public Dictionary<uint, uint[]> PirateCards = new Dictionary<uint, uint[]>();
        public uint PirateCountDown = 10;
        /// <summary>The pirate room's ships (its scene, tdictroom SceneID 2, brings them): the card ship (fish type 3,
        /// tDictFish Type 14, a card of a random colour) and the treasure ship (type 4, Type 15, a game of chests).</summary>
        public uint PirateCardFish = 3, PirateTreasureFish = 4;
        /// <summary>uin → the running game of chests: round (1..4), magnification, stake (the ship's catch), the ship.
        /// A right pick doubles the magnification; the total is stake × magnification.</summary>
        public Dictionary<uint, (int round, int mag, uint stake, uint fishType, uint fishId)> PirateChests = new Dictionary<uint, (int, int, uint, uint, uint)>();
        /// <summary>Whether the next chest pick is right, when set (then cleared); otherwise one pick in two is.</summary>
        public bool? PirateNextPick;
        /// <summary>uin → when the countdown of the player's game of chests ends (from its start or its last right pick).</summary>
        public Dictionary<uint, DateTime> PirateChestEnds = new Dictionary<uint, DateTime>();
        /// <summary>uin → target fish caught since the last draw, and points.</summary>
        public Dictionary<uint, uint> PointsDrawCaught = new Dictionary<uint, uint>();
        public Dictionary<uint, ulong> PointsDrawPoints = new Dictionary<uint, ulong>();
    }

    public sealed partial class GameServer
    {
        partial void RegisterGameSkills()
        {
            lock (State.Lock)
            {
                State.Switches.TryAdd(1506500, 1);   // FISHING_SKILLS (lock / frozen buttons)
                State.Switches.TryAdd(9000026, 1);   // SEND_PROPEDO (torpedo button in the room)
                State.Switches.TryAdd(1200, 1);      // SHOP_BUTTON (recharge button in the room)
                State.Switches.TryAdd(1900, 1);      // DIAMOND (diamonds dropped by fish)
                State.Switches.TryAdd(10002, 1);     // DIAMOND_EXCHANGE (catch-diamond settlement)
                State.BagItems.TryAdd(8000002, new BagItem { Id = 8000002, Class = 5, Name = "Frozen", Desc = "Freezes the fish.", BuyPrice = 2, BuyCurrency = 1, Buyable = true });
                State.BagItems.TryAdd(4000007, new BagItem { Id = 4000007, Class = 5, Name = "Game torpedo", Desc = "Blows up the fish on screen.", SellPrice = 20000, SellCurrency = 2 });
                if (State.CommonDicts.TryGetValue(1041, out COMMON_INFO dict) && string.IsNullOrEmpty(dict.param3))
                    dict.param3 = "4000007";
                State.Switches.TryAdd(9000017, 1);   // POINTS_DRAW
                State.Switches.TryAdd(9000023, 1);   // PIRATE_SHIP
                if (!State.Activities.Any(x => x.Id == State.PirateShipId))
                    State.Activities.Add(new OpActi { Id = State.PirateShipId, Type = 69, Title = "Pirate ship" });
                if (!State.Activities.Any(x => x.Id == State.PointsDrawId))
                    State.Activities.Add(new OpActi { Id = State.PointsDrawId, Type = 65, Title = "Points draw" });
            }

            // The activity replies of JobsActivities answer the other types; the points draw's are here.
            Action<Session, byte[]> detail = _handlers[(uint)MsgType.PROTO_OP_ACTI_DETIAL_REQUEST];
            _handlers[(uint)MsgType.PROTO_OP_ACTI_DETIAL_REQUEST] = (s, frame) =>
            {
                protoOpActiDetialRequest req = new protoOpActiDetialRequest();
                req.getData(new ByteArray(frame));
                Account a = Who(s, req.uin);
                if (req.acti_id == State.PirateShipId && a != null)
                {
                    s.Send(MsgType.PROTO_OP_ACTI_DETIAL_RESPONSE, PirateShipDetail(a));
                    return;
                }
                if (req.acti_id != State.PointsDrawId || a == null)
                {
                    detail(s, frame);
                    return;
                }
                s.Send(MsgType.PROTO_OP_ACTI_DETIAL_RESPONSE, PointsDrawDetail(a));
            };
            Action<Session, byte[]> doIt = _handlers[(uint)MsgType.PROTO_OP_ACTI_DO_REQUEST];
            _handlers[(uint)MsgType.PROTO_OP_ACTI_DO_REQUEST] = (s, frame) =>
            {
                protoOpActiDoRequest req = new protoOpActiDoRequest();
                req.getData(new ByteArray(frame));
                Account a = Who(s, req.uin);
                if (req.acti_id == State.PirateShipId && a != null)
                {
                    PirateChest(s, a, req.do_data ?? "");
                    return;
                }
                if (req.acti_id != State.PointsDrawId || a == null)
                {
                    doIt(s, frame);
                    return;
                }
                protoOpActiDoResponse r = PointsDraw(a, req.do_data ?? "");
                s.Send(MsgType.PROTO_OP_ACTI_DO_RESPONSE, r);
                if (r.result == 0)
                {
                    SendCurrency(s, a);
                    if (State.InRoom.TryGetValue(a.Uin, out Seated me))
                        PlayerInfoChange(me);
                }
            };

            // The room's scene as it is (a client back from the background asks): its time, running (1) or frozen (0), its dead fish.
            On<SyncSceneRequest>(MsgType.SYNC_SCENE_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                SyncSceneRespone r = new SyncSceneRespone();
                lock (State.Lock)
                {
                    if (a == null || !State.InRoom.TryGetValue(a.Uin, out Seated me))
                        return;
                    GameTable t = me.Table;
                    bool frozen = State.FrozenAt.TryGetValue(t, out DateTime at);
                    r.roomId = t.RoomId;
                    r.sceneId = t.SceneId;
                    r.status = frozen ? 0 : 1;
                    r.usetime = (uint)((frozen ? at : DateTime.Now) - t.SceneStart).TotalMilliseconds;
                    foreach (uint id in t.Dead)
                        r.fishdata.Add(new FishData { fishid = id });
                }
                s.Send(MsgType.SYNC_SCENE_RESPONE, r);
            });

            // A skill item used in the room: one is taken, the skill runs for its time (the client's
            // cool-down); frozen also stops the table's scene for that time.
            On<protoUseItemRequest>(MsgType.USE_ITEM_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                Seated me = null;
                uint ms = 0;
                int result = 0;
                lock (State.Lock)
                {
                    if (a == null || !State.InRoom.TryGetValue(a.Uin, out me) || !State.SkillMs.TryGetValue(req.itemTypeId, out ms))
                        result = 1;
                    else if (req.num == 0 || State.ItemCount(a, req.itemTypeId) < req.num)
                        result = 2;
                    else
                        State.AddItem(a, req.itemTypeId, -req.num);
                }
                s.Send(MsgType.USE_ITEM_RESPONSE, new protoUseItemResponse { result = result, itemTypeId = req.itemTypeId, num = req.num });
                if (result != 0)
                    return;
                PushItemCounts(a, req.itemTypeId);
                s.Send(MsgType.USER_SKILL_DURATION_NOTIFY, new protoUserSkillDurationNotify { uin = a.Uin, item_typeid = req.itemTypeId, cd = ms, duration = ms });
                if (req.itemTypeId == 8000002)
                    Freeze(me.Table, ms);
                else
                    After(ms, () => EndLock(a.Uin));
            });

            // The locking player's target, told to the others at the table.
            On<protoUserTrackFishNotify>(MsgType.USER_TRACK_FISH_NOTIFY, (s, req) =>
            {
                Account a = Who(s, req.uin);
                Seated me;
                lock (State.Lock)
                {
                    if (a == null || !State.InRoom.TryGetValue(a.Uin, out me))
                        return;
                    State.Locked[a.Uin] = req.fishInsId;
                }
                ToOthers(me.Table, a.Uin, MsgType.USER_TRACK_FISH_NOTIFY_SYNC, () => new protoUserTrackFishNotify { uin = a.Uin, fishInsId = req.fishInsId });
            });

            // A torpedo takes the listed fish that still live; it pays its worth (sell price), shared by them.
            On<protoUseTorpedoItemRequest>(MsgType.USE_TORPEDO_ITEM_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                Seated me = null;
                int result = 0;
                protoUseTorpedoItemSync sync = new protoUseTorpedoItemSync();
                lock (State.Lock)
                {
                    BagItem def = Def(req.itemTypeId);
                    if (a == null || !State.InRoom.TryGetValue(a.Uin, out me) || def == null)
                        result = 1;
                    else if (State.ItemCount(a, req.itemTypeId) < 1)
                        result = 10180011;
                    else
                    {
                        State.AddItem(a, req.itemTypeId, -1);
                        GameTable t = me.Table;
                        Dictionary<uint, uint> fish = State.SceneFish.TryGetValue(t.SceneId, out Dictionary<uint, uint> f) ? f : new Dictionary<uint, uint>();
                        List<uint> hit = req.vecFishInsId.Distinct().Where(id => fish.ContainsKey(id) && !t.Dead.Contains(id)).ToList();
                        uint share = hit.Count > 0 ? def.SellPrice / (uint)hit.Count : 0;
                        foreach (uint id in hit)
                        {
                            t.Dead.Add(id);
                            t.Hits.Remove(id);
                            sync.vecDeathFish.Add(new FishHitData { fishid = id, score = share });
                        }
                        a.Coin += share * (uint)hit.Count;
                        sync.uin = a.Uin;
                        sync.itemTypeId = req.itemTypeId;
                        sync.gunId = me.GunId;
                    }
                }
                s.Send(MsgType.USE_TORPEDO_ITEM_RESPONSE, new protoUseTorpedoItemResponse { result = result, itemTypeId = req.itemTypeId, num = result == 0 ? 1u : 0u });
                if (result != 0)
                    return;
                s.Send(MsgType.USE_TORPEDO_TIEM_SYNC, sync);
                ToOthers(me.Table, a.Uin, MsgType.USE_TORPEDO_TIEM_SYNC, () => new protoUseTorpedoItemSync { uin = sync.uin, itemTypeId = sync.itemTypeId, gunId = sync.gunId, vecDeathFish = sync.vecDeathFish });
                PushItemCounts(a, req.itemTypeId);
                PlayerInfoChange(me);
            });

            On<AccountALMSInfoRequest>(MsgType.ACCOUNTALMSINFOREQUEST, (s, req) =>
            {
                Account a = s.Account;
                if (a == null)
                    return;
                uint used;
                lock (State.Lock) State.Doles.TryGetValue(a.Uin, out used);
                s.Send(MsgType.ACCOUNTALMSINFORESPONE, new AccountALMSInfoRespone { alms = used, money = State.DoleMoney });
            });

            // A dole is given only to a broke player with doles left today; the coins reach the seat by the info change.
            On<AccountALMSRequest>(MsgType.ACCOUNTALMSREQUEST, (s, req) =>
            {
                Account a = s.Account;
                if (a == null)
                    return;
                uint used, money = 0;
                Seated me;
                bool inRoom;
                lock (State.Lock)
                {
                    State.Doles.TryGetValue(a.Uin, out used);
                    if (used < State.DoleTimes && a.Coin < State.DoleBelow)
                    {
                        used++;
                        State.Doles[a.Uin] = used;
                        money = State.DoleMoney;
                        a.Coin += money;
                    }
                    inRoom = State.InRoom.TryGetValue(a.Uin, out me);
                }
                s.Send(MsgType.ACCOUNTALMSRESPONE, new AccountALMSRespone { alms = used, money = money });
                if (money == 0)
                    return;
                SendCurrency(s, a);
                if (inRoom)
                    PlayerInfoChange(me);
            });

            // The hit handler of the room (JobsGame) scores the catch; after it, the catch charges the
            // energy gun (or is paid again while it runs), diamond fish drop their diamonds and special fish
            // (JobsSpecialFish) theirs.
            Action<Session, byte[]> hitFish = _handlers[(uint)MsgType.HITFISHREQUEST];
            _handlers[(uint)MsgType.HITFISHREQUEST] = (s, frame) =>
            {
                Account a = s.Account;
                Seated me;
                uint coin, level;
                HashSet<uint> dead;
                lock (State.Lock)
                {
                    if (a == null || !State.InRoom.TryGetValue(a.Uin, out me))
                    {
                        hitFish(s, frame);
                        return;
                    }
                    coin = a.Coin;
                    level = a.Level;
                    dead = new HashSet<uint>(me.Table.Dead);
                }
                hitFish(s, frame);
                // A level the catch's exp reached has paid its reward too: only the catch's own coins count below.
                lock (State.Lock)
                    for (uint l = level + 1; l <= a.Level; l++)
                        coin += State.LevelRewards.TryGetValue(l, out uint r) ? State.Rewards[r].coin : 0;
                AfterCatch(s, a, me, coin, dead);
                PirateCatch(s, a, me, coin, dead);
                SpecialCatch(s, a, me, dead);
            };
        }

        /// <summary>
        /// In the pirate room, a caught card ship gives a card of a random colour: notice 1 "fish,colour,1,slot|the four
        /// colour:count" to the catcher, the card-fish sync to the others. A caught treasure ship starts a game of chests
        /// staked with its catch: notice 0 "1,1,1,1,stake" (the guess state), then notice 4 (the chests' start).
        /// </summary>
        void PirateCatch(Session s, Account a, Seated me, uint coinBefore, HashSet<uint> deadBefore)
        {
            List<string> notices = new List<string>();
            List<protoPirateshipCardFishSync> syncs = new List<protoPirateshipCardFishSync>();
            lock (State.Lock)
            {
                if (me.Table.RoomId != State.PirateRoom || State.Activity(State.PirateShipId) == null || !State.SceneFish.TryGetValue(me.Table.SceneId, out Dictionary<uint, uint> fish))
                    return;
                foreach (uint id in me.Table.Dead.Where(id => !deadBefore.Contains(id)))
                {
                    if (fish[id] == State.PirateCardFish)
                    {
                        uint colour = (uint)new Random().Next(1, 5);
                        uint[] cards = State.PirateCards.TryGetValue(a.Uin, out uint[] c) ? c : State.PirateCards[a.Uin] = new uint[4];
                        cards[colour - 1]++;
                        notices.Add("1|" + id + "," + colour + ",1," + colour + "|" + string.Join(",", cards.Select((n, i) => (i + 1) + ":" + n)));
                        syncs.Add(new protoPirateshipCardFishSync { uin = a.Uin, fishId = fish[id], instFishId = id, cardtype = colour, cardnum = 1 });
                    }
                    else if (fish[id] == State.PirateTreasureFish)
                    {
                        uint stake = a.Coin - coinBefore;
                        State.PirateChests[a.Uin] = (1, 1, stake, fish[id], id);
                        PirateChestTimer(s, a);
                        notices.Add("0|1,1,1,1," + stake);
                        notices.Add("4");
                    }
                }
            }
            foreach (string n in notices)
                s.Send(MsgType.PROTO_OP_ACTI_NOTICE_RESPONSE, new protoOpActiNoticeResponse { acti_id = State.PirateShipId, notice_list = { n } });
            foreach (protoPirateshipCardFishSync sync in syncs)
                ToOthers(me.Table, a.Uin, MsgType.PIRATESHIP_CARDFISH_SYNC, () => new protoPirateshipCardFishSync { uin = sync.uin, fishId = sync.fishId, instFishId = sync.instFishId, cardtype = sync.cardtype, cardnum = sync.cardnum });
        }

        /// <summary>
        /// The chests (do "1"/"2" picks one, "0" takes the total): do_result "right,goes on,round,magnification,total".
        /// A right pick below round 4 goes on to the next round; a right pick at round 4 or a take pays the total (the
        /// table sees it by the treasure-fish sync); a wrong pick loses it. Result 1 without a game. At the end of the
        /// countdown (timeUp, the game still waiting for that choice) the game is taken as collected, told by notice 2.
        /// </summary>
        void PirateChest(Session s, Account a, string data, DateTime? timeUp = null)
        {
            protoOpActiDoResponse r = new protoOpActiDoResponse { acti_id = State.PirateShipId, result = 1, do_result = "" };
            uint paid = 0;
            (int round, int mag, uint stake, uint fishType, uint fishId) g;
            lock (State.Lock)
            {
                if (timeUp != null && !(State.PirateChestEnds.TryGetValue(a.Uin, out DateTime end) && end == timeUp && State.PirateChests.ContainsKey(a.Uin)))
                    return;
                if (State.PirateChests.TryGetValue(a.Uin, out g) && (data == "0" || data == "1" || data == "2"))
                {
                    bool right = data == "0" || (State.PirateNextPick ?? new Random().Next(2) == 0);
                    State.PirateNextPick = null;
                    bool goesOn = data != "0" && right && g.round < 4;
                    if (data != "0" && right)
                        g = (goesOn ? g.round + 1 : g.round, g.mag * 2, g.stake, g.fishType, g.fishId);
                    uint total = right ? g.stake * (uint)g.mag : 0;
                    if (goesOn)
                    {
                        State.PirateChests[a.Uin] = g;
                        PirateChestTimer(s, a);
                    }
                    else
                    {
                        State.PirateChests.Remove(a.Uin);
                        paid = total;
                        a.Coin += paid;
                    }
                    r.result = 0;
                    r.do_result = string.Join(",", right ? 1 : 0, goesOn ? 1 : 0, g.round, g.mag, total);
                }
            }
            if (timeUp == null)
                s.Send(MsgType.PROTO_OP_ACTI_DO_RESPONSE, r);
            else
                s.Send(MsgType.PROTO_OP_ACTI_NOTICE_RESPONSE, new protoOpActiNoticeResponse { acti_id = State.PirateShipId, notice_list = { "2|" + r.do_result } });
            if (paid == 0)
                return;
            SendCurrency(s, a);
            if (State.InRoom.TryGetValue(a.Uin, out Seated me))
            {
                PlayerInfoChange(me);
                ToTable(me.Table, MsgType.PIRATESHIP_TREASUREFISH_SYNC, () => new protoPirateshipTreasureFishSync { uin = a.Uin, fishId = g.fishType, instFishId = g.fishId, coin = paid });
            }
        }

        /// <summary>
        /// Starts the countdown of the player's game of chests (under State.Lock): the client's (PirateCountDown seconds)
        /// and one more, so that a pick in its last second still counts; then the game ends as a take does.
        /// </summary>
        void PirateChestTimer(Session s, Account a)
        {
            DateTime end = DateTime.Now.AddSeconds(State.PirateCountDown + 1);
            State.PirateChestEnds[a.Uin] = end;
            After((State.PirateCountDown + 1) * 1000, () => PirateChest(s, a, "0", end));
        }

        void AfterCatch(Session s, Account a, Seated me, uint coinBefore, HashSet<uint> deadBefore)
        {
            List<(uint fish, uint money)> diamonds = new List<(uint, uint)>();
            bool ready = false, doubled = false;
            uint lastFish = 0;
            lock (State.Lock)
            {
                if (a.Coin <= coinBefore)
                    return;
                uint won = a.Coin - coinBefore;
                Dictionary<uint, uint> fish = State.SceneFish.TryGetValue(me.Table.SceneId, out Dictionary<uint, uint> f) ? f : new Dictionary<uint, uint>();
                foreach (uint id in me.Table.Dead.Where(id => !deadBefore.Contains(id)))
                {
                    lastFish = id;
                    if (fish.TryGetValue(id, out uint type) && State.DiamondFish.TryGetValue(type, out uint money) && money > 0)
                    {
                        diamonds.Add((id, money));
                        a.Diamond += money;
                    }
                }
                foreach (uint id in me.Table.Dead.Where(id => !deadBefore.Contains(id)))
                    if (fish.TryGetValue(id, out uint type) && type == State.PointsDrawTargetFish)
                        State.PointsDrawCaught[a.Uin] = (State.PointsDrawCaught.TryGetValue(a.Uin, out uint n) ? n : 0) + 1;
                State.PointsDrawPoints[a.Uin] = (State.PointsDrawPoints.TryGetValue(a.Uin, out ulong p) ? p : 0) + won;
                if (State.EnergyUntil.TryGetValue(a.Uin, out DateTime until) && until > DateTime.Now)
                {
                    a.Coin += won;
                    doubled = true;
                }
                else
                {
                    State.Energy.TryGetValue(a.Uin, out uint energy);
                    energy += won;
                    ready = energy >= State.EnergyNeed;
                    State.Energy[a.Uin] = ready ? 0 : energy;
                    if (ready)
                        State.EnergyUntil[a.Uin] = DateTime.Now.AddMilliseconds(State.EnergyMs);
                }
            }
            if (State.Activity(State.PointsDrawId) != null && State.RoomGuns.ContainsKey(me.Table.RoomId))
            {
                protoOpActiNoticeResponse n = new protoOpActiNoticeResponse { acti_id = State.PointsDrawId };
                lock (State.Lock)
                {
                    PointsDrawState(a, out uint caught, out ulong points, out int gear);
                    n.notice_list.Add("0|" + State.PointsDrawTargetFish + "," + State.PointsDrawTargetNum + "," + caught);
                    n.notice_list.Add("1|" + points + "," + gear);
                }
                s.Send(MsgType.PROTO_OP_ACTI_NOTICE_RESPONSE, n);
            }
            foreach ((uint fishId, uint money) in diamonds)
                s.Send(MsgType.USER_GAIN_MONEY_NOTIFY, new protoUserGainMoneyNotify { uin = a.Uin, money = money, fishInsId = fishId });
            if (diamonds.Count > 0)
                SendCurrency(s, a);
            if (doubled)
                PlayerInfoChange(me);
            if (!ready)
                return;
            short seat = (short)me.Seat;
            int ms = State.EnergyMs;
            ToTable(me.Table, MsgType.PROTO_DOUBLE_REWARD_READY, () => new protoDoubleRewardReady { seatId = seat, fishInsId = lastFish });
            ToTable(me.Table, MsgType.PROTO_DOUBLE_REWARD, () => new protoDoubleRewardNotice { seatId = seat, timeLeft = ms });
            After((uint)ms, () =>
            {
                lock (State.Lock)
                {
                    State.EnergyUntil.Remove(a.Uin);
                    if (!State.InRoom.TryGetValue(a.Uin, out Seated now) || now.Table != me.Table)
                        return;
                    seat = (short)now.Seat;
                }
                ToTable(me.Table, MsgType.PROTO_DOUBLE_REWARD, () => new protoDoubleRewardNotice { seatId = seat, timeLeft = 0 });
            });
        }

        /// <summary>The player's target fish caught, points and gear (the highest whose points are reached; under State.Lock).</summary>
        void PointsDrawState(Account a, out uint caught, out ulong points, out int gear)
        {
            State.PointsDrawCaught.TryGetValue(a.Uin, out caught);
            State.PointsDrawPoints.TryGetValue(a.Uin, out points);
            gear = 0;
            for (int i = 0; i < State.PointsDrawGears.Count; i++)
                if (points >= State.PointsDrawGears[i].need)
                    gear = i;
        }

        /// <summary>detial: the player's cards "colour:count" of the four colours; extra: the countdown.</summary>
        protoOpActiDetialResponse PirateShipDetail(Account a)
        {
            OpActi act = State.Activity(State.PirateShipId);
            protoOpActiDetialResponse r = new protoOpActiDetialResponse
            {
                acti_id = act.Id, type = act.Type, op_type = 0, status = act.Status, title = act.Title, rule_url = "",
                begin_time = (uint)new DateTimeOffset(DateTime.Today.AddDays(-7)).ToUnixTimeSeconds(),
                end_time = (uint)new DateTimeOffset(DateTime.Today.AddDays(7)).ToUnixTimeSeconds(),
            };
            lock (State.Lock)
            {
                uint[] cards = State.PirateCards.TryGetValue(a.Uin, out uint[] c) ? c : new uint[4];
                r.detial = string.Join(",", cards.Select((n, i) => (i + 1) + ":" + n));
                r.extra = State.PirateCountDown.ToString();
            }
            return r;
        }

        /// <summary>detial "targetFish,targetNum,caught", extra "points,gear", one acti_data row per gear.</summary>
        protoOpActiDetialResponse PointsDrawDetail(Account a)
        {
            OpActi act = State.Activity(State.PointsDrawId);
            protoOpActiDetialResponse r = new protoOpActiDetialResponse
            {
                acti_id = act.Id, type = act.Type, op_type = 0, status = act.Status, title = act.Title, rule_url = "",
                begin_time = (uint)new DateTimeOffset(DateTime.Today.AddDays(-7)).ToUnixTimeSeconds(),
                end_time = (uint)new DateTimeOffset(DateTime.Today.AddDays(7)).ToUnixTimeSeconds(),
            };
            lock (State.Lock)
            {
                PointsDrawState(a, out uint caught, out ulong points, out int gear);
                r.detial = State.PointsDrawTargetFish + "," + State.PointsDrawTargetNum + "," + caught;
                r.extra = points + "," + gear;
                for (int i = 0; i < State.PointsDrawGears.Count; i++)
                {
                    var g = State.PointsDrawGears[i];
                    r.acti_data.Add(new OperateActivityDataEx { acti_id = act.Id, postion = (uint)i, note = g.name, status = i <= gear ? 1u : 0u,
                        complete_value = string.Join(",", g.rewards), target_value = "", rewardid = g.need });
                }
            }
            return r;
        }

        /// <summary>
        /// A draw "gear,card": allowed once the target fish are caught and at the player's own gear; the card's
        /// reward is given, the count starts again and the gear's points are spent. do_result "card|r0,..,r4".
        /// Results: 1 bad request, 3 activity not running, 4 target not reached, 5 not the player's gear.
        /// </summary>
        protoOpActiDoResponse PointsDraw(Account a, string data)
        {
            protoOpActiDoResponse r = new protoOpActiDoResponse { acti_id = State.PointsDrawId, result = 1, do_result = "" };
            string[] f = data.Split(',');
            if (f.Length != 2 || !int.TryParse(f[0], out int want) || !int.TryParse(f[1], out int card) || card < 0 || card > 4)
                return r;
            lock (State.Lock)
            {
                PointsDrawState(a, out uint caught, out ulong points, out int gear);
                if (State.Activity(State.PointsDrawId).Status != 2)
                    r.result = 3;
                else if (caught < State.PointsDrawTargetNum)
                    r.result = 4;
                else if (want != gear)
                    r.result = 5;
                else
                {
                    var g = State.PointsDrawGears[gear];
                    Give(a, g.rewards[card]);
                    State.PointsDrawCaught[a.Uin] = 0;
                    State.PointsDrawPoints[a.Uin] = points - g.need;
                    r.result = 0;
                    r.do_result = card + "|" + string.Join(",", g.rewards);
                }
            }
            return r;
        }

        /// <summary>Stops the table's scene for ms (state 0), then runs it on from where it stood (state 1).</summary>
        void Freeze(GameTable t, uint ms)
        {
            DateTime from = DateTime.Now;
            uint sceneId, used;
            lock (State.Lock)
            {
                sceneId = t.SceneId;
                used = (uint)(from - t.SceneStart).TotalMilliseconds;
                State.FrozenAt[t] = from;
            }
            ToTable(t, MsgType.SCENESTATERESPONE, () => new SceneStateRespone { sceneid = sceneId, usetime = used, state = 0 });
            After(ms, () =>
            {
                lock (State.Lock)
                {
                    t.SceneStart += DateTime.Now - from;
                    used = (uint)(DateTime.Now - t.SceneStart).TotalMilliseconds;
                    State.FrozenAt.Remove(t);
                }
                ToTable(t, MsgType.SCENESTATERESPONE, () => new SceneStateRespone { sceneid = sceneId, usetime = used, state = 1 });
            });
        }

        /// <summary>The lock skill's time is over: the others stop seeing the player's lock.</summary>
        void EndLock(uint uin)
        {
            Seated me;
            lock (State.Lock)
            {
                State.Locked.Remove(uin);
                if (!State.InRoom.TryGetValue(uin, out me))
                    return;
            }
            ToOthers(me.Table, uin, MsgType.USER_TRACKSKILL_END_NOTIFY, () => new protoUserTrackSkillEndNotify { uin = uin });
        }

        /// <summary>Sends a fresh message to every player at the table.</summary>
        void ToTable(GameTable table, MsgType id, Func<MsgHead> make)
        {
            ToOthers(table, 0, id, make);
        }

        /// <summary>Runs a server-side end (of a skill, freeze or energy gun) after ms; kept here so the timer lives.</summary>
        readonly HashSet<Timer> _timers = new HashSet<Timer>();

        void After(uint ms, Action run)
        {
            Timer timer = null;
            lock (_timers)
            {
                timer = new Timer(_ =>
                {
                    lock (_timers) _timers.Remove(timer);
                    timer.Dispose();
                    if (!_stopped)
                        run();
                }, null, Timeout.Infinite, Timeout.Infinite);
                _timers.Add(timer);
                timer.Change(ms, Timeout.Infinite);
            }
        }
    }
}
