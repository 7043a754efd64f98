// Stand-in for the game server's bag jobs: the backpack (item details, buy, sell, compound, count pushes),
// the common dictionary, item info by batch (coin exchange), torpedo gifts (condition, check, gift,
// records, quota, bank password) and drift bottles (condition, make, query, open, records, take back,
// change password). Every reply is computed from the request and State.
using System;
using System.Collections.Generic;
using System.Linq;
using FishStructs;

namespace GameServerStub
{
    /// <summary>What the server knows of an item type: its name, place in the bag, prices and use.</summary>
    public sealed class BagItem
    {
        public uint Id;
        /// <summary>ItemClass: 1 diamond, 2 gold, 3 ticket, 4 trumpet, 5 card, 6 entity, 7 time-limited.</summary>
        public uint Class;
        /// <summary>BackpackItemType: 11 prop, 12 equip, 13 box.</summary>
        public uint Label = 11;
        public string Name = "";
        public string Desc = "";
        /// <summary>Currencies: 1 diamond, 2 coin, 3 ticket. A sell price of 0 means it can't be sold.</summary>
        public uint SellPrice;
        public uint SellCurrency = 2;
        public uint BuyPrice;
        public uint BuyCurrency = 2;
        /// <summary>Can be bought in the bag.</summary>
        public bool Buyable;
        /// <summary>Has a use button in the bag, which runs FuncPtr.</summary>
        public bool Usable;
        public string FuncPtr = "";
        /// <summary>Smallest (and step of a) gift or bottle count.</summary>
        public uint MinGive = 1;
        /// <summary>For compounding: this many of Material make one of this item.</summary>
        public uint Material;
        public uint MaterialNum;
        /// <summary>Seconds one lasts (0: for good).</summary>
        public uint LifeCycle;
    }

    public sealed class PresentRecord
    {
        public uint From;
        public uint To;
        public uint ItemId;
        public uint Num;
        public uint Time;
    }

    public sealed class DriftBottle
    {
        public string Id = "";
        public uint Owner;
        public string Pwd = "";
        public uint ItemId;
        public uint Num;
        /// <summary>0 floating, 1 opened, 2 taken back.</summary>
        public uint Status;
        public uint Opener;
        public long Time;
        public int PwdChanges;
    }

    public sealed partial class State
    {
        /// <summary>Item types by id.</summary>
        public Dictionary<uint, BagItem> BagItems = new Dictionary<uint, BagItem>
        {
            { 1000000, new BagItem { Id = 1000000, Class = 2, Name = "Gold bar", Desc = "Worth 10000 coins; use it to exchange more.",
                SellPrice = 10000, SellCurrency = 2, BuyPrice = 10, BuyCurrency = 3, Buyable = true, Usable = true, FuncPtr = "200|ExchangeCoinWindow" } },
            { 4000002, new BagItem { Id = 4000002, Class = 5, Name = "Bronze torpedo", Desc = "Blows up the fish around it.",
                SellPrice = 5000, SellCurrency = 2, BuyPrice = 5000, BuyCurrency = 2, MinGive = 1 } },
            { 4000003, new BagItem { Id = 4000003, Class = 5, Name = "Silver torpedo", Desc = "Blows up many fish.",
                SellPrice = 50000, SellCurrency = 2, BuyPrice = 50000, BuyCurrency = 2, MinGive = 1, Material = 4000002, MaterialNum = 10 } },
            { 4000004, new BagItem { Id = 4000004, Class = 5, Name = "Gold torpedo", Desc = "Blows up the most fish.",
                SellPrice = 200000, SellCurrency = 2, BuyPrice = 200000, BuyCurrency = 2, MinGive = 1 } },
            { 8000001, new BagItem { Id = 8000001, Class = 5, Name = "Lock", Desc = "Locks a fish.", BuyPrice = 2, BuyCurrency = 1, Buyable = true } },
            { 5000001, new BagItem { Id = 5000001, Class = 7, Label = 12, Name = "Metal storm", Desc = "A gun skin.", BuyPrice = 100, BuyCurrency = 1, LifeCycle = 7 * 86400 } },
            { DiamondItem, new BagItem { Id = DiamondItem, Class = 1, Name = "Diamond", Desc = "Diamonds." } },
        };

