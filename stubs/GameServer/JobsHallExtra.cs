// Stand-in for the game's servers: the hall's extra jobs — the feedback paths of the mall server
// (/bs/v1/suggestfeedback/*), the "more games" list and entry (/v1/third/queryextragamelist,
// enterextragamepre, enterextragame) and the H5 fishing entry (/v1/third/query_fishing_condition,
// enter_fishing), with the switches that show their hall entries. Answers come from State.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStub
{
    public sealed class Suggestion
    {
        public string Date = "";
        public string Content = "";
        /// <summary>SuggestState: 0 untreated, 1 accepted, 2 ignored.</summary>
        public int IsAccept;
    }

    /// <summary>One entry of the "more games" list (ExtraGameManager reads these fields).</summary>
    public sealed class ExtraGame
    {
        public int Id;
        /// <summary>GameTypeEnum: 0 operating activity, 1 H5, 2 other app function.</summary>
        public int Type;
        public int Pos;
        public int Name;
        public string Funptr = "";
        /// <summary>Switch id that shows the tile.</summary>
        public uint Switch;
        public int IsOpen = 1;
        /// <summary>Page of an H5 game, under the web server's own address.</summary>
        public string Page = "";
        public uint ConditionCoin;
        public uint ConditionLevel;
        public uint ConditionVip;
    }

    public sealed partial class State
    {
        /// <summary>Switches of the hall entries: SERVICE_BUTTON, SUGGEST, MORE_GAME, FISHING (H5 fishing), MINESWEEPER.</summary>
        public static readonly uint[] HallExtraSwitches = { 4500, 9000011, 9000020, 9000005, 9000016 };

        /// <summary>Suggestions one account may send a day.</summary>
        public uint SuggestPerDay = 5;
        /// <summary>Suggestions by uin, oldest first.</summary>
        public Dictionary<uint, List<Suggestion>> Suggestions = new Dictionary<uint, List<Suggestion>>();

        public List<ExtraGame> ExtraGames = new List<ExtraGame>
        {
            new ExtraGame { Id = 10001, Type = 1, Pos = 1, Name = 10270001, Switch = 9000005, Page = "/h5/fishing.html", ConditionCoin = 1000 },
            new ExtraGame { Id = 20, Type = 0, Pos = 2, Name = 10270002, Switch = 9000016, Funptr = "200|MinesweeperWindow" },
        };

        /// <summary>Coins the H5 fishing game asks the player to hold (limit type 2 = CurrencyType.Coin).</summary>
        public uint FishingLimitCoin = 1000;

        public uint SuggestedToday(uint uin)
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            lock (Lock)
                return Suggestions.TryGetValue(uin, out List<Suggestion> list) ? (uint)list.Count(x => x.Date.StartsWith(today)) : 0;
        }
    }

    public sealed partial class GameServer
    {
        partial void RegisterHallExtra()
        {
            lock (State.Lock)
                foreach (uint sw in State.HallExtraSwitches)
                    State.Switches.TryAdd(sw, 1);
        }
    }

    internal sealed partial class Http
    {
        partial void AnswerHallExtra(string path, Dictionary<string, string> q, byte[] posted, ref object answer)
        {
            Account a = User(q);
            switch (path)
            {
                case "/bs/v1/suggestfeedback/getnumber":
                    answer = new Dictionary<string, object> { { "already", a != null ? State.SuggestedToday(a.Uin) : 0 }, { "total", State.SuggestPerDay } };
                    break;
                case "/bs/v1/suggestfeedback/submit":
                    {
                        q.TryGetValue("content", out string content);
                        content = (content ?? "").Trim();
                        int code = 0;
                        if (a == null)
                            code = 1;
                        else if (content.Length == 0)
                            code = 2;
                        else if (State.SuggestedToday(a.Uin) >= State.SuggestPerDay)
                            code = 3;
                        else
                            lock (State.Lock)
                            {
                                if (!State.Suggestions.TryGetValue(a.Uin, out List<Suggestion> list))
                                    State.Suggestions[a.Uin] = list = new List<Suggestion>();
                                list.Add(new Suggestion { Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Content = content });
                            }
                        answer = new Dictionary<string, object> { { "code", code }, { "msg", code == 0 ? "ok" : "refused" } };
                        break;
                    }
                case "/bs/v1/suggestfeedback/history":
                    {
                        List<object> history = new List<object>();
                        lock (State.Lock)
                            if (a != null && State.Suggestions.TryGetValue(a.Uin, out List<Suggestion> list))
                                foreach (Suggestion s in Enumerable.Reverse(list))
                                    history.Add(new Dictionary<string, object> { { "date", s.Date }, { "content", s.Content }, { "isaccept", s.IsAccept } });
                        answer = new Dictionary<string, object> { { "code", 0 }, { "history", history } };
                        break;
                    }
                case "/v1/third/queryextragamelist":
                    {
                        List<object> list = new List<object>();
                        lock (State.Lock)
                            foreach (ExtraGame g in State.ExtraGames.OrderBy(x => x.Pos))
                                list.Add(new Dictionary<string, object>
                                {
                                    { "game_pos", g.Pos }, { "game_id", g.Id }, { "game_icon", "" }, { "game_name", g.Name }, { "game_slogan", 0 },
                                    { "game_tag", "" }, { "game_notice", 0 }, { "game_funptr", g.Funptr }, { "game_type", g.Type },
                                    { "game_switch", g.Switch }, { "game_isopen", g.IsOpen }, { "condition_coin", g.ConditionCoin },
                                    { "condition_money", 0 }, { "condition_ticket", 0 }, { "condition_level", g.ConditionLevel },
                                    { "condition_vip", g.ConditionVip }, { "cost_coin", 0 }, { "cost_money", 0 }, { "cost_ticket", 0 },
                                });
                        answer = new Dictionary<string, object> { { "code", 0 }, { "list", list } };
                        break;
                    }
                case "/v1/third/enterextragamepre":
                    {
                        // Nothing is charged to enter, so no pay notice is asked for.
                        ExtraGame g = ExtraGameOf(q);
                        answer = new Dictionary<string, object> { { "code", g != null ? 0 : 106 }, { "pay", 0 } };
                        break;
                    }
                case "/v1/third/enterextragame":
                    {
                        // ErrorCode: 105 not online, 106 system error, 102 coins, 110 level, 109 vip.
                        ExtraGame g = ExtraGameOf(q);
                        int code = 0;
                        lock (State.Lock)
                        {
                            if (a == null)
                                code = 105;
                            else if (g == null || g.Page.Length == 0 || g.IsOpen == 0)
                                code = 106;
                            else if (a.Coin < g.ConditionCoin)
                                code = 102;
                            else if (a.Level < g.ConditionLevel)
                                code = 110;
                            else if (a.Vip < g.ConditionVip)
                                code = 109;
                        }
                        answer = new Dictionary<string, object> { { "code", code }, { "url", code == 0 ? "http://127.0.0.1:" + _port + g.Page : "" }, { "msg", "" } };
                        break;
                    }
                case "/v1/third/query_fishing_condition":
                    answer = new Dictionary<string, object>
                    {
                        { "code", "0" }, { "pay", 1 }, { "cost", new List<object>() },
                        { "limit", new List<object> { new Dictionary<string, object> { { "type", 2 }, { "value", State.FishingLimitCoin } } } },
                        { "prompt", "Fishing#needs " + State.FishingLimitCoin + " coins" },
                    };
                    break;
                case "/v1/third/enter_fishing":
                    {
                        bool ok = a != null && a.Coin >= State.FishingLimitCoin;
                        answer = new Dictionary<string, object>
                        {
                            { "code", ok ? "0" : "102" }, { "url", ok ? "http://127.0.0.1:" + _port + "/h5/fishing.html?uin=" + a.Uin : "" },
                            { "msg", ok ? "" : "not enough coins" },
                        };
                        break;
                    }
            }
        }

        ExtraGame ExtraGameOf(Dictionary<string, string> q)
        {
            q.TryGetValue("game_id", out string id);
            lock (State.Lock)
                return State.ExtraGames.FirstOrDefault(g => g.Id.ToString() == id);
        }
    }
}
