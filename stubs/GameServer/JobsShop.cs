// Stand-in for the game's servers: the shop jobs (market, recharge, daily package, novice package,
// recharge fund, VIP fish reward): their switches, game-server replies and web paths. Payment stays
// with the pay SDK, which answers "not paid": nothing here grants a purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using FishStructs;

namespace GameServerStub
{
    /// <summary>An offer of the diamond shop (/v1/exchangeticket): pay coins and/or diamonds, get a reward.</summary>
    public sealed class ExchangeOffer
    {
        public int Id;
        public uint RewardId;
        public int CostCoin;
        public int CostMoney;
        public string Name = "";
        public uint CanBatch;
    }

    /// <summary>Goods of the prize (ticket) shop (/shop/*): itemType 2 gives coins (Coin per one), others are shipped.</summary>
    public sealed class PrizeGoods
    {
        public string Id = "";
        public string Name = "";
        public int ItemType;
        /// <summary>GoodsStyle: 1 normal, 3 hot.</summary>
        public int Style;
        public int Price;
        public uint Coin;
        public string Desc = "";
    }

    /// <summary>A prize-shop order (/shop/queryorder.aspx).</summary>
    public sealed class PrizeOrder
    {
        public uint Id;
        public uint Uin;
        /// <summary>The goods' id (PrizeGoods.Id).</summary>
        public uint ItemId;
        public string Name = "";
        public int Ticket;
        public string Status = "";
        public string Time = "";
    }

    public sealed class ShippingAddress
    {
        public string Consignee = "";
        public string Mobile = "";
        public string PostalCode = "";
        public string Address = "";
    }

    public sealed partial class State
    {
        public List<PrizeGoods> Prizes = new List<PrizeGoods>
        {
            new PrizeGoods { Id = "1001", Name = "10000 coins", ItemType = 2, Style = 3, Price = 10, Coin = 10000, Desc = "Get 10000 coins" },
            new PrizeGoods { Id = "1002", Name = "Phone card", ItemType = 6, Style = 1, Price = 100, Desc = "A phone card" },
        };
        public List<PrizeOrder> PrizeOrders = new List<PrizeOrder>();
        /// <summary>Tickets a player may spend in the prize shop a day (-1: no limit).</summary>
        public int PrizeQuota = 1000;
        public Dictionary<uint, ShippingAddress> Addresses = new Dictionary<uint, ShippingAddress>();
        uint _nextPrizeOrder = 1;
        public uint NextPrizeOrder() { lock (Lock) return _nextPrizeOrder++; }

        /// <summary>Diamond shop offers (/v1/exchangeticket/getlist).</summary>
        public List<ExchangeOffer> ExchangeOffers = new List<ExchangeOffer>
        {
            new ExchangeOffer { Id = 1, RewardId = 501, CostCoin = 0, CostMoney = 5, Name = "50000 coins", CanBatch = 0 },
            new ExchangeOffer { Id = 2, RewardId = 502, CostCoin = 1000, CostMoney = 20, Name = "200000 coins", CanBatch = 1 },
        };
        /// <summary>The recharge fund on sale (/fish/recharge_fund_list): bought through payment, then paid out day by day.</summary>
        public uint FundRechargeId = 500;
        public string FundName = "Growth fund";
        public uint FundRmb = 30;
        public int FundRebate = 15;
        public int[] FundDayCoins = { 10000, 10000, 20000 };
        public DateTime FundBegin = DateTime.Today.AddDays(-1);
        public DateTime FundEnd = DateTime.Today.AddDays(7);
        /// <summary>uin → day the fund was bought (only a paid order buys it); uin → days paid out.</summary>
        public Dictionary<uint, DateTime> FundBought = new Dictionary<uint, DateTime>();
        public Dictionary<uint, HashSet<int>> FundReceived = new Dictionary<uint, HashSet<int>>();
        /// <summary>Tickets won from VIP fish, by uin (QUERY_VIPFISHREWARD).</summary>
        public Dictionary<uint, uint> FishRewardTickets = new Dictionary<uint, uint>();
    }