        /// <summary>Common dictionary entries by id (1041: gun skin ids, torpedo ids, game torpedo ids).</summary>
        public Dictionary<uint, COMMON_INFO> CommonDicts = new Dictionary<uint, COMMON_INFO>
        {
            { 1041, new COMMON_INFO { id = 1041, param1 = "5000001", param2 = "4000002,4000003", param3 = "" } },
        };

        /// <summary>Gift rules: giving opens at this vip, level or total recharge (all 0: open to all).</summary>
        public uint PresentVip, PresentLevel, PresentTotalRecharge;
        /// <summary>Value (sell price × count) an account may give a day.</summary>
        public uint PresentDailyValue = 1000000;
        public uint PresentDailyTimes = 10;
        public List<PresentRecord> PresentRecords = new List<PresentRecord>();
        /// <summary>Bank (gift) passwords by uin; none until the player sets one.</summary>
        public Dictionary<uint, string> BankPasswords = new Dictionary<uint, string>();

        /// <summary>Drift bottle rules.</summary>
        public uint BottleVip, BottleTotalRecharge;
        public int MaxBottles = 10, MaxOpenErrors = 5, MaxBottlePwdChanges = 3;
        public List<DriftBottle> DriftBottles = new List<DriftBottle>();
        /// <summary>Wrong bottle passwords typed, by uin.</summary>
        public Dictionary<uint, int> BottleOpenErrors = new Dictionary<uint, int>();

        /// <summary>Adds (or takes, with a negative delta) items of a type to an account; the new count.</summary>
        public uint AddItem(Account a, uint id, long delta)
        {
            lock (Lock)
            {
                Item it = a.Items.Find(x => x.Id == id);
                if (it == null)
                {
                    BagItem def;
                    BagItems.TryGetValue(id, out def);
                    it = new Item { Id = id, Class = def != null ? def.Class : 0, Label = def != null ? def.Label : 11, Name = def != null ? def.Name : "" };
                    a.Items.Add(it);
                }
                it.Num = (uint)Math.Max(0, it.Num + delta);
                return it.Num;
            }
        }

        public uint ItemCount(Account a, uint id)
        {
            lock (Lock)
            {
                Item it = a.Items.Find(x => x.Id == id);
                return it != null ? it.Num : 0;
            }
        }

        /// <summary>Takes a price from the purse; false when it is short.</summary>
        public bool Pay(Account a, uint currency, ulong amount)
        {
            lock (Lock)
            {
                switch (currency)
                {
                    case 1: if (a.Diamond < amount) return false; a.Diamond -= (uint)amount; return true;
                    case 2: if (a.Coin < amount) return false; a.Coin -= (uint)amount; return true;
                    case 3: if (a.Ticket < amount) return false; a.Ticket -= (uint)amount; return true;
                    default: return false;
                }
            }
        }

        public void Earn(Account a, uint currency, ulong amount)
        {
            lock (Lock)
            {
                switch (currency)
                {
                    case 1: a.Diamond += (uint)amount; break;
                    case 2: a.Coin += (uint)amount; break;
                    case 3: a.Ticket += (uint)amount; break;
                }
            }
        }

        /// <summary>Value an account gave today.</summary>
        public ulong GivenToday(uint uin, out int times)
        {
            lock (Lock)
            {
                uint today = (uint)new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds();
                List<PresentRecord> list = PresentRecords.FindAll(r => r.From == uin && r.Time >= today);
                times = list.Count;
                ulong value = 0;
                foreach (PresentRecord r in list)
                {
                    BagItem def;
                    if (BagItems.TryGetValue(r.ItemId, out def))
                        value += (ulong)def.SellPrice * r.Num;
                }
                return value;
            }
        }
    }

    public sealed partial class GameServer
    {
        partial void RegisterBag()
        {
            lock (State.Lock)
            {
                State.Switches[1506501] = 1;  // TORPEDO (hall btnBarbette)
                State.Switches[9000025] = 1;  // DRIFT_BOTTLE (hall btnDriftBottle)
            }
            RegisterBackpack();
            RegisterTorpedo();
            RegisterDriftBottle();
        }

