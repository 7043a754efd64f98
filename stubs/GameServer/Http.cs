// Stand-in for the game's servers: the web (HTTP) paths of the mall, recharge, account, upload,
// track-event and share-picture servers (URLDefine, URLManager), on 127.0.0.1 with HttpListener.
// Answers come from State; payment paths answer "not paid".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServerStub
{
    internal sealed partial class Http
    {
        readonly GameServer _server;
        HttpListener _listener;
        int _port;
        int _nextOrder = 1;
        /// <summary>Uploaded head pictures: file name → bytes, served back under /head/.</summary>
        readonly Dictionary<string, byte[]> _heads = new Dictionary<string, byte[]>();
        /// <summary>The share picture, served under /share/: a PNG of one white pixel.</summary>
        static readonly byte[] SharePicture = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg==");

        public Http(GameServer server)
        {
            _server = server;
        }

        State State { get { return _server.State; } }

        /// <summary>Starts on the port (0 picks a free one) and returns the port.</summary>
        public int Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            _port = port;
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            Thread t = new Thread(Loop) { IsBackground = true, Name = "server-http" };
            t.Start();
            return port;
        }

        public void Stop()
        {
            try { _listener?.Stop(); _listener?.Close(); } catch (Exception) { }
        }

        void Loop()
        {
            while (_listener != null && _listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            int status = 200;
            byte[] body;
            string type = "application/json; charset=utf-8";
            try
            {
                Dictionary<string, string> q = new Dictionary<string, string>();
                foreach (string k in ctx.Request.QueryString.AllKeys)
                    if (k != null)
                        q[k] = ctx.Request.QueryString[k] ?? "";
                byte[] posted = new byte[0];
                if (ctx.Request.HasEntityBody)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        ctx.Request.InputStream.CopyTo(ms);
                        posted = ms.ToArray();
                    }
                    // A form post carries its fields in the body.
                    if ((ctx.Request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded"))
                        foreach (string pair in Encoding.UTF8.GetString(posted).Split('&'))
                        {
                            int eq = pair.IndexOf('=');
                            if (eq > 0)
                                q[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
                        }
                }
                _server.Write("http " + ctx.Request.HttpMethod + " " + path);
                object answer;
                if (path.StartsWith("/head/"))
                {
                    byte[] pic;
                    lock (_heads) _heads.TryGetValue(path.Substring(6), out pic);
                    if (pic == null) { status = 404; body = new byte[0]; }
                    else { body = pic; type = "image/png"; }
                    Reply(ctx, status, type, body);
                    return;
                }
                if (path.StartsWith("/share/"))
                {
                    Reply(ctx, status, "image/png", SharePicture);
                    return;
                }
                answer = Answer(path, q, posted);
                if (answer == null)
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("{\"code\":\"404\",\"msg\":\"unknown path\"}");
                }
                else
                    body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
            }
            catch (Exception e)
            {
                _server.Write("http " + path + " failed: " + e.Message);
                status = 500;
                body = Encoding.UTF8.GetBytes("{\"code\":\"500\"}");
            }
            Reply(ctx, status, type, body);
        }

        static void Reply(HttpListenerContext ctx, int status, string type, byte[] body)
        {
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.OutputStream.Close();
            }
            catch (Exception) { }
        }

        Account User(Dictionary<string, string> q)
        {
            uint uin;
            string s;
            return q.TryGetValue("uin", out s) && uint.TryParse(s, out uin) ? State.Find(uin) : null;
        }

        object Answer(string path, Dictionary<string, string> q, byte[] posted)
        {
            string p = path.ToLowerInvariant();
            switch (p)
            {
                case "/fish/recharge_item.aspx":
                    return RechargeItems(q);
                case "/payorder.aspx":
                    {
                        // The order is made and stays unpaid: payment is the pay SDK's, which answers "not paid".
                        int id = Interlocked.Increment(ref _nextOrder);
                        string rid;
                        q.TryGetValue("rechargeid", out rid);
                        return new Dictionary<string, object> { { "Result", "0" }, { "orderid", "L" + DateTime.Now.ToString("yyyyMMddHHmmss") + id }, { "extend", new Dictionary<string, object>() }, { "Wareid", rid ?? "" } };
                    }
                case "/applepay.aspx":
                    return new Dictionary<string, object> { { "Result", "1" }, { "msg", "not paid" } };
                case "/v1/operate/common":
                    return new Dictionary<string, object> { { "code", 0 } };
                case "/binhe/queryaccount.aspx":
                case "/evnonor/queryaccount.aspx":
                    {
                        string phone;
                        q.TryGetValue("msisdn", out phone);
                        if (string.IsNullOrEmpty(phone)) q.TryGetValue("phone", out phone);
                        List<object> list = new List<object>();
                        lock (State.Lock)
                            foreach (Account a in State.Accounts.Values.Where(x => x.Mobile.Length > 0 && x.Mobile == phone))
                                list.Add(new Dictionary<string, object> { { "uin", a.Uin }, { "nick", a.Nick }, { "source", a.Source }, { "channel", a.Channel } });
                        return new Dictionary<string, object> { { "code", "0" }, { "result", 0 }, { "list", list } };
                    }
                case "/fish/recharge_fund_list":
                    return RechargeFundList(q);
                case "/fish/receive_fund":
                    return ReceiveFund(q);
            }
            if (p.StartsWith("/upload") || p == "/")
            {
                // Head picture upload: raw bytes posted with ?uin&filename&time&sign.
                if (posted.Length == 0)
                    return new Dictionary<string, object> { { "code", "1" }, { "msg", "empty" } };
                string name;
                q.TryGetValue("filename", out name);
                name = Path.GetFileName(string.IsNullOrEmpty(name) ? "head.png" : name);
                Account a = User(q);
                string file = (a != null ? a.Uin.ToString() : "0") + "_" + name;
                lock (_heads) _heads[file] = posted;
                return new Dictionary<string, object> { { "code", "0" }, { "url", "http://127.0.0.1:" + _port + "/head/" + file } };
            }
            object more = null;
            if (more == null) AnswerLoginJobs(p, q, posted, ref more);
            if (more == null) AnswerAccount(p, q, posted, ref more);
            if (more == null) AnswerHallMisc(p, q, posted, ref more);
            if (more == null) AnswerBag(p, q, posted, ref more);
            if (more == null) AnswerShop(p, q, posted, ref more);
            if (more == null) AnswerActivities(p, q, posted, ref more);
            if (more == null) AnswerHallExtra(p, q, posted, ref more);
            if (more == null) AnswerGame(p, q, posted, ref more);
            if (more == null) AnswerGameSkills(p, q, posted, ref more);
            return more;
        }

        // Each group of jobs answers its web paths in a file of its own (Jobs<Group>.cs).
        partial void AnswerLoginJobs(string path, Dictionary<string, string> q, byte[] posted, ref object answer);
        partial void AnswerAccount(string path, Dictionary<string, string> q, byte[] posted, ref object answer);
        partial void AnswerHallMisc(string path, Dictionary<string, string> q, byte[] posted, ref object answer);
        partial void AnswerBag(string path, Dictionary<string, string> q, byte[] posted, ref object answer);
        partial void AnswerShop(string path, Dictionary<string, string> q, byte[] posted, ref object answer);
        partial void AnswerActivities(string path, Dictionary<string, string> q, byte[] posted, ref object answer);
        partial void AnswerHallExtra(string path, Dictionary<string, string> q, byte[] posted, ref object answer);
        partial void AnswerGame(string path, Dictionary<string, string> q, byte[] posted, ref object answer);
        partial void AnswerGameSkills(string path, Dictionary<string, string> q, byte[] posted, ref object answer);


        /// <summary>The price list of one recharge type, with an md5 of its content so the client can cache it.</summary>
        object RechargeItems(Dictionary<string, string> q)
        {
            int type;
            string s;
            q.TryGetValue("item_type", out s);
            int.TryParse(s, out type);
            Account a = User(q);
            List<object> items = new List<object>();
            lock (State.Lock)
            {
                foreach (RechargeOffer o in State.RechargeOffers)
                {
                    if (type != 0 && o.Type != type)
                        continue;
                    items.Add(new Dictionary<string, object>
                    {
                        { "type", o.Type }, { "recharge_id", o.Id }, { "name", o.Name }, { "name_key", 0 }, { "pos", o.Id },
                        { "icon", "" }, { "label", 0 }, { "rmb", o.Rmb }, { "money", o.Money }, { "gift_daily", o.GiftDaily }, { "vip", o.Vip },
                        { "gift_extra", o.GiftExtra }, { "discount", o.Discount }, { "buy_num", o.BuyNum }, { "Field1", "" }, { "Field2", "" }, { "Field3", "" },
                        { "Field2_Key", 0 }, { "bought_num", a != null && o.Bought.TryGetValue(a.Uin, out int n) ? n : 0 }, { "item_typeid", 0 }, { "rmb_worth", o.Rmb }, { "unit_price", o.Rmb },
                    });
                }
            }
            string md5 = State.Md5(JsonSerializer.Serialize(items));
            string sent;
            q.TryGetValue("md5", out sent);
            Dictionary<string, object> root = new Dictionary<string, object> { { "result", 0 }, { "md5", md5 }, { "discount", "" } };
            if (sent != md5)
                root["itemlist"] = items;
            else
                root["itemlist"] = new List<object>();
            return root;
        }
    }
}