    public sealed partial class GameServer
    {
        partial void RegisterShop()
        {
            lock (State.Lock)
            {
                // SHOP_BUTTON, TICKET, TICKET_EXCHANGE, VIP_BUTTON, DIAMOND, DIAMOND_EXCHANGE, DAILY_PACKAGE, NOVICEPACKS_V2, RECHARGE_FUND
                foreach (uint id in new uint[] { 1200, 1300, 1500, 1800, 1900, 10002, 1506503, 1506504, 9000001 })
                    State.Switches[id] = 1;
                // The diamond shop's rewards, apart from the BoCake ones (301-306).
                State.Rewards[501] = (50000, 0, 0);
                State.Rewards[502] = (200000, 0, 0);
                // Once per State (a restarted server keeps it).
                foreach (RechargeOffer o in new[]
                {
                    new RechargeOffer { Id = 10, Type = 10, Name = "Daily package", Rmb = 6, Money = 60000, GiftExtra = "2:60000;1:6", BuyNum = 1 },
                    new RechargeOffer { Id = 99, Type = 99, Name = "First recharge", Rmb = 1, Money = 10000, GiftExtra = "2:10000;1:10", BuyNum = 1 },
                })
                    if (!State.RechargeOffers.Any(x => x.Id == o.Id))
                        State.RechargeOffers.Add(o);
            }
        }

        /// <summary>Pushes the account's purse to its game sessions (after a web path changed it).</summary>
        internal void PushCurrency(Account a)
        {
            Session[] all;
            lock (_sessions) all = _sessions.Where(x => x.IsGame && x.Account == a).ToArray();
            foreach (Session s in all)
                SendCurrency(s, a);
        }
    }

    internal sealed partial class Http
    {
        partial void AnswerShop(string path, Dictionary<string, string> q, byte[] posted, ref object answer)
        {
            switch (path)
            {
                case "/v1/exchangeticket/getlist":
                    {
                        List<object> list = new List<object>();
                        lock (State.Lock)
                            foreach (ExchangeOffer o in State.ExchangeOffers)
                                list.Add(new Dictionary<string, object> { { "exchangeId", o.Id }, { "rewardId", o.RewardId }, { "costCoin", o.CostCoin }, { "costMoney", o.CostMoney }, { "discountFlag", 0 }, { "name", o.Name }, { "canbatch", o.CanBatch } });
                        answer = new Dictionary<string, object> { { "errorCode", 0 }, { "exchangeList", list } };
                        break;
                    }
                case "/v1/exchangeticket/exchange":
                    answer = new Dictionary<string, object> { { "errorCode", Exchange(q) } };
                    break;
                case "/shop/shop_list.aspx":
                    answer = PrizeList(q);
                    break;
                case "/shop/queryquota.aspx":
                    // The day's quota and what is left of it (-1 both: no limit); it renews at midnight.
                    lock (State.Lock)
                        answer = new Dictionary<string, object> { { "code", 0 }, { "ownquota", QuotaLeft(User(q)) }, { "totalquota", State.PrizeQuota }, { "refreshtime", "00:00" },
                            { "refreshmillisecond", (uint)(DateTime.Today.AddDays(1) - DateTime.Now).TotalMilliseconds } };
                    break;
                case "/shop/quota_list.aspx":
                    answer = new Dictionary<string, object> { { "code", 0 }, { "quota", new List<object> { new Dictionary<string, object> { { "vip", 0 }, { "todayQuota", State.PrizeQuota }, { "vipQuota", 0 } } } } };
                    break;
                case "/shop/item_desc.aspx":
                    {
                        PrizeGoods g = Prize(q, "itemId");
                        answer = g == null ? new Dictionary<string, object> { { "code", "1" }, { "msg", "" } }
                            : new Dictionary<string, object> { { "code", "0" }, { "itemid", uint.Parse(g.Id) }, { "itemname", g.Name }, { "desc", g.Desc }, { "point", 0 } };
                        break;
                    }
                case "/shop/exchange_check.aspx":
                    answer = PrizeCheck(q, false);
                    break;
                case "/shop/buy_item.aspx":
                    answer = PrizeCheck(q, true);
                    break;
                case "/shop/queryorder.aspx":
                    answer = PrizeOrders(q);
                    break;
                case "/shop/queryaddress.aspx":
                    {
                        Account a = User(q);
                        ShippingAddress ad = null;
                        lock (State.Lock) if (a != null) State.Addresses.TryGetValue(a.Uin, out ad);
                        ad = ad ?? new ShippingAddress();
                        answer = new Dictionary<string, object> { { "code", 0 }, { "consignee", ad.Consignee }, { "address", ad.Address }, { "postalCode", ad.PostalCode }, { "mobile", ad.Mobile } };
                        break;
                    }
                case "/shop/saveaddress.aspx":
                    {
                        // A new phone is proved by the verify code sent to it (VERIFY_CODE_REQUEST_V2); code 1 refuses.
                        Account a = User(q);
                        Func<string, string> get = k => q.TryGetValue(k, out string v) ? v : "";
                        int code = 0;
                        lock (State.Lock)
                        {
                            ShippingAddress old;
                            string want;
                            bool known = a != null && State.Addresses.TryGetValue(a.Uin, out old) && old.Mobile == get("mobile");
                            if (a == null || get("consignee").Length == 0 || get("mobile").Length == 0 || get("address").Length == 0)
                                code = 1;
                            else if (!known && (!State.VerifyCodes.TryGetValue(get("mobile"), out want) || want != get("verifyCode")))
                                code = 1;
                            else
                            {
                                State.VerifyCodes.Remove(get("mobile"));
                                State.Addresses[a.Uin] = new ShippingAddress { Consignee = get("consignee"), Mobile = get("mobile"), PostalCode = get("postalCode"), Address = get("address") };
                            }
                        }
                        answer = new Dictionary<string, object> { { "code", code } };
                        break;
                    }
            }
        }

