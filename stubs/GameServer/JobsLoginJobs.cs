// Stand-in for the game's servers, login jobs: the agreement pages (rule types 3006/3007 of the UI
// dictionary, served as JSON pages) and the WeChat login server (code -> openid, openid -> user).
using System.Collections.Generic;
using FishStructs;

namespace GameServerStub
{
    public sealed partial class State
    {
        /// <summary>Agreement pages by rule type (3006 service, 3007 privacy), one note a page.</summary>
        public Dictionary<uint, List<string>> RulePages = new Dictionary<uint, List<string>>
        {
            { 3006, new List<string> { "Service agreement, part 1: the local server.", "Service agreement, part 2: accounts." } },
            { 3007, new List<string> { "Privacy policy: nothing leaves this machine." } },
        };

        /// <summary>WeChat users the login server knows: openid -> unionid.</summary>
        public Dictionary<string, string> WeChatUsers = new Dictionary<string, string>();
    }

    public sealed partial class GameServer
    {
        /// <summary>The rule pages of State as entries of the UI dictionary reply, each at its web path.</summary>
        void AddRulePages(List<UpdateUiInfo> list)
        {
            lock (State.Lock)
            {
                foreach (KeyValuePair<uint, List<string>> kv in State.RulePages)
                    list.Add(new UpdateUiInfo { type = kv.Key, language = 0, name = "rule", url = "http://127.0.0.1:" + HttpPort + "/rule/" + kv.Key, action = 0, content = "" });
            }
        }
    }

    internal sealed partial class Http
    {
        partial void AnswerLoginJobs(string path, Dictionary<string, string> q, byte[] posted, ref object answer)
        {
            if (path.StartsWith("/rule/"))
            {
                uint type;
                List<string> pages;
                lock (State.Lock)
                {
                    if (!uint.TryParse(path.Substring(6), out type) || !State.RulePages.TryGetValue(type, out pages))
                        return;
                    List<object> list = new List<object>();
                    for (int i = 0; i < pages.Count; i++)
                        list.Add(new Dictionary<string, object> { { "id", i + 1 }, { "note", pages[i] } });
                    answer = list;
                }
                return;
            }
            if (path != "/wechat")
                return;
            string code, openId;
            q.TryGetValue("code", out code);
            q.TryGetValue("openId", out openId);
            lock (State.Lock)
            {
                if (!string.IsNullOrEmpty(code))
                {
                    // The auth code is exchanged for the user's openid; the user is known from then on.
                    string open = "o" + State.Md5("wechat:" + code).Substring(0, 20);
                    if (!State.WeChatUsers.ContainsKey(open))
                        State.WeChatUsers[open] = "u" + State.Md5("union:" + open).Substring(0, 20);
                    answer = new Dictionary<string, object> { { "status", 0 }, { "data", open } };
                }
                else if (!string.IsNullOrEmpty(openId) && State.WeChatUsers.TryGetValue(openId, out string union))
                {
                    answer = new Dictionary<string, object>
                    {
                        { "status", 0 },
                        { "data", new Dictionary<string, object> { { "openid", openId }, { "unionid", union }, { "nickname", "WeChat " + union.Substring(1, 6) }, { "headimgurl", "" } } },
                    };
                }
                else
                {
                    // An openid the server doesn't know (or none): the client must authorise again.
                    answer = new Dictionary<string, object> { { "status", 1 }, { "data", "" } };
                }
            }
        }
    }
}
