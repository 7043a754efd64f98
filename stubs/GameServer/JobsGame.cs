// Stand-in for the game server: the fishing room (quick start, room list and tables, enter, scene sync,
// shoot, hit, change gun/seat, gun skins, leave, heartbeat kick). The room's fish and guns are read
// from the client's own tables (Assets/Resources/Json: tdictroom, tDictGun, tDictSceneShoal,
// tDictFormation, tDictFish) with its row classes; a fish is caught when the hits on it reach its toughness.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FishStructs;
using LanvoVex;

namespace GameServerStub
{
    /// <summary>One table of a room: who sits where (seat 1..4), the running scene and its dead fish.</summary>
    public sealed class GameTable
    {
        public uint RoomId;
        public uint TableId = 1;
        public readonly uint[] Seats = new uint[4];
        public uint SceneId;
        public DateTime SceneStart;
        public readonly HashSet<uint> Dead = new HashSet<uint>();
        /// <summary>Hits taken so far by each fish still alive.</summary>
        public readonly Dictionary<uint, int> Hits = new Dictionary<uint, int>();
    }

    /// <summary>A player in a room.</summary>
    public sealed class Seated
    {
        public uint Uin;
        public GameTable Table;
        public uint Seat;
        public uint GunId;
        /// <summary>Shots fired and not yet hit or lost: order → gun level paid.</summary>
        public readonly Dictionary<uint, uint> Bullets = new Dictionary<uint, uint>();
        public uint Shots;
    }

    /// <summary>A fish kind as the server scores it: multiple of the gun level, and hits it takes; its table row (Type, the
    /// client's FishType; DynScore, the tickets a ticket fish pays for each step of the gun's level; Target, the types a type bomb takes).</summary>
    public sealed class FishKind
    {
        public uint Multiple;
        public int Toughness = 1;
        public tDictFish Row;
    }

    public sealed partial class State
    {
        /// <summary>Room id → guns its players may use (tdictroom GUN_LIST).</summary>
        public Dictionary<uint, uint[]> RoomGuns = Table<tdictroom>().ToDictionary(r => (uint)r.ROOM_ID, r => r.parseIntList(r.GUN_LIST).Select(g => (uint)g).ToArray());
        /// <summary>The fishing copy's god-of-wealth room (reached from the copy window, not by quick start).</summary>
        public uint GodOfWealthRoom = 16781316;
        /// <summary>Gun id → level (tDictGun Gun_level): the coins a shot costs and the catch multiplier.</summary>
        public Dictionary<uint, uint> GunLevels = Table<tDictGun>().ToDictionary(g => (uint)g.Gun_ID, g => (uint)g.Gun_level);
        /// <summary>The scene a table plays (tDictScene SceneID), unless its room has one of its own (tdictroom SceneID).</summary>
        public uint SceneId = 1;
        public Dictionary<uint, uint> RoomScenes = Table<tdictroom>().ToDictionary(r => (uint)r.ROOM_ID, r => uint.Parse(r.SceneID));
        /// <summary>Scene id → fish in it: fish id (shoal&lt;&lt;20 | formation&lt;&lt;8 | index) → fish type.</summary>
        public Dictionary<uint, Dictionary<uint, uint>> SceneFish = ReadSceneFish();
        /// <summary>Hits a fish type takes before it is caught (the server's own rule; 1 for the others).</summary>
        public static readonly Dictionary<uint, int> Toughness = new Dictionary<uint, int> { { 2, 3 } };
        /// <summary>Fish type (tDictFish FishTypeID) → score multiple (Score) and toughness.</summary>
        public Dictionary<uint, FishKind> FishKinds = Table<tDictFish>().ToDictionary(f => (uint)f.FishTypeID,
            f => new FishKind { Multiple = uint.TryParse(f.Score, out uint m) ? m : 0, Toughness = Toughness.TryGetValue((uint)f.FishTypeID, out int t) ? t : 1, Row = f });
        /// <summary>Room id → its table (one table per room on this server).</summary>
        public Dictionary<uint, GameTable> Tables = new Dictionary<uint, GameTable>();
        /// <summary>Players in rooms by uin.</summary>
        public Dictionary<uint, Seated> InRoom = new Dictionary<uint, Seated>();
        /// <summary>Gun skin worn by a player: uin → item id.</summary>
        public Dictionary<uint, uint> WornSkins = new Dictionary<uint, uint>();
        /// <summary>Level → the reward (of the reward table) paid on reaching it; a level not here pays none.</summary>
        public Dictionary<uint, uint> LevelRewards = new Dictionary<uint, uint> { { 2, 901 }, { 3, 902 }, { 4, 903 }, { 5, 904 }, { 6, 905 } };