        /// <summary>Pushes the new counts of the given item types to every session of the account.</summary>
        void PushItemCounts(Account a, params uint[] ids)
        {
            protoPackageInfoChangeNotify n = new protoPackageInfoChangeNotify();
            foreach (uint id in ids)
            {
                Item it;
                lock (State.Lock) it = a.Items.Find(x => x.Id == id);
                n.packageList.Add(new PackageInfo { itemId = id, itemTypeId = id, num = it != null ? it.Num : 0, url = "", itemClass = it != null ? it.Class : 0, reverse3 = "", reverse4 = "" });
            }
            foreach (Session s in SessionsOf(a))
            {
                s.Send(MsgType.PACKAGE_INFO_CHANGE_NOTIFY, n);
                SendCurrency(s, a);
            }
        }

        /// <summary>Sends the account's whole bag to its sessions, as the reply to a list request does.</summary>
        public void PushBag(Account a)
        {
            protoPackageListResponse rsp = new protoPackageListResponse { packageList = BagList(a, 0) };
            foreach (Session s in SessionsOf(a))
                s.Send(MsgType.PACKAGE_LIST_RESPONSE, rsp);
        }

        /// <summary>
        /// The bag of the list reply (of one label, 0 all): the account's items and every other item type the server
        /// knows, each with the account's count, 0 included (the client names and counts only the types listed). A type
        /// the account never had is flagged not to show at 0.
        /// </summary>
        List<PackageListInfo> BagList(Account a, uint label)
        {
            List<PackageListInfo> list = new List<PackageListInfo>();
            lock (State.Lock)
            {
                IEnumerable<Item> never = State.BagItems.Values.Where(d => !a.Items.Exists(x => x.Id == d.Id))
                    .Select(d => new Item { Id = d.Id, Class = d.Class, Label = d.Label, Name = d.Name });
                foreach (Item it in a.Items.Concat(never))
                    if (label == 0 || it.Label == label)
                        list.Add(new PackageListInfo { itemId = it.Id, itemClass = it.Class, itemName = it.Name ?? "", num = it.Num, label = it.Label, url = "",
                            dispaly = a.Items.Contains(it) ? 1u : 0u });
            }
            return list;
        }

        /// <summary>Sends the account's purse to its sessions.</summary>
        public void PushPurse(Account a)
        {
            foreach (Session s in SessionsOf(a))
                SendCurrency(s, a);
        }

        List<Session> SessionsOf(Account a)
        {
            lock (_sessions) return _sessions.FindAll(x => x.IsGame && x.Account == a);
        }

        BagItem Def(uint id)
        {
            lock (State.Lock)
            {
                BagItem def;
                return State.BagItems.TryGetValue(id, out def) ? def : null;
            }
        }