        /// <summary>Fund day status: 0 due and not paid out, 1 paid out, 2 not due (or the fund not bought).</summary>
        int FundDay(Account a, int day)
        {
            DateTime bought;
            HashSet<int> got;
            if (!State.FundBought.TryGetValue(a.Uin, out bought))
                return 2;
            if (State.FundReceived.TryGetValue(a.Uin, out got) && got.Contains(day))
                return 1;
            return day <= (DateTime.Today - bought.Date).Days + 1 ? 0 : 2;
        }

        object RechargeFundList(Dictionary<string, string> q)
        {
            Account a = User(q);
            List<object> days = new List<object>();
            int bought;
            lock (State.Lock)
            {
                bought = a != null && State.FundBought.ContainsKey(a.Uin) ? 1 : 0;
                for (int d = 1; d <= State.FundDayCoins.Length; d++)
                    days.Add(new Dictionary<string, object> { { "day", d }, { "coin", State.FundDayCoins[d - 1] }, { "status", a == null ? 2 : FundDay(a, d) } });
            }
            object item = new Dictionary<string, object> { { "recharge_id", State.FundRechargeId }, { "name", State.FundName }, { "rmb", State.FundRmb }, { "rebate", State.FundRebate }, { "status", bought }, { "list", days } };
            return new Dictionary<string, object>
            {
                { "status", 0 }, { "begin_time", State.FundBegin.ToString("yyyy-MM-dd HH:mm:ss") }, { "end_time", State.FundEnd.ToString("yyyy-MM-dd HH:mm:ss") },
                { "itemlist", new List<object> { item } },
            };
        }

        /// <summary>Pays out every due day of a bought fund: result 0 with the coins, else 1 with a message.</summary>
        object ReceiveFund(Dictionary<string, string> q)
        {
            Account a = User(q);
            string s;
            q.TryGetValue("recharge_id", out s);
            int coin = 0;
            lock (State.Lock)
            {
                if (a != null && s == State.FundRechargeId.ToString())
                {
                    for (int d = 1; d <= State.FundDayCoins.Length; d++)
                    {
                        if (FundDay(a, d) != 0)
                            continue;
                        if (!State.FundReceived.ContainsKey(a.Uin))
                            State.FundReceived[a.Uin] = new HashSet<int>();
                        State.FundReceived[a.Uin].Add(d);
                        coin += State.FundDayCoins[d - 1];
                    }
                    a.Coin += (uint)coin;
                }
            }
            if (coin == 0)
                return new Dictionary<string, object> { { "result", 1 }, { "msg", "" } };
            _server.PushCurrency(a);
            return new Dictionary<string, object> { { "result", 0 }, { "coin", coin } };
        }

        PrizeGoods Prize(Dictionary<string, string> q, string key)
        {
            string id;
            q.TryGetValue(key, out id);
            lock (State.Lock) return State.Prizes.FirstOrDefault(g => g.Id == id);
        }

        /// <summary>The goods of one style (label), with an md5 of them; unchanged goods (same md5) are not sent again.</summary>
        object PrizeList(Dictionary<string, string> q)
        {
            string s;
            q.TryGetValue("label", out s);
            int label;
            int.TryParse(s, out label);
            List<object> list = new List<object>();
            lock (State.Lock)
                foreach (PrizeGoods g in State.Prizes.Where(g => g.Style == label))
                    list.Add(new Dictionary<string, object>
                    {
                        { "itemId", g.Id }, { "itemName", g.Name }, { "itemType", g.ItemType }, { "goodsStyle", g.Style }, { "price", g.Price.ToString() },
                        { "discount", "" }, { "startTime", 0 }, { "endTime", 0 }, { "amount", 0 }, { "status", 0 }, { "postion", 0 }, { "url", "" },
                        { "description", g.Desc }, { "score", 0 }, { "sotckQuantity", -1 }, { "vipDiscount", 0 }, { "realCoin", 0 }, { "quota", -1 },
                        { "resupplyStartTime", 0 }, { "resupplyTime", 0 }, { "costRmb", 0 }, { "rechargeID", 0 },
                    });
            return new Dictionary<string, object>
            {
                { "code", "0" }, { "svrTime", DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString() }, { "msg", "" },
                { "md5", State.Md5(System.Text.Json.JsonSerializer.Serialize(list)) }, { "shoplist", list },
            };
        }

