// Stand-in for the game's servers: the update server, the game server, the verify-code server (which
// answers the same requests on a port of its own, without the game server's key) and the web paths, on
// 127.0.0.1. Frames are packed and unpacked with the project's own FishStructs classes and checked with
// its Crc64; each reply is computed from the request and State.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using FishStructs;

namespace GameServerStub
{
    public sealed partial class GameServer : IDisposable
    {
        public const int DefaultUpdatePort = 17001;
        public const int DefaultGamePort = 17002;
        public const int DefaultHttpPort = 17080;
        public const int DefaultVerifyPort = 17003;

        public State State { get; }
        public int UpdatePort { get; private set; }
        public int GamePort { get; private set; }
        public int HttpPort { get; private set; }
        public int VerifyPort { get; private set; }

        /// <summary>Where the server writes what it does; null for silence.</summary>
        public Action<string> Log = Console.WriteLine;

        TcpListener _update;
        TcpListener _game;
        TcpListener _verify;
        Http _http;
        readonly List<Session> _sessions = new List<Session>();
        readonly Dictionary<uint, Action<Session, byte[]>> _handlers = new Dictionary<uint, Action<Session, byte[]>>();
        volatile bool _stopped;

        public GameServer(int updatePort = DefaultUpdatePort, int gamePort = DefaultGamePort, int httpPort = DefaultHttpPort, State state = null, int verifyPort = DefaultVerifyPort)
        {
            UpdatePort = updatePort;
            GamePort = gamePort;
            HttpPort = httpPort;
            VerifyPort = verifyPort;
            State = state ?? new State();
            Register();
        }

        public void Start()
        {
            _update = new TcpListener(IPAddress.Loopback, UpdatePort);
            _update.Start();
            UpdatePort = ((IPEndPoint)_update.LocalEndpoint).Port;
            _game = new TcpListener(IPAddress.Loopback, GamePort);
            _game.Start();
            GamePort = ((IPEndPoint)_game.LocalEndpoint).Port;
            _verify = new TcpListener(IPAddress.Loopback, VerifyPort);
            _verify.Start();
            VerifyPort = ((IPEndPoint)_verify.LocalEndpoint).Port;
            _http = new Http(this);
            HttpPort = _http.Start(HttpPort);
            StartAccept(_update, false);
            StartAccept(_game, true);
            StartAccept(_verify, true);
            Write("listening: update tcp " + UpdatePort + ", game tcp " + GamePort + ", verify-code tcp " + VerifyPort + ", http " + HttpPort);
        }

        public void Dispose()
        {
            _stopped = true;
            try { _update?.Stop(); } catch (Exception) { }
            try { _game?.Stop(); } catch (Exception) { }
            try { _verify?.Stop(); } catch (Exception) { }
            _http?.Stop();
            Session[] all;
            lock (_sessions) { all = _sessions.ToArray(); _sessions.Clear(); }
            foreach (Session s in all)
                s.Close();
        }

        internal void Write(string text)
        {
            Log?.Invoke("[server] " + text);
        }

        #region transport
        void StartAccept(TcpListener listener, bool game)
        {
            Thread t = new Thread(() =>
            {
                while (!_stopped)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { break; }
                    Session s = new Session(this, client, game);
                    lock (_sessions) _sessions.Add(s);
                    Thread rt = new Thread(() => Serve(s)) { IsBackground = true, Name = "server-session" };
                    rt.Start();
                }
            });
            t.IsBackground = true;
            t.Name = game ? "server-game-accept" : "server-update-accept";
            t.Start();
        }