        /// <summary>The rows of a table of the client's (Json/&lt;row class&gt;.json, copied beside the server), read by its row class.</summary>
        static List<T> Table<T>() where T : tDictBase, new()
        {
            LitJson.JsonData rows = LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Json", typeof(T).Name + ".json")));
            List<T> list = new List<T>();
            for (int i = 0; i < rows.Count; i++)
            {
                T row = new T();
                row.init(rows[i]);
                list.Add(row);
            }
            return list;
        }

        /// <summary>Each shoal of a scene (tDictSceneShoal) brings its formations (Formation, ';' between), each formation its fish (tDictFormation).</summary>
        static Dictionary<uint, Dictionary<uint, uint>> ReadSceneFish()
        {
            ILookup<int, tDictFormation> formations = Table<tDictFormation>().ToLookup(f => f.FormationID);
            Dictionary<uint, Dictionary<uint, uint>> scenes = new Dictionary<uint, Dictionary<uint, uint>>();
            foreach (tDictSceneShoal shoal in Table<tDictSceneShoal>())
            {
                if (!scenes.TryGetValue((uint)shoal.SceneID, out Dictionary<uint, uint> fish))
                    scenes[(uint)shoal.SceneID] = fish = new Dictionary<uint, uint>();
                foreach (int f in shoal.parseIntList(shoal.Formation))
                    foreach (tDictFormation row in formations[f])
                        fish[((uint)shoal.ShoalID << 20) | ((uint)f << 8) | (uint)row.FormationIndex] = (uint)row.FishID;
            }
            return scenes;
        }

        /// <summary>Gun skin items (PropsType 5000001.. : metal storm, fire whirls, month card 5999999).</summary>
        public bool IsGunSkin(uint itemId)
        {
            return itemId >= 5000001 && itemId <= 5999999;
        }
    }

    public sealed partial class GameServer
    {
        readonly Dictionary<uint, Session> _roomSessions = new Dictionary<uint, Session>();

        partial void RegisterGame()
        {
            lock (State.Lock)
            {
                State.Switches[1506502] = 1;  // GUN_EQUIP (seat BtnGunEquip)
                State.Switches[9000024] = 1;  // FISHING_COPY (hall RoomItem4)
                State.Switches[9000019] = 1;  // GOD_OF_WEALTH_SESSION (the copy's 4th normal room)
            }

            On<FastIntoRoomRequest>(MsgType.FAST_INTO_ROOM_REQUEST, (s, req) =>
            {
                // The richest normal room the purse allows.
                Account a = Who(s, req.uin);
                Room pick = null;
                lock (State.Lock)
                {
                    foreach (Room r in State.Rooms)
                        if (a != null && r.Flag == 0 && r.Id != State.GodOfWealthRoom && a.Coin >= r.MinCoin && (r.MaxCoin == 0 || a.Coin <= r.MaxCoin))
                            pick = r;
                }
                if (pick == null)
                {
                    s.Send(MsgType.INTOGAMERESPONE, new IntoGameRespone { intoroom_flag = -1, maxscore = State.Rooms.Min(r => r.MinCoin) });
                    return;
                }
                EnterRoom(s, a, pick.Id, 0);
            });

            On<IntoGameRequest>(MsgType.INTOGAMEREQUEST, (s, req) => EnterRoom(s, Who(s, req.uin), req.room_id, 0));

            On<EnterSpecifySeatRequest>(MsgType.ENTER_SPECIFY_SEAT_REQUEST, (s, req) => EnterRoom(s, Who(s, req.uin), req.roomId, req.seatId));

            // A shot costs the gun's level in coins; the others at the table see it fired.
            On<ShootRequest>(MsgType.SHOOTREQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                Seated me;
                lock (State.Lock)
                {
                    if (a == null || !State.InRoom.TryGetValue(a.Uin, out me))
                        return;
                    uint level = State.GunLevels[me.GunId];
                    if (a.Coin < level)
                        return;
                    a.Coin -= level;
                    me.Bullets[req.order] = level;
                    me.Shots++;
                }
                ToOthers(me.Table, a.Uin, MsgType.SHOOTRESPONE, () => new ShootRespone { uin = a.Uin, order = req.order, x = req.x, y = req.y, is_compute = 0 });
            });

