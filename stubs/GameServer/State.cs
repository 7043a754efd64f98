// Stand-in for the game's servers: the state they answer from (accounts, switches, notices, mails,
// verify codes). Kept in memory while the server runs; every reply is computed from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GameServerStub
{
    public sealed class Mail
    {
        public uint Id;
        public string Sender = "";
        public string Title = "";
        public string Content = "";
        public int Type;
        public string SendTime = "";
        public uint Coin;
        public uint Ticket;
        public uint Money;
        public bool Read;
        public bool Received;
    }

    public sealed class Item
    {
        public uint Id;
        public uint Class;
        public uint Label;
        public string Name = "";
        public uint Num;
        /// <summary>When a time-limited item (a gun skin) runs out; none for an item kept for good.</summary>
        public DateTime Until;
    }

    public sealed class Account
    {
        public uint Uin;
        /// <summary>Login name: the device id for a guest, the phone for a mobile account, the SDK user otherwise.</summary>
        public string Name = "";
        public uint AccountType;
        public string DeviceId = "";
        /// <summary>MD5(phone + password + salt), the form the client sends at login.</summary>
        public string PasswdMd5 = "";
        public string Mobile = "";
        public string Nick = "";
        public string Pic = "";
        public string Signature = "";
        public string Channel = "";
        public uint Source;
        public uint Coin;
        public uint Diamond;
        public uint Ticket;
        public uint Vip;
        public uint Level = 1;
        public ulong Exp;
        public uint BankCoin;
        public uint Trumpet;
        public uint TotalRecharge;
        public uint NickChanges;
        public string IdNo = "";
        public string IdName = "";
        public uint IdStatus;
        public string AccessToken = "";
        public bool IsNew = true;
        /// <summary>Day of the last login and the days in a row logged in up to it.</summary>
        public DateTime LastLogin;
        public uint LoginStreak;
        public List<Item> Items = new List<Item>();
        public List<Mail> Mails = new List<Mail>();
    }

    public sealed class Notice
    {
        public uint Level;
        public string Title = "";
        public string Note = "";
        public string Time = "";
    }

    public sealed class Room
    {
        public uint Id;
        public string Name = "";
        public byte Flag;
        public uint MinCoin;
        public uint MaxCoin;
    }

    public sealed class RechargeOffer
    {
        public int Id;
        /// <summary>VipRechargeType: 90 coins, 91 diamonds.</summary>
        public int Type;
        public string Name = "";
        /// <summary>Price in yuan.</summary>
        public int Rmb;
        /// <summary>What it buys (coins or diamonds).</summary>
        public int Money;
        /// <summary>Package contents and daily gifts ("type:num;type:itemId|num", GiftExtraInfo), the discount text.</summary>
        public string GiftExtra = "", GiftDaily = "", Discount = "";
        /// <summary>Times a player may buy it (0: no limit shown) and the VIP level it asks.</summary>
        public int BuyNum, Vip;
        /// <summary>Times each player (uin) bought it: only a paid order adds one.</summary>
        public Dictionary<uint, int> Bought = new Dictionary<uint, int>();
    }

    public sealed partial class State
    {
        /// <summary>Salts and keys as the client names them (placeholders stay as they are).</summary>
        public const string LoginSignSalt = "SIGN_SALT_PLACEHOLDER";
        public const string PasswordSalt = "PASSWORD_SALT_PLACEHOLDER";

        public readonly object Lock = new object();

        /// <summary>Version code of the newest client package (ClientManager.CONST_VER_CODE).</summary>
        public uint CurrentVersion = 100007650;
        /// <summary>Download address of the newest package, offered to older clients.</summary>
        public string PackageUrl = "";

        /// <summary>Switch id (SwitchDefine) → flag (1 on).</summary>
        public Dictionary<uint, uint> Switches = new Dictionary<uint, uint>
        {
            { 1400, 1 },     // RANK_BUTTON
            { 2000, 1 },     // BAG_BUTTON
            { 2100, 1 },     // MAIL_BUTTON
            { 2400, 1 },     // CHANGE_ACCOUNT
            { 2402, 1 },     // USER_LEVEL
            { 2603, 1 },     // CHEST_FISH (no chest spawns without it)
            { 3000, 1 },     // BULLET_SWITCH (server notices)
            { 9000009, 1 },  // NOTICE (hall scrolling notice)
            { 1504200, 0 },  // SERVICE_OFF_NOTICE
        };

        public string Customer = "Service:127.0.0.1";
        public string ServiceTime = "9:00-21:00";

        public List<Notice> Notices = new List<Notice>();

        /// <summary>This server's name and coin range (MaxCoin 0: no top) of the rooms of the client's room table.</summary>
        static readonly List<Room> RoomRanges = new List<Room>
        {
            new Room { Id = 16781313, Name = "Primary", MinCoin = 0, MaxCoin = 100000 },
            new Room { Id = 16781314, Name = "Middle", MinCoin = 10000, MaxCoin = 1000000 },
            new Room { Id = 16781315, Name = "Senior", MinCoin = 100000, MaxCoin = 0 },
            new Room { Id = 16781316, Name = "GodOfWealth" },
            new Room { Id = 16781317, Name = "Pirate ship" },
        };

        /// <summary>The rooms the client's room table holds (tdictroom), of its kind (ROOM_FLAG: 0 normal, 13 pirate ship).</summary>
        public List<Room> Rooms = Table<LanvoVex.tdictroom>().Select(r =>
        {
            Room x = RoomRanges.Find(o => o.Id == r.ROOM_ID) ?? new Room();
            return new Room { Id = (uint)r.ROOM_ID, Name = x.Name, Flag = (byte)r.ROOM_FLAG, MinCoin = x.MinCoin, MaxCoin = x.MaxCoin };
        }).ToList();

        /// <summary>Area of the normal rooms, sent in the login reply (AreaType.Normal = 0).</summary>
        public uint AreaId = 1;
        public uint GameId = 1;

        /// <summary>Starting purse of a new account.</summary>
        public uint NewCoin = 10000;
        public uint NewDiamond = 10;
        public uint NewTicket = 0;
        /// <summary>Coins a nickname change costs after the first free one.</summary>
        public uint NickChangeCost = 1000;

        /// <summary>Price list of the recharge server (/fish/recharge_item.aspx).</summary>
        public List<RechargeOffer> RechargeOffers = new List<RechargeOffer>
        {
            new RechargeOffer { Id = 1, Type = 90, Name = "60000 coins", Rmb = 6, Money = 60000 },
            new RechargeOffer { Id = 2, Type = 90, Name = "300000 coins", Rmb = 30, Money = 300000 },
            new RechargeOffer { Id = 3, Type = 91, Name = "60 diamonds", Rmb = 6, Money = 60 },
            new RechargeOffer { Id = 1001, Type = 100, Name = "numbers x1", Rmb = 1, Money = 0 },
            new RechargeOffer { Id = 1006, Type = 100, Name = "numbers x6", Rmb = 6, Money = 0 },
            new RechargeOffer { Id = 1011, Type = 100, Name = "senior numbers x1", Rmb = 10, Money = 0 },
            new RechargeOffer { Id = 1016, Type = 100, Name = "senior numbers x6", Rmb = 60, Money = 0 },
            new RechargeOffer { Id = 1101, Type = 101, Name = "paid turntable", Rmb = 6, Money = 0 },
        };

        public Dictionary<uint, Account> Accounts = new Dictionary<uint, Account>();
        /// <summary>Verify codes "sent" to phones: phone → code.</summary>
        public Dictionary<string, string> VerifyCodes = new Dictionary<string, string>();

        uint _nextUin = 10001;
        uint _nextMailId = 1;
        readonly Random _rand = new Random();

        public State()
        {
            Notices.Add(new Notice { Level = 1, Title = "Welcome", Note = "Welcome to the local server.", Time = DateTime.Now.ToString("yyyy.M.d") });
            // The Gold items that name the coin prizes.
            foreach (uint coin in ItemPrizes.Select(id => Rewards[id].coin).Where(c => c > 0))
                BagItems.TryAdd(CoinItem + coin, new BagItem { Id = CoinItem + coin, Class = 2, Name = coin + " coins" });
        }

        public bool Switch(uint id)
        {
            lock (Lock)
            {
                uint flag;
                return Switches.TryGetValue(id, out flag) && flag == 1;
            }
        }

        public Account Find(uint uin)
        {
            lock (Lock)
            {
                Account a;
                return Accounts.TryGetValue(uin, out a) ? a : null;
            }
        }

        public Account FindByName(uint accountType, string name)
        {
            lock (Lock)
            {
                return Accounts.Values.FirstOrDefault(a => a.AccountType == accountType && a.Name == name);
            }
        }

        public Account FindByMobile(string mobile)
        {
            lock (Lock)
            {
                return Accounts.Values.FirstOrDefault(a => !string.IsNullOrEmpty(a.Mobile) && a.Mobile == mobile);
            }
        }

        /// <summary>Makes an account with the starting purse and a welcome mail.</summary>
        public Account Create(uint accountType, string name, string deviceId)
        {
            lock (Lock)
            {
                Account a = new Account();
                a.Uin = _nextUin++;
                a.AccountType = accountType;
                a.Name = name ?? "";
                a.DeviceId = deviceId ?? "";
                a.Nick = (accountType == 1 ? "Guest" : "Player") + a.Uin;
                a.Coin = NewCoin;
                a.Diamond = NewDiamond;
                a.Ticket = NewTicket;
                Accounts[a.Uin] = a;
                AddMail(a, "System", "Welcome", "Welcome, " + a.Nick + ". Here are some coins.", 1000, 0, 0);
                return a;
            }
        }

        public Mail AddMail(Account a, string sender, string title, string content, uint coin, uint ticket, uint money)
        {
            lock (Lock)
            {
                Mail m = new Mail
                {
                    Id = _nextMailId++,
                    Sender = sender,
                    Title = title,
                    Content = content,
                    Type = (coin | ticket | money) != 0 ? 1 : 0,
                    SendTime = DateTime.Now.ToString("yyyyMMddHHmmss"),
                    Coin = coin,
                    Ticket = ticket,
                    Money = money,
                };
                a.Mails.Add(m);
                return m;
            }
        }

        public string NewToken()
        {
            lock (Lock)
            {
                byte[] b = new byte[16];
                _rand.NextBytes(b);
                return Convert.ToHexString(b).ToLowerInvariant();
            }
        }

        public string NewCode()
        {
            lock (Lock)
            {
                return _rand.Next(100000, 1000000).ToString();
            }
        }

        /// <summary>MD5 as the client's Utility.GetMD5 gives it: 32 lower-case hex digits of the UTF-8 bytes.</summary>
        public static string Md5(string s)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s ?? ""))).ToLowerInvariant();
        }

        public static string PasswdMd5Of(string phone, string rawPasswd)
        {
            return Md5(phone + rawPasswd + PasswordSalt);
        }

        /// <summary>Exp needed for the next level.</summary>
        public static ulong NeedExp(uint level)
        {
            return 1000UL * level;
        }
    }
}