        #region backpack
        void RegisterBackpack()
        {
            On<protoCommonDictRequest>(MsgType.HALL_COMMON_DICT_REQUEST, (s, req) =>
            {
                // An unknown id answers with an empty list (result 1).
                COMMON_INFO info;
                lock (State.Lock) State.CommonDicts.TryGetValue(req.id, out info);
                protoCommonDictResponse rsp = new protoCommonDictResponse { result = info != null ? 0u : 1u, sign = "" };
                if (info != null)
                    rsp.vecDictCommon.Add(new COMMON_INFO
                    {
                        id = info.id, param1 = info.param1 ?? "", param2 = info.param2 ?? "", param3 = info.param3 ?? "", param4 = info.param4 ?? "",
                        param5 = info.param5 ?? "", param6 = info.param6 ?? "", param7 = info.param7 ?? "", param8 = info.param8 ?? "",
                    });
                s.Send(MsgType.HALL_COMMON_DICT_RESPONSE, rsp);
            });

            On<protoPackageItemInfoRequest>(MsgType.PACKAGE_ITEM_INFO_REQUEST, (s, req) =>
            {
                BagItem d = Def(req.itemId) ?? new BagItem { Id = req.itemId };
                s.Send(MsgType.PACKAGE_ITEM_INFO_RESPONSE, new protoPackageItemInfoResponse
                {
                    itemId = req.itemId, desc = d.Desc ?? "", sellCurrencyType = d.SellCurrency, sellPrice = d.SellPrice,
                    buyCurrencyType = d.BuyCurrency, buyPrice = d.BuyPrice, compositCount = d.MaterialNum, maxUseCount = d.MinGive,
                    cooldown = 0, bagSell = d.Buyable ? 1u : 0u, bagUse = d.Usable ? 1u : 0u, lifeCycle = d.LifeCycle, disappear = 0, funcPtr = d.FuncPtr ?? "",
                });
            });

            On<protoQueryItemInfoBatchRequest>(MsgType.QUERY_ITEM_INFO_BATCH_REQUEST, (s, req) =>
            {
                protoQueryItemInfoBatchResponse rsp = new protoQueryItemInfoBatchResponse();
                foreach (uint id in req.vecItemTypeId ?? new List<uint>())
                {
                    BagItem d = Def(id);
                    if (d == null)
                        continue;
                    rsp.infoList.Add(new DictItemInfo
                    {
                        itemTypeId = d.Id, itemName = d.Name ?? "", itemClass = d.Class, pngUrl = "", itemDesc = d.Desc ?? "",
                        buyPrice = d.BuyPrice, buyCurrencyType = d.BuyCurrency, sellPrice = d.SellPrice, sellCurrencyType = d.SellCurrency,
                        minPresentNum = d.MinGive, reverse1 = d.LifeCycle, reverse4 = "", reverse5 = "", reverse6 = "",
                    });
                }
                s.Send(MsgType.QUERY_ITEM_INFO_BATCH_RESPONSE, rsp);
            });

            On<protoBuyItemRequest>(MsgType.HALL_BUY_ITEM_REQUEST, (s, req) =>
            {
                // 1 not for sale, 2 bad count, 3 short of money. A gold item pays out its coins at once.
                Account a = Who(s, req.uin);
                BagItem d = Def(req.item_typeid);
                int result = 0;
                if (a == null || d == null || !d.Buyable || d.BuyPrice == 0)
                    result = 1;
                else if (req.num == 0)
                    result = 2;
                else if (!State.Pay(a, d.BuyCurrency, (ulong)d.BuyPrice * req.num))
                    result = 3;
                else if (d.Class == 2)
                    State.Earn(a, 2, (ulong)d.SellPrice * req.num);
                else
                    State.AddItem(a, d.Id, req.num);
                s.Send(MsgType.HALL_BUY_ITEM_RESPONSE, new protoBuyItemResponse { result = result, item_typeid = req.item_typeid, num = req.num });
                if (result == 0)
                    PushItemCounts(a, d.Id);
            });

            On<protoSellItemRequest>(MsgType.SELL_ITEM_REQUEST, (s, req) =>
            {
                // 1 can't be sold, 2 bad count, 3 not enough items.
                Account a = Who(s, req.uin);
                BagItem d = Def(req.itemTypeId);
                int result = 0;
                if (a == null || d == null || d.SellPrice == 0)
                    result = 1;
                else if (req.num == 0)
                    result = 2;
                else if (State.ItemCount(a, d.Id) < req.num)
                    result = 3;
                else
                {
                    State.AddItem(a, d.Id, -(long)req.num);
                    State.Earn(a, d.SellCurrency, (ulong)d.SellPrice * req.num);
                }
                s.Send(MsgType.SELL_ITEM_RESPONSE, new protoSellItemResponse
                {
                    result = result, currencyType = d != null ? d.SellCurrency : 0, currencyValue = result == 0 ? d.SellPrice * req.num : 0,
                });
                if (result == 0)
                    PushItemCounts(a, d.Id);
            });

            On<protoItemCompoundInfoRequest>(MsgType.ITEM_COMPOUND_INFO_REQUEST, (s, req) =>
            {
                protoItemCompoundInfoResponse rsp = new protoItemCompoundInfoResponse();
                foreach (uint id in req.itemList ?? new List<uint>())
                {
                    BagItem d = Def(id);
                    if (d != null && d.Material != 0)
                        rsp.infoList.Add(new CompoundInfo { itemTypeId = id, Material1 = d.Material, MtrNum1 = d.MaterialNum });
                }
                s.Send(MsgType.ITEM_COMPOUND_INFO_RESPONSE, rsp);
            });

            On<protoItemCompoundRequestV1>(MsgType.ITEM_COMPOUND_REQUEST_V1, (s, req) =>
            {
                // num targets from num × MaterialNum of the material; 1 no recipe, 2 bad count, 3 not enough material.
                Account a = Who(s, req.uin);
                BagItem d = Def(req.targetItemTypeId);
                int result = 0;
                if (a == null || d == null || d.Material == 0 || d.Material != req.itemTypeId)
                    result = 1;
                else if (req.num == 0)
                    result = 2;
                else if (State.ItemCount(a, d.Material) < (ulong)d.MaterialNum * req.num)
                    result = 3;
                else
                {
                    State.AddItem(a, d.Material, -(long)(d.MaterialNum * req.num));
                    State.AddItem(a, d.Id, req.num);
                }
                s.Send(MsgType.ITEM_COMPOUND_RESPONSE, new protoItemCompoundResponse { result = result, targetItemTypeId = req.targetItemTypeId });
                if (result == 0)
                    PushItemCounts(a, d.Material, d.Id);
            });
        }
        #endregion