            // The bullet's net touched fish (a special one, such as the treasure ship, comes in fishbilldata): each takes
            // a hit; those whose hits reach their toughness are caught and pay their multiple times the level the bullet
            // was fired at, in coins and exp. Each level the exp reaches (the rest carried over) pays its reward and is told.
            On<HitFishRequest>(MsgType.HITFISHREQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                Seated me;
                HitFishRespone reply = new HitFishRespone();
                List<protoUserLevelUpNotify> ups = new List<protoUserLevelUpNotify>();
                bool freeze;
                lock (State.Lock)
                {
                    uint level;
                    if (a == null || !State.InRoom.TryGetValue(a.Uin, out me) || !me.Bullets.TryGetValue(req.order, out level))
                        return;
                    me.Bullets.Remove(req.order);
                    GameTable t = me.Table;
                    Dictionary<uint, uint> fish = State.SceneFish.TryGetValue(t.SceneId, out Dictionary<uint, uint> f) ? f : new Dictionary<uint, uint>();
                    freeze = BombHits(t, fish, req, level, reply);
                    if (req.fishbilldata != 0)
                        req.fishdata.Add(new FishData { fishid = req.fishbilldata });
                    foreach (FishData hit in req.fishdata)
                        Hit(t, fish, hit.fishid, level, reply);
                    a.Coin += reply.score;
                    a.Exp += reply.score;
                    while (a.Exp >= State.NeedExp(a.Level))
                    {
                        a.Exp -= State.NeedExp(a.Level++);
                        State.LevelRewards.TryGetValue(a.Level, out uint reward);
                        Give(a, reward);
                        ups.Add(new protoUserLevelUpNotify { uin = a.Uin, level = a.Level, exp = a.Exp, rewardId = reward });
                    }
                    reply.uin = a.Uin;
                    reply.gunid = me.GunId;
                }
                if (reply.fishdata.Count == 0)
                    return;
                s.Send(MsgType.HITFISHRESPONE, reply);
                ToOthers(me.Table, a.Uin, MsgType.HITFISHRESPONE, () => new HitFishRespone { uin = reply.uin, score = reply.score, gunid = reply.gunid, fishdata = reply.fishdata });
                // A freeze bomb caught freezes the table as the frozen skill does.
                if (freeze)
                    Freeze(me.Table, State.SkillMs[8000002]);
                if (ups.Count == 0)
                    return;
                foreach (protoUserLevelUpNotify up in ups)
                    s.Send(MsgType.USER_LEVEL_UP_NOTIFY, up);
                SendCurrency(s, a);
                PlayerInfoChange(me);
            });