        /// <summary>Tickets the account may still spend today (-1: no limit); under State.Lock.</summary>
        int QuotaLeft(Account a)
        {
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            if (State.PrizeQuota < 0)
                return -1;
            return Math.Max(0, State.PrizeQuota - State.PrizeOrders.Where(o => a != null && o.Uin == a.Uin && o.Time.StartsWith(today)).Sum(o => o.Ticket));
        }

        /// <summary>Checks (and with buy, makes) an order of num goods paid with tickets: code "0" ok, "1" with a message.</summary>
        object PrizeCheck(Dictionary<string, string> q, bool buy)
        {
            Account a = User(q);
            PrizeGoods g = Prize(q, "itemId");
            string s;
            q.TryGetValue("num", out s);
            int num;
            int.TryParse(s, out num);
            string msg = null;
            lock (State.Lock)
            {
                int left = QuotaLeft(a);
                if (a == null || g == null)
                    msg = "no such goods";
                else if (num <= 0)
                    msg = "no count";
                else if (a.Ticket < (long)g.Price * num)
                    msg = "not enough tickets";
                else if (left >= 0 && (long)g.Price * num > left)
                    msg = "over today's quota";
                else if (buy)
                {
                    a.Ticket -= (uint)(g.Price * num);
                    a.Coin += g.Coin * (uint)num;
                    State.PrizeOrders.Add(new PrizeOrder { Id = State.NextPrizeOrder(), Uin = a.Uin, ItemId = uint.Parse(g.Id), Name = num + " x " + g.Name, Ticket = g.Price * num, Status = g.ItemType == 2 ? "2" : "0", Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
                }
            }
            if (msg != null)
                return new Dictionary<string, object> { { "code", "1" }, { "msg", msg } };
            if (buy)
                _server.PushCurrency(a);
            return new Dictionary<string, object> { { "code", "0" }, { "lottery", a.Ticket }, { "rmb", 0 }, { "exchangeId", 0 }, { "rechargeId", 0 }, { "msg", "" } };
        }

        object PrizeOrders(Dictionary<string, string> q)
        {
            const int size = 10;
            Account a = User(q);
            string s;
            q.TryGetValue("pageindex", out s);
            int page;
            int.TryParse(s, out page);
            List<object> list = new List<object>();
            int pages;
            lock (State.Lock)
            {
                List<PrizeOrder> mine = State.PrizeOrders.Where(o => a != null && o.Uin == a.Uin).Reverse().ToList();
                pages = Math.Max(1, (mine.Count + size - 1) / size);
                page = Math.Max(0, Math.Min(page, pages - 1));
                foreach (PrizeOrder o in mine.Skip(page * size).Take(size))
                    list.Add(new Dictionary<string, object> { { "listid", o.Id }, { "itemname", o.Name }, { "status", o.Status }, { "begintime", o.Time }, { "ticket", o.Ticket }, { "rmb", 0 }, { "rechargeid", 0 } });
            }
            return new Dictionary<string, object> { { "totalpages", pages.ToString() }, { "pageindex", page.ToString() }, { "order", list } };
        }

        /// <summary>errorCode: 0 done, 1 no such offer or user, 2 not enough coins, 3 not enough diamonds. Quantity 0 is one.</summary>
        int Exchange(Dictionary<string, string> q)
        {
            Account a = User(q);
            int id, n;
            string s;
            q.TryGetValue("exchangeid", out s);
            int.TryParse(s, out id);
            q.TryGetValue("quantity", out s);
            int.TryParse(s, out n);
            n = Math.Max(n, 1);
            lock (State.Lock)
            {
                ExchangeOffer o = State.ExchangeOffers.FirstOrDefault(x => x.Id == id);
                (uint coin, uint diamond, uint ticket) r;
                if (a == null || o == null || !State.Rewards.TryGetValue(o.RewardId, out r))
                    return 1;
                if (a.Coin < (long)o.CostCoin * n)
                    return 2;
                if (a.Diamond < (long)o.CostMoney * n)
                    return 3;
                a.Coin = (uint)(a.Coin - o.CostCoin * n + r.coin * n);
                a.Diamond = (uint)(a.Diamond - o.CostMoney * n + r.diamond * n);
                a.Ticket += (uint)(r.ticket * n);
            }
            _server.PushCurrency(a);
            return 0;
        }
    }
}