        #region torpedo
        void RegisterTorpedo()
        {
            On<protoPresentCondRequest>(MsgType.PRESENT_COND_REQUEST, (s, req) =>
            {
                lock (State.Lock)
                    s.Send(MsgType.PRESENT_COND_RESPONSE, new protoPresentCondResponse
                    {
                        type = req.type, vip = State.PresentVip, level = State.PresentLevel, totalRecharge = State.PresentTotalRecharge,
                        presentLimitEveryTime = State.PresentDailyValue, reverse2 = 0,
                    });
            });

            On<protoUserPresentInfoRequest>(MsgType.USER_PRESENT_INFO_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                int times = 0;
                ulong given = a != null ? State.GivenToday(a.Uin, out times) : 0;
                uint left = (uint)Math.Max(0, (long)State.PresentDailyValue - (long)given);
                uint leftTimes = (uint)Math.Max(0, (int)State.PresentDailyTimes - times);
                s.Send(MsgType.USER_PRESENT_INFO_RESPONSE, new protoUserPresentInfoResponse
                {
                    leftPresentPriceToday = left, costPoint = (uint)given, presentDailyMaxTimes = State.PresentDailyTimes,
                    presentSingleMaxPoint = State.PresentDailyValue, leftTodayTimes = leftTimes, curLevelMaxPoint = State.PresentDailyValue,
                    leftPointToday = left, leftTotalTimes = leftTimes,
                });
            });

            On<protoPresentCheckRequest>(MsgType.PRESENT_CHECK_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                uint value;
                uint result = CheckPresent(a, req.vecPresent, out value);
                s.Send(MsgType.PRESENT_CHECK_RESPONSE, new protoPresentCheckResponse { result = result, value = value });
            });

            On<protoPresentRequest>(MsgType.PRESENT_REQUEST, (s, req) =>
            {
                // Beyond the check: 4 no such receiver (or oneself), 5 wrong or unset bank password.
                Account a = Who(s, req.uin);
                Account to = State.Find(req.targetUin);
                uint value;
                uint result = CheckPresent(a, req.vecPresent, out value);
                string pwd = null;
                if (a != null)
                    lock (State.Lock) State.BankPasswords.TryGetValue(a.Uin, out pwd);
                if (result == 0 && (to == null || to == a))
                    result = 4;
                else if (result == 0 && (string.IsNullOrEmpty(pwd) || pwd != req.passwd))
                    result = 5;
                if (result == 0)
                {
                    uint now = (uint)DateTimeOffset.Now.ToUnixTimeSeconds();
                    foreach (PresentInfo p in req.vecPresent)
                    {
                        State.AddItem(a, p.id, -(long)p.num);
                        State.AddItem(to, p.id, p.num);
                        lock (State.Lock) State.PresentRecords.Add(new PresentRecord { From = a.Uin, To = to.Uin, ItemId = p.id, Num = p.num, Time = now });
                    }
                }
                s.Send(MsgType.PRESENT_RESPONSE, new protoPresentResponse { result = result });
                if (result == 0)
                {
                    uint[] ids = req.vecPresent.Select(p => p.id).ToArray();
                    PushItemCounts(a, ids);
                    PushItemCounts(to, ids);
                }
            });