            // Only guns of the room's list are taken; everyone at the table sees the new gun.
            On<ChangeGunRequest>(MsgType.CHANGEGUNREQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                Seated me;
                lock (State.Lock)
                {
                    if (a == null || !State.InRoom.TryGetValue(a.Uin, out me) || !State.RoomGuns[me.Table.RoomId].Contains((uint)req.id))
                        return;
                    me.GunId = (uint)req.id;
                }
                PlayerInfoChange(me);
            });

            // Moves the player to an empty seat of the same table; 1 when the seat is taken or wrong.
            On<ChangeSeatRequest>(MsgType.CHANGE_SEAT_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                Seated me;
                int result = 1;
                lock (State.Lock)
                {
                    if (a == null || !State.InRoom.TryGetValue(a.Uin, out me))
                        return;
                    if (req.seatId >= 1 && req.seatId <= 4 && me.Table.Seats[req.seatId - 1] == 0)
                    {
                        me.Table.Seats[me.Seat - 1] = 0;
                        me.Table.Seats[req.seatId - 1] = a.Uin;
                        me.Seat = req.seatId;
                        result = 0;
                    }
                }
                s.Send(MsgType.CHANGE_SEAT_RESPONE, new ChangeSeatRespone { result = result, roomId = me.Table.RoomId, tableId = me.Table.TableId, seatId = (byte)me.Seat });
            });

            // Gun skins (items 5000001..5999999) the player owns, status 1 for the one worn.
            On<protoUserWearedItemsRequest>(MsgType.USER_WEARED_ITEMS_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                protoUserWearedItemsResponse reply = new protoUserWearedItemsResponse();
                if (a != null)
                {
                    lock (State.Lock)
                    {
                        State.WornSkins.TryGetValue(a.Uin, out uint worn);
                        foreach (Item it in a.Items.Where(i => State.IsGunSkin(i.Id) && i.Num > 0))
                            reply.infoList.Add(new WearedItemInfo { itemTypeId = it.Id, leftTime = it.Until > DateTime.Now ? (uint)(it.Until - DateTime.Now).TotalSeconds : 0, status = it.Id == worn ? 1u : 0u });
                    }
                }
                s.Send(MsgType.USER_WEARED_ITEMS_RESPONSE, reply);
            });

            // type 1 wears an owned skin, 0 takes it off; result 1 for a skin not owned. The table sees the change.
            On<protoItemWearRequestV1>(MsgType.ITEM_WEAR_REQUEST_V1, (s, req) =>
            {
                Account a = Who(s, req.uin);
                int result = 1;
                Seated me = null;
                lock (State.Lock)
                {
                    if (a != null && req.type == 0)
                    {
                        State.WornSkins.Remove(a.Uin);
                        result = 0;
                    }
                    else if (a != null && State.IsGunSkin(req.itemTypeId) && a.Items.Any(i => i.Id == req.itemTypeId && i.Num > 0))
                    {
                        State.WornSkins[a.Uin] = req.itemTypeId;
                        result = 0;
                    }
                    if (a != null)
                        State.InRoom.TryGetValue(a.Uin, out me);
                }
                s.Send(MsgType.ITEM_WEAR_RESPONSE_V1, new protoItemWearResponseV1 { result = result, itemTypeId = req.itemTypeId, type = req.type });
                if (result == 0 && me != null)
                {
                    Func<MsgHead> sync = () =>
                    {
                        protoWearedItemsSync m = new protoWearedItemsSync();
                        UserWearedItems u = new UserWearedItems { uin = a.Uin };
                        lock (State.Lock)
                            if (State.WornSkins.TryGetValue(a.Uin, out uint w))
                                u.itemList.Add(w);
                        m.syncList.Add(u);
                        return m;
                    };
                    s.Send(MsgType.WEARED_ITEMS_SYNC, sync());
                    ToOthers(me.Table, a.Uin, MsgType.WEARED_ITEMS_SYNC, sync);
                }
            });

            On<OutGameRequest>(MsgType.OUTGAMEREQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                if (a != null)
                    Leave(a.Uin);
            });
        }

        /// <summary>Seats the player (in the seat asked for, else the first free one) and sends the room and its scene.</summary>
        void EnterRoom(Session s, Account a, uint roomId, uint wantSeat)
        {
            Room room;
            lock (State.Lock) room = State.Rooms.Find(r => r.Id == roomId);
            short flag = 1;
            if (a == null || room == null)
                flag = -9;
            else if (a.Coin < room.MinCoin)
                flag = -1;
            else if (room.MaxCoin != 0 && a.Coin > room.MaxCoin)
                flag = -11;
            if (flag != 1)
            {
                s.Send(MsgType.INTOGAMERESPONE, new IntoGameRespone { intoroom_flag = flag, room_id = roomId, maxscore = room != null ? room.MinCoin : 0 });
                return;
            }
            Leave(a.Uin);
            GameTable table;
            Seated me;
            List<GameUserData> users = new List<GameUserData>();
            lock (State.Lock)
            {
                if (!State.Tables.TryGetValue(roomId, out table))
                {
                    table = new GameTable { RoomId = roomId, SceneId = State.RoomScenes.TryGetValue(roomId, out uint scene) ? scene : State.SceneId, SceneStart = DateTime.Now };
                    State.Tables[roomId] = table;
                }
                uint seat = wantSeat >= 1 && wantSeat <= 4 && table.Seats[wantSeat - 1] == 0 ? wantSeat : 0;
                for (uint i = 1; i <= 4 && seat == 0; i++)
                    if (table.Seats[i - 1] == 0)
                        seat = i;
                if (seat == 0)
                {
                    s.Send(MsgType.INTOGAMERESPONE, new IntoGameRespone { intoroom_flag = -4, room_id = roomId });
                    return;
                }
                table.Seats[seat - 1] = a.Uin;
                me = new Seated { Uin = a.Uin, Table = table, Seat = seat, GunId = State.RoomGuns[roomId][0] };
                State.InRoom[a.Uin] = me;
                foreach (Seated p in State.InRoom.Values.Where(p => p.Table == table).OrderBy(p => p.Seat))
                {
                    Account pa = State.Find(p.Uin);
                    users.Add(new GameUserData { uin = p.Uin, name = pa.Nick, seatid = p.Seat, bullet = pa.Coin, gunid = (byte)p.GunId, score = 0 });
                }
            }
            lock (_roomSessions) _roomSessions[a.Uin] = s;
            s.Send(MsgType.INTOGAMERESPONE, new IntoGameRespone { intoroom_flag = 1, room_id = roomId, userdata = users, maxscore = room.MaxCoin });
            SendScene(s, table);
            ToOthers(table, a.Uin, MsgType.PLAYERJOINRESPONE, () => new PlayerJoinRespone { uin = a.Uin, name = a.Nick, seatid = me.Seat, bullet = a.Coin, gunid = (short)me.GunId, score = a.Vip });
        }

        void SendScene(Session s, GameTable table)
        {
            SceneRespone scene = new SceneRespone();
            lock (State.Lock)
            {
                scene.sceneid = table.SceneId;
                scene.usetime = (uint)(DateTime.Now - table.SceneStart).TotalMilliseconds;
                foreach (uint id in table.Dead)
                    scene.fishdata.Add(new FishData { fishid = id });
            }
            s.Send(MsgType.SCENERESPONE, scene);
        }

        /// <summary>Tells the table a player's purse and gun.</summary>
        void PlayerInfoChange(Seated p)
        {
            Account a = State.Find(p.Uin);
            Func<MsgHead> make = () => new PlayerInfoChangeRespone { uin = p.Uin, flag = 0, score = 0, bullet = a.Coin, gunid = p.GunId };
            Session s;
            lock (_roomSessions) _roomSessions.TryGetValue(p.Uin, out s);
            s?.Send(MsgType.PLAYERINFOCHANGERESPONE, make());
            ToOthers(p.Table, p.Uin, MsgType.PLAYERINFOCHANGERESPONE, make);
        }

        /// <summary>
        /// Drops a player as an operator's kick does: out of the room (the others are told) and a close notice
        /// with the reason (DisConnectType, e.g. 1003 kicked) to the player's client.
        /// </summary>
        public void Kick(uint uin, int reason)
        {
            Session s;
            lock (_roomSessions) _roomSessions.TryGetValue(uin, out s);
            Leave(uin, false);
            if (s == null)
                lock (_sessions) s = _sessions.Find(x => x.IsGame && x.Account != null && x.Account.Uin == uin);
            s?.Send(MsgType.CLOSE_CLIENT_ERROR_RESPONE, new CloseClientErrorRespone { error_code = reason });
        }

        /// <summary>Takes the player out of the room, and tells the others at the table (and the player, if tellSelf).</summary>
        void Leave(uint uin, bool tellSelf = true)
        {
            Seated me;
            Session s;
            lock (State.Lock)
            {
                if (!State.InRoom.TryGetValue(uin, out me))
                    return;
                State.InRoom.Remove(uin);
                me.Table.Seats[me.Seat - 1] = 0;
                // An empty table is closed; the next player opens a fresh one with the scene from its start.
                if (me.Table.Seats.All(x => x == 0))
                    State.Tables.Remove(me.Table.RoomId);
            }
            lock (_roomSessions)
            {
                _roomSessions.TryGetValue(uin, out s);
                _roomSessions.Remove(uin);
            }
            if (s != null && tellSelf)
            {
                // The hall shows the purse the room left.
                s.Send(MsgType.OUTGAMERESPONE, new OutGameRespone { uin = uin });
                SendCurrency(s, State.Find(uin));
            }
            ToOthers(me.Table, uin, MsgType.OUTGAMERESPONE, () => new OutGameRespone { uin = uin });
        }

        /// <summary>Sends a fresh message to every other player at the table.</summary>
        void ToOthers(GameTable table, uint uin, MsgType id, Func<MsgHead> make)
        {
            List<Session> others = new List<Session>();
            lock (State.Lock)
            {
                lock (_roomSessions)
                {
                    foreach (uint other in table.Seats)
                        if (other != 0 && other != uin && _roomSessions.TryGetValue(other, out Session o))
                            others.Add(o);
                }
            }
            foreach (Session o in others)
                o.Send(id, make());
        }
    }
}