        void Serve(Session s)
        {
            Write((s.IsGame ? "game" : "update") + " connection from " + s.Client.Client.RemoteEndPoint);
            try
            {
                if (s.IsGame && ((IPEndPoint)s.Client.Client.LocalEndPoint).Port == GamePort)
                {
                    // The game server (not the verify-code server) opens with the key the login data is
                    // encrypted with.
                    s.Key = State.NewToken().Substring(0, 8);
                    s.Send(MsgType.PROTO_ENCRYPT_KEY_NOTIFY, new protoEncryptKeyNotify { key = s.Key });
                }
                Stream st = s.Client.GetStream();
                byte[] head = new byte[4];
                while (!_stopped)
                {
                    if (!ReadFull(st, head, 0, 4))
                        break;
                    int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    if (len < 16 || len > 4 * 1024 * 1024)
                    {
                        Write("bad frame length " + len + ", closing");
                        break;
                    }
                    byte[] frame = new byte[len];
                    Buffer.BlockCopy(head, 0, frame, 0, 4);
                    if (!ReadFull(st, frame, 4, len - 4))
                        break;
                    if (!Crc64.CRC64.CheckCrc64(frame))
                    {
                        Write("frame with a bad CRC dropped");
                        continue;
                    }
                    uint id = (uint)((frame[4] << 24) | (frame[5] << 16) | (frame[6] << 8) | frame[7]);
                    Dispatch(s, id, frame);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
            finally
            {
                s.Close();
                lock (_sessions) _sessions.Remove(s);
                // A dead connection (heartbeat timeout, kill) frees its seat as a leave does.
                Session seated = null;
                if (s.Account != null)
                    lock (_roomSessions) _roomSessions.TryGetValue(s.Account.Uin, out seated);
                if (seated == s)
                    Leave(s.Account.Uin, false);
                Write((s.IsGame ? "game" : "update") + " connection closed");
            }
        }

        static bool ReadFull(Stream st, byte[] buf, int off, int count)
        {
            while (count > 0)
            {
                int n = st.Read(buf, off, count);
                if (n <= 0)
                    return false;
                off += n;
                count -= n;
            }
            return true;
        }

        void Dispatch(Session s, uint id, byte[] frame)
        {
            Action<Session, byte[]> h;
            if (!_handlers.TryGetValue(id, out h))
            {
                if (id != (uint)MsgType.SYSTEM_HEARTBEAT)
                    Write("no handler for " + Name(id));
                return;
            }
            Write("recv " + Name(id));
            try
            {
                h(s, frame);
            }
            catch (Exception e)
            {
                Write("handler of " + Name(id) + " failed: " + e);
            }
        }

        static string Name(uint id)
        {
            return Enum.IsDefined(typeof(MsgType), (int)id) ? ((MsgType)id).ToString() + "(" + id + ")" : id.ToString();
        }

        void On<T>(MsgType id, Action<Session, T> handler) where T : MsgHead, new()
        {
            _handlers[(uint)id] = (s, frame) =>
            {
                T req = new T();
                req.getData(new ByteArray(frame));
                handler(s, req);
            };
        }

        internal sealed class Session
        {
            public readonly GameServer Server;
            public readonly TcpClient Client;
            public readonly bool IsGame;
            public string Key = "";
            public Account Account;
            public DateTime LoginTime;
            public int Language;
            readonly object _sendLock = new object();

            public Session(GameServer server, TcpClient client, bool game)
            {
                Server = server;
                Client = client;
                IsGame = game;
            }

            /// <summary>Packs a reply from a fresh object, so check_data starts at 0 as the client's check expects.</summary>
            public void Send(MsgType id, MsgHead msg)
            {
                msg.protocol_id = (uint)id;
                msg.check_data = 0;
                ByteArray ba = new ByteArray();
                msg.packData(ba);
                byte[] bytes = ba.getBytes();
                lock (_sendLock)
                {
                    // A connection that has just hung up can't be written to: the message is dropped (its read loop
                    // closes it), so a message to several sessions still reaches the rest.
                    try { Client.GetStream().Write(bytes, 0, bytes.Length); }
                    catch (IOException) { return; }
                    catch (InvalidOperationException) { return; } // closed (ObjectDisposedException) or no longer connected
                }
                Server.Write("send " + Name((uint)id));
            }

            public void Close()
            {
                try { Client.Close(); } catch (Exception) { }
            }
        }
        #endregion

        void Register()
        {
            RegisterUpdate();
            RegisterLogin();
            RegisterAfterLogin();
            RegisterHall();
            RegisterLoginJobs();
            RegisterAccount();
            RegisterHallMisc();
            RegisterBag();
            RegisterShop();
            RegisterActivities();
            RegisterHallExtra();
            RegisterGame();
            RegisterGameSkills();
        }

        // Each group of jobs registers its handlers in a file of its own (Jobs<Group>.cs).
        partial void RegisterLoginJobs();
        partial void RegisterAccount();
        partial void RegisterHallMisc();
        partial void RegisterBag();
        partial void RegisterShop();
        partial void RegisterActivities();
        partial void RegisterHallExtra();
        partial void RegisterGame();
        partial void RegisterGameSkills();

        List<SwitchData> SwitchList()
        {
            List<SwitchData> list = new List<SwitchData>();
            lock (State.Lock)
            {
                foreach (KeyValuePair<uint, uint> kv in State.Switches)
                    list.Add(new SwitchData { id = kv.Key, flag = kv.Value });
            }
            return list;
        }

        #region update server
        void RegisterUpdate()
        {
            On<UpdateSvrSwitchRequest>(MsgType.UPD_SWITCH_REQUEST, (s, req) =>
            {
                s.Send(MsgType.UPD_SWITCH_RESPONE, new UpdateSvrSwitchRespone
                {
                    data = SwitchList(),
                    customer = State.Customer ?? "",
                    serviceTime = State.ServiceTime ?? "",
                });
            });

            On<UpdateSvrNoticeRequest>(MsgType.UPD_NOTICE_REQUEST, (s, req) =>
            {
                List<NoticeData> list = new List<NoticeData>();
                lock (State.Lock)
                {
                    foreach (Notice n in State.Notices)
                        list.Add(new NoticeData { level = n.Level, title = n.Title ?? "", note = n.Note ?? "", time = n.Time ?? "" });
                }
                s.Send(MsgType.UPD_NOTICE_RESPONE, new UpdateSvrNoticeRespone { data = list });
            });

            // No theme is configured; the agreement pages (JobsLoginJobs) and the ad (entry type 10000, when State names one) are.
            On<protoQueryDictUpdateUiRequest>(MsgType.PROTO_REQ_QUERY_DICT_UPDATE_UI, (s, req) =>
            {
                protoQueryDictUpdateUiResponse rsp = new protoQueryDictUpdateUiResponse();
                lock (State.Lock)
                {
                    if (State.AdUrl.Length > 0)
                        rsp.ui_info.Add(new UpdateUiInfo { type = 10000, language = 0, name = "ad", url = State.AdUrl, action = State.AdAction, content = State.AdContent });
                }
                AddRulePages(rsp.ui_info);
                s.Send(MsgType.PROTO_RSP_QUERY_DICT_UPDATE_UI, rsp);
            });

            // A package is listed only for a client older than the current version.
            On<UpdateListRequest>(MsgType.UPD_UPDATELIST_REQUEST, (s, req) =>
            {
                List<PkgVersionList> list = new List<PkgVersionList>();
                if (req.version < State.CurrentVersion)
                {
                    list.Add(new PkgVersionList
                    {
                        version = State.CurrentVersion,
                        vertype = 1,
                        fsize = 0,
                        fname = "client-" + State.CurrentVersion + ".apk",
                        fmd5 = "",
                        furl = State.PackageUrl ?? "",
                    });
                }
                s.Send(MsgType.UPD_UPDATELIST_RESPONSE, new UpdateListResponse { pkg_list = list });
            });
        }
        #endregion

        #region login
        void RegisterLogin()
        {
            On<protoAuthorizeReqV4>(MsgType.PROTO_AUTHREQ_AUTHORIZE_V4, (s, req) => Login(s, req));
        }

        /// <summary>Undoes LoginManager.EncryptData: DES-ECB, zero padding, key = first 8 chars of the pushed key, Base64.</summary>
        static string Decrypt(string key, string data)
        {
            if (string.IsNullOrEmpty(data))
                return "";
            if (string.IsNullOrEmpty(key) || key.Length < 8)
                return data;
            using (DES des = DES.Create())
            {
                des.Key = Encoding.UTF8.GetBytes(key.Substring(0, 8));
                byte[] plain = des.DecryptEcb(Convert.FromBase64String(data), PaddingMode.Zeros);
                return Encoding.UTF8.GetString(plain).TrimEnd('\0');
            }
        }

        void Login(Session s, protoAuthorizeReqV4 req)
        {
            string query;
            try { query = Decrypt(s.Key, req.data); }
            catch (FormatException) { query = ""; }
            catch (CryptographicException) { query = ""; }
            Dictionary<string, string> p = new Dictionary<string, string>();
            foreach (string pair in query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    p[pair.Substring(0, eq)] = pair.Substring(eq + 1);
            }
            Func<string, string> get = k => p.TryGetValue(k, out string v) ? v : "";

            string sign = State.Md5(get("account") + get("passwd") + get("deviceid") + get("channel") + get("source")
                + get("accountType") + get("version") + get("simulator") + get("language") + get("logintime")
                + get("aspect") + State.LoginSignSalt);
            uint accountType;
            uint.TryParse(get("accountType"), out accountType);
            uint source;
            uint.TryParse(get("source"), out source);
            uint version;
            uint.TryParse(get("version"), out version);

            int err = 0;
            Account a = null;
            if (sign != get("sign"))
            {
                Write("login: bad sign");
                err = (int)QWLib.AuthErrorCode.errProtoFault;
            }
            else if (accountType == 1)
            {
                // A guest is keyed by its device id and made on its first login.
                a = State.FindByName(1, get("deviceid")) ?? State.Create(1, get("deviceid"), get("deviceid"));
            }
            else if (accountType == 2)
            {
                a = State.FindByMobile(get("account"));
                if (a == null)
                    err = (int)QWLib.AuthErrorCode.errAccountNotExist;
                else if (a.PasswdMd5 != get("passwd"))
                {
                    err = (int)QWLib.AuthErrorCode.errAccountFault;
                    a = null;
                }
            }
            else if (accountType == 3 && get("account").Length > 0)
            {
                // A channel (SDK / WeChat) user: the channel signed it in, the account is made on first sight.
                a = State.FindByName(3, get("account")) ?? State.Create(3, get("account"), get("deviceid"));
            }
            else
            {
                err = (int)QWLib.AuthErrorCode.errAccountNotExist;
            }

            bool isNew = false;
            if (a != null)
            {
                lock (State.Lock)
                {
                    isNew = a.IsNew;
                    a.IsNew = false;
                    if (a.LastLogin != DateTime.Today)
                        a.LoginStreak = a.LastLogin == DateTime.Today.AddDays(-1) ? a.LoginStreak + 1 : 1;
                    a.LastLogin = DateTime.Today;
                    a.Channel = get("channel");
                    a.Source = source;
                    a.DeviceId = get("deviceid");
                    a.AccessToken = State.NewToken();
                }
                s.Account = a;
                s.LoginTime = DateTime.Now;
                int lang;
                int.TryParse(get("language"), out lang);
                s.Language = lang;
            }

            s.Send(MsgType.PROTO_AUTHRESP_AUTHRESULT, new protoAuthorizeResp
            {
                errcode = err,
                uin = a != null ? a.Uin : 0,
                nick = a != null ? a.Nick : "",
                note = "",
                newuser = isNew ? 1 : 0,
                channel = get("channel"),
                source = source,
                version = version,
            });
            if (a == null)
                return;
            Write("login: uin " + a.Uin + " (" + a.Nick + ")" + (isNew ? " new" : ""));
            s.Send(MsgType.LOGIN_RESPONE, LoginReply(a));
        }

        LoginRespone LoginReply(Account a)
        {
            lock (State.Lock)
            {
                return new LoginRespone
                {
                    device_id = a.DeviceId ?? "",
                    account = a.Name ?? "",
                    uin = a.Uin,
                    source = a.Source,
                    nick = a.Nick ?? "",
                    vip = a.Vip,
                    mail = "",
                    mobile = a.Mobile ?? "",
                    money = a.Diamond,
                    coin = a.Coin,
                    ticket = a.Ticket,
                    pkgsize = (uint)a.Items.Count,
                    signin = 0,
                    bank_coin = a.BankCoin,
                    total_recharge = a.TotalRecharge,
                    newbie_flag = 0,
                    trumpet = a.Trumpet,
                    area_list = new List<AreaInfo>
                    {
                        new AreaInfo { game_id = State.GameId, game_name = "Fishing", area_id = State.AreaId, area_name = "Normal", area_flags = 0, area_note = "" },
                    },
                    friend_list = new List<FriendInfo>(),
                    pkg_list = new List<PkgInfo>(),
                    recharge_list = new List<RechargeInfo>(),
                    channel = a.Channel ?? "",
                };
            }
        }

        /// <summary>The session's account, or the one the request names when the session has none.</summary>
        Account Who(Session s, uint uin)
        {
            return s.Account ?? State.Find(uin);
        }
        #endregion

        #region after login
        void RegisterAfterLogin()
        {
            On<HallGetPlayerPicRequest>(MsgType.HALL_GET_PLAYER_PIC_REQUEST, (s, req) =>
            {
                uint uin;
                uint.TryParse(req.data, out uin);
                Account a = State.Find(uin) ?? s.Account;
                string pic = a != null ? a.Pic ?? "" : "";
                s.Send(MsgType.HALL_GET_PLAYER_PIC_RESPONSE, new HallGetPlayerPicRespone { flag = pic.Length == 0 ? 0u : 1u, data = pic });
            });

            On<protoHallQueryIdInfoRequest>(MsgType.HALL_QUERY_IDINFO_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                s.Send(MsgType.HALL_QUERY_IDINFO_RESPONSE, new protoHallQueryIdInfoResponse
                {
                    idNo = a != null ? a.IdNo : "",
                    name = a != null ? a.IdName : "",
                    status = a != null ? a.IdStatus : 0,
                });
            });

            On<GiftShopLoginRequest>(MsgType.GIFTSHOP_LOGIN_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                s.Send(MsgType.GIFTSHOP_LOGIN_RESPONE, new GiftShopLoginResponse
                {
                    uin = a != null ? a.Uin : req.uin,
                    token = a != null ? a.AccessToken : "",
                    reserve = "",
                });
            });

            On<OrderBroadcastRequest>(MsgType.ORDER_BROADCAST_REQUEST, (s, req) =>
            {
                // The latest prize-shop orders: who, when (yyyyMMddHHmm) and which goods.
                List<OrderBroadcastInfo> list = new List<OrderBroadcastInfo>();
                lock (State.Lock)
                    foreach (PrizeOrder o in Enumerable.Reverse(State.PrizeOrders).Take(10))
                        list.Add(new OrderBroadcastInfo { nick = State.Find(o.Uin)?.Nick ?? "", time = DateTime.Parse(o.Time, System.Globalization.CultureInfo.InvariantCulture).ToString("yyyyMMddHHmm"), itemId = o.ItemId });
                s.Send(MsgType.ORDER_BROADCAST_RESPONE, new OrderBroadcastRespone { vecOrderBroadcast = list });
            });

            On<QueryVipFishRewardRequest>(MsgType.QUERY_VIPFISHREWARD_REQUEST, (s, req) =>
            {
                // Tickets won from VIP fish, kept per account (none until the player has won some).
                Account a = Who(s, req.uin);
                uint ticket = 0;
                lock (State.Lock) if (a != null) State.FishRewardTickets.TryGetValue(a.Uin, out ticket);
                s.Send(MsgType.QUERY_VIPFISHREWARD_RESPONE, new QueryVipFishRewardRespone { ticket = ticket });
            });

            On<MailListRequestEx>(MsgType.MAILLIST_REQUEST_EX, (s, req) => SendMailList(s, Who(s, req.uin), req.pageindex));

            On<LanguageVersionRequest>(MsgType.LANGUAGE_VERSION_REQUEST, (s, req) =>
            {
                s.Language = req.language;
            });

            On<protoNewUserGiftStatusRequest>(MsgType.NEWUSER_GIFT_STATUS_REQUEST, (s, req) =>
            {
                // The novice gift stays on offer while the account has never recharged.
                Account a = Who(s, req.uin);
                s.Send(MsgType.NEWUSER_GIFT_STATUS_RESPONSE, new protoNewUserGiftStatusResponse { newuser = a != null && a.TotalRecharge == 0 ? 1 : 0 });
            });

            On<protoOpActiListRequest>(MsgType.PROTO_OP_ACTI_LIST_REQUEST, (s, req) =>
            {
                // The operating activities of State.Activities (JobsActivities.cs).
                s.Send(MsgType.PROTO_OP_ACTI_LIST_RESPONSE, new protoOpActiListResponse { acti_list = ActivityList() });
            });

            On<protoUserLevelRequest>(MsgType.USER_LEVEL_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                uint level = a != null ? a.Level : 1;
                s.Send(MsgType.USER_LEVEL_RESPONSE, new protoUserLevelResponse { level = level, exp = a != null ? a.Exp : 0, needExp = State.NeedExp(level) });
            });