            On<protoPresentRecordRequestV1>(MsgType.PRESENT_RECORD_REQUEST_V1, (s, req) =>
            {
                // Type 5 received (count > 0, from whom), 6 given (count < 0, to whom); newest first.
                Account a = Who(s, req.uin);
                protoPresentRecordResponseV1 rsp = new protoPresentRecordResponseV1 { type = req.type };
                if (a != null)
                {
                    lock (State.Lock)
                    {
                        bool received = req.type == 5;
                        foreach (PresentRecord r in State.PresentRecords.Where(r => received ? r.To == a.Uin : r.From == a.Uin).Reverse())
                        {
                            Account other = State.Accounts.TryGetValue(received ? r.From : r.To, out Account o) ? o : null;
                            rsp.infoList.Add(new PresentRecordInfoV1
                            {
                                uin = received ? r.From : r.To, nick = other != null ? other.Nick : "", time = r.Time,
                                num = received ? (int)r.Num : -(int)r.Num, itemTypeId = r.ItemId, reserve1 = "",
                            });
                        }
                    }
                }
                s.Send(MsgType.PRESENT_RECORD_RESPONSE_V1, rsp);
            });

            On<ModifyBankPassWdRequest>(MsgType.MODIFY_BANK_PASSWD_REQUEST, (s, req) =>
            {
                // The first password is set with any old one; later the old one must match. The reply carries no
                // result (the client reads it as changed), so a refusal is an error reply: the client's code of a
                // wrong old password.
                Account a = Who(s, req.uin);
                bool changed = false;
                if (a != null)
                {
                    lock (State.Lock)
                    {
                        string old;
                        if (changed = !State.BankPasswords.TryGetValue(a.Uin, out old) || old == req.old_passwd)
                            State.BankPasswords[a.Uin] = req.new_passwd ?? "";
                    }
                }
                if (changed)
                    s.Send(MsgType.MODIFY_BANK_PASSWD_RESPONE, new ModifyBankPassWdRespone { uin = a.Uin });
                else
                    s.Send(MsgType.ERROR_RESPONE, new ErrorRespone { error_code = (int)UserInfoUpdateResultCodeType.OldPasswordErr });
            });
        }

        /// <summary>
        /// 0 the gift may go; 1 giving is closed to the account, 2 an item can't be given or the count is no
        /// whole number of steps, 3 not enough items, 10000042 over today's quota (value = what is left).
        /// </summary>
        uint CheckPresent(Account a, List<PresentInfo> items, out uint value)
        {
            value = 0;
            if (a == null || items == null || items.Count == 0)
                return 2;
            lock (State.Lock)
            {
                bool open = (State.PresentVip == 0 && State.PresentLevel == 0 && State.PresentTotalRecharge == 0)
                    || (State.PresentVip > 0 && a.Vip >= State.PresentVip) || (State.PresentLevel > 0 && a.Level >= State.PresentLevel)
                    || (State.PresentTotalRecharge > 0 && a.TotalRecharge >= State.PresentTotalRecharge);
                if (!open)
                    return 1;
            }
            ulong total = 0;
            foreach (PresentInfo p in items)
            {
                BagItem d = Def(p.id);
                if (d == null || p.num == 0 || p.num % Math.Max(1, d.MinGive) != 0)
                    return 2;
                if (State.ItemCount(a, p.id) < p.num)
                    return 3;
                total += (ulong)d.SellPrice * p.num;
            }
            int times;
            ulong given = State.GivenToday(a.Uin, out times);
            ulong left = given >= State.PresentDailyValue ? 0 : State.PresentDailyValue - given;
            if (total > left || times >= State.PresentDailyTimes)
            {
                value = (uint)left;
                return 10000042;
            }
            value = (uint)total;
            return 0;
        }
        #endregion

        #region drift bottle
        void RegisterDriftBottle()
        {
            On<protoDriftBottleConditionRequest>(MsgType.PROTO_DRIFTBOTTLE_CONDITION_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                lock (State.Lock)
                {
                    int errors = a != null && State.BottleOpenErrors.TryGetValue(a.Uin, out int e) ? e : 0;
                    int count = a != null ? State.DriftBottles.Count(b => b.Owner == a.Uin && b.Status == 0) : 0;
                    s.Send(MsgType.PROTO_DRIFTBOTTLE_CONDITION_RESPONSE, new protoDriftBottleConditionResponse
                    {
                        vip = State.BottleVip, totalRecharge = State.BottleTotalRecharge, maxBottleCount = State.MaxBottles, curBottleCount = count,
                        maxErrCount = State.MaxOpenErrors, curErrCount = errors, duration = 0, maxChangePwdCount = State.MaxBottlePwdChanges,
                    });
                }
            });

            On<protoDriftBottleMakeRequest>(MsgType.PROTO_DRIFTBOTTLE_MAKE_REQUEST, (s, req) =>
            {
                // Only torpedoes go in a bottle; the items leave the bag until the bottle is opened or taken back.
                Account a = s.Account;
                int result = 0;
                string id = "";
                BottleItemInfo item = req.vecBottleItem != null && req.vecBottleItem.Count == 1 ? req.vecBottleItem[0] : null;
                BagItem d = item != null ? Def(item.id) : null;
                lock (State.Lock)
                {
                    if (a == null)
                        result = 9;
                    else if (a.Vip < State.BottleVip)
                        result = 3;
                    else if (a.TotalRecharge < State.BottleTotalRecharge)
                        result = 2;
                    else if (d == null || item.num <= 0 || item.num % Math.Max(1, d.MinGive) != 0 || State.ItemCount(a, d.Id) < item.num)
                        result = 1;
                    else if ((req.pwd ?? "").Length != 4)
                        result = 6;
                    else if (State.DriftBottles.Count(b => b.Owner == a.Uin && b.Status == 0) >= State.MaxBottles)
                        result = 8;
                    else
                    {
                        do
                            id = State.NewCode();
                        while (State.DriftBottles.Any(b => b.Id == id));
                        State.AddItem(a, d.Id, -item.num);
                        State.DriftBottles.Add(new DriftBottle
                        {
                            Id = id, Owner = a.Uin, Pwd = req.pwd, ItemId = d.Id, Num = (uint)item.num, Time = DateTimeOffset.Now.ToUnixTimeSeconds(),
                        });
                    }
                }
                s.Send(MsgType.PROTO_DRIFTBOTTLE_MAKE_RESPONSE, new protoDriftBottleMakeResponse { result = result, id = id });
                if (result == 0)
                    PushItemCounts(a, d.Id);
            });

            On<protoDriftBottleQueryRequest>(MsgType.PROTO_DRIFTBOTTLE_QUERY_REQUEST, (s, req) =>
            {
                // 10 no such floating bottle.
                DriftBottle b;
                lock (State.Lock) b = State.DriftBottles.Find(x => x.Id == (req.id ?? "").Trim() && x.Status == 0);
                s.Send(MsgType.PROTO_DRIFTBOTTLE_QUERY_RESPONSE, new protoDriftBottleQueryResponse { result = b != null ? 0 : 10 });
            });

            On<protoDriftBottleOpenRequest>(MsgType.PROTO_DRIFTBOTTLE_OPEN_REQUEST, (s, req) =>
            {
                // 10 no such bottle, 11 wrong password (counts against the tries), 7 no tries left.
                Account a = s.Account;
                protoDriftBottleOpenResponse rsp = new protoDriftBottleOpenResponse();
                DriftBottle b = null;
                lock (State.Lock)
                {
                    int errors = a != null && State.BottleOpenErrors.TryGetValue(a.Uin, out int e) ? e : 0;
                    b = State.DriftBottles.Find(x => x.Id == (req.id ?? "").Trim() && x.Status == 0);
                    if (a == null)
                        rsp.result = 9;
                    else if (errors >= State.MaxOpenErrors)
                        rsp.result = 7;
                    else if (b == null)
                        rsp.result = 10;
                    else if (b.Pwd != req.pwd)
                    {
                        rsp.result = 11;
                        State.BottleOpenErrors[a.Uin] = ++errors;
                    }
                    else
                    {
                        b.Status = 1;
                        b.Opener = a.Uin;
                        State.AddItem(a, b.ItemId, b.Num);
                        rsp.vecBottleItem.Add(new BottleItemInfo { type = 5, id = b.ItemId, num = b.Num });
                    }
                    rsp.leftErrCount = State.MaxOpenErrors - errors;
                }
                s.Send(MsgType.PROTO_DRIFTBOTTLE_OPEN_RESPONSE, rsp);
                if (rsp.result == 0)
                    PushItemCounts(a, b.ItemId);
            });

            On<protoDriftBottleRecordRequest>(MsgType.PROTO_DRIFTBOTTLE_RECORD_REQUEST, (s, req) =>
            {
                // Type 0: bottles the player made (uin = who opened it), 1: bottles the player opened (uin = maker).
                Account a = s.Account;
                protoDriftBottleRecordResponse rsp = new protoDriftBottleRecordResponse { type = req.type };
                if (a != null)
                {
                    lock (State.Lock)
                    {
                        foreach (DriftBottle b in State.DriftBottles.Where(b => req.type == 0 ? b.Owner == a.Uin : b.Opener == a.Uin).Reverse())
                        {
                            uint other = req.type == 0 ? b.Opener : b.Owner;
                            rsp.vecBottleRecord.Add(new BottleRecordInfo
                            {
                                uin = other, nick = State.Accounts.TryGetValue(other, out Account o) ? o.Nick : "", time = b.Time, id = b.Id,
                                vecBottleItem = new List<BottleItemInfo> { new BottleItemInfo { type = 5, id = b.ItemId, num = b.Num } },
                                pwd = b.Pwd, status = b.Status, curChangePwdCount = b.PwdChanges,
                            });
                        }
                    }
                }
                s.Send(MsgType.PROTO_DRIFTBOTTLE_RECORD_RESPONSE, rsp);
            });

            On<protoDriftBottleTakebackRequest>(MsgType.PROTO_DRIFTBOTTLE_TAKEBACK_REQUEST, (s, req) =>
            {
                // Only the maker takes back a bottle still floating; 8 no such bottle of theirs.
                Account a = s.Account;
                DriftBottle b;
                lock (State.Lock)
                {
                    b = a == null ? null : State.DriftBottles.Find(x => x.Id == req.id && x.Owner == a.Uin && x.Status == 0);
                    if (b != null)
                    {
                        b.Status = 2;
                        State.AddItem(a, b.ItemId, b.Num);
                    }
                }
                s.Send(MsgType.PROTO_DRIFTBOTTLE_TAKEBACK_RESPONSE, new protoDriftBottleTakebackResponse { result = b != null ? 0 : 8 });
                if (b != null)
                    PushItemCounts(a, b.ItemId);
            });

            On<protoDriftBottleChangePwdRequest>(MsgType.PROTO_DRIFTBOTTLE_CHANGEPWD_REQUEST, (s, req) =>
            {
                // 8 no such floating bottle of theirs, 5 no changes left, 6 a password that is not 4 long.
                Account a = s.Account;
                protoDriftBottleChangePwdResponse rsp = new protoDriftBottleChangePwdResponse();
                lock (State.Lock)
                {
                    DriftBottle b = a == null ? null : State.DriftBottles.Find(x => x.Id == req.id && x.Owner == a.Uin && x.Status == 0);
                    if (b == null)
                        rsp.result = 8;
                    else if (State.MaxBottlePwdChanges != 0 && b.PwdChanges >= State.MaxBottlePwdChanges)
                        rsp.result = 5;
                    else if ((req.pwd ?? "").Length != 4)
                        rsp.result = 6;
                    else
                    {
                        b.Pwd = req.pwd;
                        b.PwdChanges++;
                    }
                    rsp.leftChangePwdCount = b != null ? State.MaxBottlePwdChanges - b.PwdChanges : 0;
                }
                s.Send(MsgType.PROTO_DRIFTBOTTLE_CHANGEPWD_RESPONSE, rsp);
            });
        }
        #endregion
    }
}