            On<GameSvrSwitchRequest>(MsgType.GAME_SWITCH_REQUEST, (s, req) =>
            {
                s.Send(MsgType.GAME_SWITCH_RESPONSE, new GameSvrSwitchRespone { data = SwitchList() });
            });

            On<ClientHeartbeatRequest>(MsgType.CLIENT_HEARTBEAT_REQUEST, (s, req) =>
            {
                s.Send(MsgType.CLIENT_HEARTBEAT_RESPONE, new ClientHeartbeatRespone { time = req.time, field1 = req.field1, field2 = req.field2 });
            });
            On<protoPauseHeartbeatRequest>(MsgType.PAUSE_HEARTBEAT_REQUEST, (s, req) => { });
            On<protoResumeHeartbeatRequest>(MsgType.RESUME_HEARTBEAT_REQUEST, (s, req) => { });
        }

        const int MailPageSize = 10;

        void SendMailList(Session s, Account a, uint page)
        {
            List<NewMailInfo> list = new List<NewMailInfo>();
            uint pages = 1;
            if (a != null)
            {
                lock (State.Lock)
                {
                    List<Mail> mails = a.Mails.FindAll(m => !m.Received || m.Type == 0);
                    mails.Reverse();
                    pages = (uint)Math.Max(1, (mails.Count + MailPageSize - 1) / MailPageSize);
                    int start = (int)Math.Min(page, pages - 1) * MailPageSize;
                    for (int i = start; i < mails.Count && i < start + MailPageSize; i++)
                    {
                        Mail m = mails[i];
                        list.Add(new NewMailInfo { mail_id = m.Id, sender_name = m.Sender, title = m.Title, mail_type = m.Type, send_time = m.SendTime });
                    }
                }
            }
            s.Send(MsgType.MAILLIST_RESPONE_EX, new MailListResponeEx { totalpages = pages, pageindex = Math.Min(page, pages - 1), mail_list = list });
        }
        #endregion

        #region hall
        void RegisterHall()
        {
            On<GetNickIfUpdateRequest>(MsgType.GETNICKIFUPDATEREQUEST, (s, req) =>
            {
                // The first change is free, later ones cost coins.
                Account a = Who(s, req.uin);
                s.Send(MsgType.GETNICKIFUPDATERESPONE, new GetNickIfUpdateRespone { number = a != null && a.NickChanges > 0 ? State.NickChangeCost : 0 });
            });

            On<UpdateAcctInfoRequest>(MsgType.UPDATEACCTINFOREQUEST, (s, req) => UpdateAcctInfo(s, req));

            On<protoQueryAcctInfoRequest>(MsgType.QUERY_ACCT_INFO_REQUEST, (s, req) =>
            {
                Account a = State.Find(req.uin) ?? s.Account;
                s.Send(MsgType.QUERY_ACCT_INFO_RESPONSE, new protoQueryAcctInfoResponse { type = req.type, data = req.type == 1 && a != null ? a.Signature : "" });
            });

            On<protoHallUpdateAcctInfoRequest>(MsgType.HALL_UPDATE_ACCT_INFO_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                int result = 0;
                string value = req.value ?? "";
                if (a == null)
                    result = 1;
                else if (req.type == 9)
                {
                    // 9: signature. Over-long text is refused (code 10 shows text 10270003).
                    if (value.Length > 64)
                        result = 10;
                    else
                        lock (State.Lock) a.Signature = value;
                }
                else
                    result = 1;
                s.Send(MsgType.HALL_UPDATE_ACCT_INFO_RESPONSE, new protoHallUpdateAcctInfoResponse { result = result, type = req.type, data = req.data ?? "", value = value });
            });

            On<protoUserTotalOnlineRequest>(MsgType.USER_TOTAL_ONLINE_REQUEST, (s, req) =>
            {
                // Anti-addiction status from the hours online today (JobsAccount.cs).
                SendOnlineStatus(s, Who(s, req.uin));
            });

            On<UserCurrencyRequest>(MsgType.USER_CURRENCY_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                if (a == null)
                    return;
                lock (State.Lock)
                    s.Send(MsgType.USER_CURRENCY_RESPONE, new UserCurrencyRespone { uin = a.Uin, money = a.Diamond, coin = a.Coin, ticket = a.Ticket, trumpet = a.Trumpet });
            });

            On<protoQueryUserInfoRequest>(MsgType.QUERY_USER_INFO_REQUEST, (s, req) =>
            {
                Account a = State.Find(req.uin);
                s.Send(MsgType.QUERY_USER_INFO_RESPONSE, new protoQueryUserInfoResponse
                {
                    uin = req.uin,
                    vip = a != null ? a.Vip : 0,
                    nick = a != null ? a.Nick : "",
                    pic = a != null ? a.Pic : "",
                    signature = a != null ? a.Signature : "",
                });
            });

            On<HallSubmitCustomPicRequest>(MsgType.HALL_SUBMIT_CUSTOM_PIC_REQUEST, (s, req) =>
            {
                // The uploaded picture is taken at once (no review queue): flag 1, then the audit push.
                Account a = s.Account;
                uint flag = a != null && !string.IsNullOrEmpty(req.data) ? 1u : 0u;
                if (flag == 1)
                    lock (State.Lock) a.Pic = req.data;
                s.Send(MsgType.HALL_SUBMIT_CUSTOM_PIC_RESPONE, new HallSubmitCustomPicRespone { flag = flag, data = req.data ?? "" });
                if (flag == 1)
                    s.Send(MsgType.HALL_AUDITING_CUSTOM_PIC_RESPONE, new HallAuditingCustomPicRespone { flag = 0 });
            });

            On<protoHallSubmitIdInfoRequest>(MsgType.HALL_SUBMIT_IDINFO_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                uint result = 0, status = 0;
                string id = req.idNo ?? "";
                int birthYear;
                // The client's codes: 1 already verified, 2 bad ID number, 3 bad name.
                if (a == null || a.IdStatus == 2 || a.IdStatus == 4)
                    result = 1;
                else if (id.Length != 18 || !int.TryParse(id.Substring(6, 4), out birthYear))
                    result = 2;
                else if ((req.name ?? "").Length < 2)
                    result = 3;
                else
                {
                    status = DateTime.Now.Year - birthYear >= 18 ? 2u : 4u;
                    lock (State.Lock)
                    {
                        a.IdNo = id;
                        a.IdName = req.name;
                        a.IdStatus = status;
                    }
                }
                s.Send(MsgType.HALL_SUBMIT_IDINFO_RESPONSE, new protoHallSubmitIdInfoResponse { result = result, status = status });
                // The client keeps the status of the query reply: the new one is sent as that.
                if (result == 0)
                    s.Send(MsgType.HALL_QUERY_IDINFO_RESPONSE, new protoHallQueryIdInfoResponse { idNo = a.IdNo, name = a.IdName, status = a.IdStatus });
            });

            On<protoPackageListRequest>(MsgType.PACKAGE_LIST_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                List<PackageListInfo> list = a != null ? BagList(a, req.getAll == 0 ? req.label : 0) : new List<PackageListInfo>();
                s.Send(MsgType.PACKAGE_LIST_RESPONSE, new protoPackageListResponse { packageList = list });
            });

            On<ReadNewMailRequest>(MsgType.READ_NEWMAIL_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                Mail m = a == null ? null : a.Mails.Find(x => x.Id == req.mail_id);
                if (m != null)
                    lock (State.Lock) m.Read = true;
                s.Send(MsgType.READ_NEWMAIL_RESPONE, new ReadNewMailRespone
                {
                    mail_id = req.mail_id,
                    content = m != null ? m.Content : "",
                    coin = m != null && !m.Received ? m.Coin : 0,
                    ticket = m != null && !m.Received ? m.Ticket : 0,
                    money = m != null && !m.Received ? m.Money : 0,
                    items = "",
                });
            });

            On<ReceiveMailRewardRequest>(MsgType.RECEIVE_MAIL_REWARD_REQUEST, (s, req) =>
            {
                Account a = Who(s, req.uin);
                Mail m = a == null ? null : a.Mails.Find(x => x.Id == req.mail_id);
                // As MailManager reads it: 1 taken, 0 a mail without reward (marked done), -1 no such mail or taken before.
                int result = -1;
                uint coin = 0, ticket = 0, money = 0;
                if (m != null && !m.Received)
                {
                    lock (State.Lock)
                    {
                        m.Received = true;
                        coin = m.Coin; ticket = m.Ticket; money = m.Money;
                        a.Coin += coin; a.Ticket += ticket; a.Diamond += money;
                    }
                    result = (coin | ticket | money) != 0 ? 1 : 0;
                }
                s.Send(MsgType.RECEIVE_MAIL_REWARD_RESPONE, new ReceiveMailRewardRespone { result = result, coin = coin, ticket = ticket, money = money, items = "" });
                if (result == 1)
                    SendCurrency(s, a);
            });

            On<protoWealthRankRequestV2>(MsgType.WEALTH_RANK_REQUEST_V2, (s, req) =>
            {
                // Type 1: the coin ranking; the special entry carries the asker's own rank (nick),
                // coins (wealth), refresh time (uin) and the number of places shown (vip).
                List<WealthRankInfo> normal = new List<WealthRankInfo>();
                List<WealthRankInfo> special = new List<WealthRankInfo>();
                lock (State.Lock)
                {
                    List<Account> all = new List<Account>(State.Accounts.Values);
                    all.Sort((x, y) => y.Coin != x.Coin ? y.Coin.CompareTo(x.Coin) : x.Uin.CompareTo(y.Uin));
                    for (int i = 0; i < all.Count && i < 50; i++)
                        normal.Add(new WealthRankInfo { uin = all[i].Uin, nick = all[i].Nick ?? "", pic = all[i].Pic ?? "", wealth = all[i].Coin, vip = all[i].Vip, signature = all[i].Signature ?? "" });
                    Account me = s.Account ?? State.Find(req.uin);
                    if (me != null)
                    {
                        int rank = all.IndexOf(me) + 1;
                        special.Add(new WealthRankInfo { uin = (uint)DateTimeOffset.Now.ToUnixTimeSeconds(), nick = rank.ToString(), pic = "", wealth = me.Coin, vip = (uint)normal.Count, signature = "" });
                    }
                }
                s.Send(MsgType.WEALTH_RANK_RESPONSE_V2, new protoWealthRankResponseV2 { type = (int)req.type, normalList = normal, specialList = special });
            });

            On<RoomListRequest>(MsgType.ROOMLISTREQUEST, (s, req) =>
            {
                List<RoomListData> rooms = new List<RoomListData>();
                int online;
                lock (_sessions) online = _sessions.FindAll(x => x.IsGame && x.Account != null).Count;
                lock (State.Lock)
                {
                    if (req.area_typeid == State.AreaId)
                    {
                        foreach (Room r in State.Rooms)
                            rooms.Add(new RoomListData
                            {
                                room_id = r.Id, room_name = r.Name ?? "", room_flag = r.Flag, online_numbers = (uint)online,
                                mincoin = r.MinCoin, gunlist = "", chage_count = r.MaxCoin, maxchage_count = r.MaxCoin,
                                openflag = 1, endtime = "", nexttime = "",
                            });
                    }
                }
                s.Send(MsgType.ROOMLISTRESPONE, new RoomListRespone { area_typeid = req.area_typeid, room_data = rooms });
            });

            On<protoVerifyCodeRequestV2>(MsgType.VERIFY_CODE_REQUEST_V2, (s, req) =>
            {
                // The code is "sent" by keeping it in State.VerifyCodes (a test reads it there).
                string phone = req.msisdn ?? "";
                int result = 0;
                if (phone.Length != 11 || phone[0] != '1')
                    result = -2;
                else
                {
                    string code = State.NewCode();
                    lock (State.Lock) State.VerifyCodes[phone] = code;
                    Write("verify code for " + phone + ": " + code);
                }
                s.Send(MsgType.VERIFY_CODE_RESPONSE_V2, new protoVerifyCodeResponseV2 { result = result, type = req.type });
            });

            On<protoRegisterRequest>(MsgType.REGISTER_REQUEST, (s, req) =>
            {
                string phone = req.msisdn ?? "";
                uint result = 0;
                uint uin = 0;
                string nick = "";
                if (State.FindByMobile(phone) != null)
                    result = 6;
                else if (!TakeCode(phone, req.verifyCode.ToString()))
                    result = 1;
                else
                {
                    Account a = State.Create(2, phone, req.deviceId);
                    lock (State.Lock)
                    {
                        a.Mobile = phone;
                        a.PasswdMd5 = State.PasswdMd5Of(phone, req.password);
                    }
                    uin = a.Uin;
                    nick = a.Nick;
                }
                s.Send(MsgType.REGISTER_RESPONSE, new protoRegisterResponse { result = result, note = "", uin = uin, nick = nick });
            });

            On<ResetPasswdNewRequest>(MsgType.RESET_PASSWD_NEW_REQUEST, (s, req) =>
            {
                // -2: no account has this phone bound (the client's PhoneNumUnBinded); 1: wrong code.
                Account a = State.FindByMobile(req.msisdn ?? "");
                int result = 0;
                if (a == null)
                    result = -2;
                else if (!TakeCode(req.msisdn, req.verify_code))
                    result = 1;
                else
                    lock (State.Lock) a.PasswdMd5 = req.new_passwd ?? "";
                s.Send(MsgType.RESET_PASSWD_NEW_RESPONE, new ResetPasswdNewRespone { result = result });
            });
        }

        bool TakeCode(string phone, string code)
        {
            lock (State.Lock)
            {
                string want;
                if (string.IsNullOrEmpty(phone) || !State.VerifyCodes.TryGetValue(phone, out want) || want != code)
                    return false;
                State.VerifyCodes.Remove(phone);
                return true;
            }
        }

        void SendCurrency(Session s, Account a)
        {
            lock (State.Lock)
                s.Send(MsgType.USER_CURRENCY_RESPONE, new UserCurrencyRespone { uin = a.Uin, money = a.Diamond, coin = a.Coin, ticket = a.Ticket, trumpet = a.Trumpet });
        }

        /// <summary>
        /// UpdateAcctInfo: 8 (new nickname, answered as type 1 since that is what the client applies),
        /// 2 password, 3 bind phone ("code|md5"), 5 system head. flag 1 is success, else the failure code.
        /// </summary>
        void UpdateAcctInfo(Session s, UpdateAcctInfoRequest req)
        {
            Account a = Who(s, req.uin);
            uint flag = 1;
            uint type = req.type;
            string data = req.data ?? "";
            string value = req.value ?? "";
            if (a == null)
            {
                s.Send(MsgType.UPDATEACCTINFORESPONE, new UpdateAcctInfoRespone { flag = 9, type = type });
                return;
            }
            bool currency = false;
            lock (State.Lock)
            {
                switch (type)
                {
                    case 1:
                    case 8:
                        type = 1;
                        if (data.Trim().Length == 0)
                            flag = 11;
                        else if (data.Length > 16)
                            flag = 10;
                        else if (data != a.Nick && State.Accounts.Values.Any(x => x.Nick == data))
                            flag = 2;
                        else
                        {
                            uint cost = a.NickChanges > 0 ? State.NickChangeCost : 0;
                            if (a.Coin < cost)
                                flag = 12;
                            else
                            {
                                a.Coin -= cost;
                                a.Nick = data;
                                a.NickChanges++;
                                currency = cost > 0;
                            }
                        }
                        break;
                    case 2:
                        // Bound accounts send MD5 forms; others the plain passwords.
                        {
                            string oldForm = a.Mobile.Length > 0 ? data : State.PasswdMd5Of(a.Mobile, data);
                            string newForm = a.Mobile.Length > 0 ? value : State.PasswdMd5Of(a.Mobile, value);
                            if (a.PasswdMd5.Length > 0 && a.PasswdMd5 != oldForm)
                                flag = 4;
                            else
                                a.PasswdMd5 = newForm;
                        }
                        break;
                    case 3:
                        {
                            int bar = value.IndexOf('|');
                            string code = bar >= 0 ? value.Substring(0, bar) : value;
                            string pwd = bar >= 0 ? value.Substring(bar + 1) : "";
                            string want;
                            if (!State.VerifyCodes.TryGetValue(data, out want) || want != code)
                                flag = 5;
                            else if (State.Accounts.Values.Any(x => x != a && x.Mobile == data))
                                flag = 6;
                            else
                            {
                                State.VerifyCodes.Remove(data);
                                a.Mobile = data;
                                if (pwd.Length > 0)
                                    a.PasswdMd5 = pwd;
                                if (a.AccountType == 1)
                                {
                                    a.AccountType = 2;
                                    a.Name = data;
                                }
                            }
                        }
                        break;
                    case 5:
                        if (data.Length == 0)
                            flag = 8;
                        else
                            a.Pic = data;
                        break;
                    default:
                        flag = 9;
                        break;
                }
            }
            s.Send(MsgType.UPDATEACCTINFORESPONE, new UpdateAcctInfoRespone { flag = flag, type = type });
            if (currency)
                SendCurrency(s, a);
        }
        #endregion
    }
}
