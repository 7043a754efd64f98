/*
 * Fetches a list of extra games from the server over HTTP GET, turns each entry into an
 * ExtraGameInfo with condition and cost currency lists, and broadcasts the list through
 * EventSystem. Entering a game takes two requests: EnterExtraGamePre stores the chosen game in
 * _info and asks whether payment applies. When it does, a notice with OK and Cancel buttons
 * appears, and OK runs OnConfirm to check every cost and condition before EnterExtraGame is
 * called. Otherwise EnterExtraGame is called straight away. A successful enter reply carries a URL
 * that ShowH5Game extends with flags and passes to FuncJumpManager, so EnterExtraGamePre must run
 * first to set _info.
 */
using System.Collections.Generic;
using LitJson;
using QWData;
using UnityEngine;
using static QWLib.Utility;
using ValbeRo;

namespace QWLib
{
    public class ExtraGameManager : MonoManagerBase<ExtraGameManager , IExtraGameManager> , IExtraGameManager
    {
        /// <summary>
        /// Game chosen by the most recent EnterExtraGamePre; it is read by the pay notice,
        /// OnConfirm, OpenFishingGame and ShowH5Game. A newer EnterExtraGamePre overwrites it, so
        /// replies to an older request then act on the newer game.
        /// </summary>
        ExtraGameInfo _info;




        /// <summary>
        /// 向服务器请求游戏列表
        /// </summary>
        public void GetExtraGameList()
        {
            HttpGetMode _param = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetExtraGameListUrl(), string.Empty);
            _param.AddCommonParam();        // 添加用户静态数据
            string _url = _param.GetUrl();
            // The reply is handled by OnGetExtraGameListCallback, which is the only place the list
            // is turned into data.
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(_url, 10, OnGetExtraGameListCallback);
        }
        /// <summary>
        /// 得到游戏列表回调
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="result"></param>
        private void OnGetExtraGameListCallback(HttpResult ret, string result)
        {
            // Every failure below shows the same generic message 2071 after hiding the wait
            // window, and no list event is sent. This covers a transport error, an empty body,
            // unparsable JSON, a non-success code, and a missing or non-array "list".
            if (ret != HttpResult.Succ)
            {
                string msg = LanguageManager.getValueEx(2071);
                WaitWindow.Instance.hide();
                MessageNotify.Instance.showMessageNotify(msg);
                return;
            }
            if (result.IsNullOrEmpty())
            {
                string msg = LanguageManager.getValueEx(2071);
                WaitWindow.Instance.hide();
                MessageNotify.Instance.showMessageNotify(msg);
                return;
            }

            JsonData json = LitJson.JsonExtension.ToJsonData(result);
            if (json == null)
            {
                string msg = LanguageManager.getValueEx(2071);
                WaitWindow.Instance.hide();
                MessageNotify.Instance.showMessageNotify(msg);
                return;
            }
            int _code = LitJson.JsonExtension.GetInt(json, "code");
            if (!ErrorCodeDefine.SUCCESS_CODE.Equals(_code))
            {
                string msg = LanguageManager.getValueEx(2071);
                WaitWindow.Instance.hide();
                MessageNotify.Instance.showMessageNotify(msg);
                return;
            }

            JsonData list = LitJson.JsonExtension.GetJsonData(json, "list");
            if (list.IsNullOrDestroyed() || !list.IsArray)
            {
                string msg = LanguageManager.getValueEx(2071);
                WaitWindow.Instance.hide();
                MessageNotify.Instance.showMessageNotify(msg);
                return;
            }
            // An empty "list" array still produces an event, carrying an empty list.
            List<ExtraGameInfo> _gameList = new List<ExtraGameInfo>();
            for (int i = 0; i < list.Count; i++)
            {
                ExtraGameInfo info = new ExtraGameInfo();
                info.GamePos = LitJson.JsonExtension.GetInt(list[i], "game_pos");
                info.GameId = LitJson.JsonExtension.GetInt(list[i], "game_id");
                info.GameIcon = LitJson.JsonExtension.GetString(list[i], "game_icon");
                // game_name, game_slogan and game_notice are read as ints, not strings. GameNotice
                // is later passed to LanguageManager.getValue to fetch the pay notice text.
                info.GameName = LitJson.JsonExtension.GetInt(list[i], "game_name");
                info.GameSlogan = LitJson.JsonExtension.GetInt(list[i], "game_slogan");
                info.GameTag = LitJson.JsonExtension.GetString(list[i], "game_tag");
                info.GameNotice = LitJson.JsonExtension.GetInt(list[i], "game_notice");
                info.GameFunptr = LitJson.JsonExtension.GetString(list[i], "game_funptr");
                // GetEnumValue receives GameTypeEnum.Unknow as its fallback for the raw game_type
                // number.
                info.GameType = LitJson.JsonExtension.GetInt(list[i], "game_type").GetEnumValue(GameTypeEnum.Unknow);
                info.GameSwitch = LitJson.JsonExtension.GetInt(list[i], "game_switch");
                info.IsOpen = LitJson.JsonExtension.GetInt(list[i], "game_isopen");

                //Condition
                CurrencyData _conditionCoin = new CurrencyData();
                // ConditionList always gets three entries in the order Gold, RMB, Gem, taken from
                // condition_coin, condition_money and condition_ticket. Level and VIP stay
                // separate ints, so OnConfirm's list loop does not check them.
                _conditionCoin.currency = Currency.Gold;
                _conditionCoin.num = LitJson.JsonExtension.GetInt(list[i], "condition_coin");
                info.ConditionList.Add(_conditionCoin);

                CurrencyData _conditionMoney = new CurrencyData();
                _conditionMoney.currency = Currency.RMB;
                _conditionMoney.num = LitJson.JsonExtension.GetInt(list[i], "condition_money");
                info.ConditionList.Add(_conditionMoney);

                CurrencyData _conditionTicket = new CurrencyData();
                _conditionTicket.currency = Currency.Gem;
                _conditionTicket.num = LitJson.JsonExtension.GetInt(list[i], "condition_ticket");
                info.ConditionList.Add(_conditionTicket);

                info.ConditionLevel = LitJson.JsonExtension.GetInt(list[i], "condition_level");
                info.ConditionVip = LitJson.JsonExtension.GetInt(list[i], "condition_vip");

                //Cost
                CurrencyData _costCoin = new CurrencyData();
                // CostList mirrors ConditionList: Gold from cost_coin, RMB from cost_money, Gem
                // from cost_ticket, in that order.
                _costCoin.currency = Currency.Gold;
                _costCoin.num = LitJson.JsonExtension.GetInt(list[i], "cost_coin");
                info.CostList.Add(_costCoin);

                CurrencyData _costMoney = new CurrencyData();
                _costMoney.currency = Currency.RMB;
                _costMoney.num = LitJson.JsonExtension.GetInt(list[i], "cost_money");
                info.CostList.Add(_costMoney);

                CurrencyData _costTicket = new CurrencyData();
                _costTicket.currency = Currency.Gem;
                _costTicket.num = LitJson.JsonExtension.GetInt(list[i], "cost_ticket");
                info.CostList.Add(_costTicket);

                _gameList.Add(info);
            }

            // Listeners of RecvExtraGameList receive the new List<ExtraGameInfo> as the event
            // argument.
            EventSystem.SendEvent(Event_ExtraGame.RecvExtraGameList, _gameList);
        }





        /// <summary>
        /// 向服务器请求进入游戏
        /// </summary>
        public void EnterExtraGame(int gameId)
        {
            HttpGetMode _param = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.EnterExtraGameUrl(), string.Empty);
            _param.AddCommonParam();        // 添加用户静态数据
            // game_id is sent as its decimal string, for example 7 becomes "7".
            _param.AddParam("game_id", gameId + string.Empty);
            string url = _param.GetUrl();
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10, OnEnterExtraGameCallback);
        }

        /// <summary>
        /// 得到玩游戏回调
        /// </summary>
        private void OnEnterExtraGameCallback(HttpResult ret, string result)
        {
            // 如果请求数据失败，显示错误提示
            if (ret != HttpResult.Succ)
            {
                string msg = LanguageManager.getValueEx(2071);
                WaitWindow.Instance.hide();
                MessageNotify.Instance.showMessageNotify(msg);
                return;
            }
            
            // An empty body skips this block and ends at the generic 2071 message at the bottom.
            if (!result.IsNullOrEmpty())
            {
                JsonData json = LitJson.JsonExtension.ToJsonData(result);
                if (json == null)
                {
                    string msg = LanguageManager.getValueEx(2071);
                    WaitWindow.Instance.hide();
                    MessageNotify.Instance.showMessageNotify(msg);
                    return;
                }
                //返回CODE
                int code = LitJson.JsonExtension.GetInt(json, "code");
                // A non-success code is cast to ErrorCode and mapped to a localized message. Codes
                // not listed fall to the default, which uses the same text as SystemError.
                if (!ErrorCodeDefine.SUCCESS_CODE.Equals(code))
                {
                    WaitWindow.Instance.hide();
                    string msg = "";
                    ErrorCode _errorCode = (ErrorCode)code;
                    switch (_errorCode)
                    {
                        case ErrorCode.SignError:
                            msg = LanguageManager.getValueEx(10270013);
                            break;
                        case ErrorCode.SystemError:
                            msg = LanguageManager.getValueEx(10270014);
                            break;
                        case ErrorCode.TokenInvalid:
                            msg = LanguageManager.getValueEx(10270012);
                            break;
                        case ErrorCode.UserNotOnline:
                            msg = LanguageManager.getValueEx(2125);
                            break;
                        case ErrorCode.TicketNotEnough:
                            msg = LanguageManager.getValueEx(998903);
                            break;
                        case ErrorCode.CoinNotEnough:
                            msg = LanguageManager.getValueEx(2053);
                            break;
                        case ErrorCode.GemNotEnough:
                            msg = LanguageManager.getValueEx(2054);
                            break;
                        case ErrorCode.VipNotEnough:
                            msg = LanguageManager.getValueEx(2057);
                            break;
                        case ErrorCode.LevelNotEnough:
                            msg = LanguageManager.getValueEx(2056);
                            break;
                        default:
                            msg = LanguageManager.getValueEx(10270014);
                            break;
                    }

                    MessageNotify.Instance.showMessageNotify(msg);
                    return;
                }
                // Only a non-empty URL starting with "http" opens the game, and that path returns
                // without hiding the wait window. A missing or other URL falls through to the
                // generic message.
                string url = LitJson.JsonExtension.GetString(json, "url");
                if (!url.IsNullOrEmpty())
                {
                    if (url.StartsWith("http"))
                    {
                        ShowH5Game(url);
                        return;
                    }
                }
            }
            WaitWindow.Instance.hide();
            string message = LanguageManager.getValueEx(2071);
            MessageNotify.Instance.showMessageNotify(message);
        }

        /// <summary>
        /// 显示游戏webview
        /// </summary>
        /// <param name="url"></param>
        private bool ShowH5Game(string url)
        {
             // The URL checks are repeated here, so a false return means the URL was empty or did
             // not start with "http".
             string serverInfo = "";
            if (url.IsNullOrEmpty())
            {
                return false;
            }
            if (!url.StartsWith("http"))
            {
                return false;
            }
            // A URL ending in ".html" has no query string yet, so the flags start with "?"; any
            // other URL gets "&". For example "a.html" becomes
            // "a.html?isUniwebview=true&notchScreen=no".
            if (url.EndsWith(".html"))
            {
                url = url + "?isUniwebview=true&notchScreen=" + (GlobalTool.IsNotchScreen() ? "yes" : "no");
            }
            else
            {
                url = url + "&isUniwebview=true&notchScreen=" + (GlobalTool.IsNotchScreen() ? "yes" : "no");
            }
            // With a non-empty GameFunptr the jump string is GameFunptr + "|" + url, otherwise a
            // fixed "200|H5GameWindow|" prefix is used. For example, "a.html" with no GameFunptr
            // becomes "200|H5GameWindow|a.html?isUniwebview=true&notchScreen=no".
            if (!_info.GameFunptr.IsNullOrEmpty())
            {
                serverInfo = _info.GameFunptr + "|" + url;
            }
            else
            {
                serverInfo = "200|H5GameWindow|" + url;
            }
            ManagerBase<FuncJumpManager, IFuncJumpManager>.Instance.FuncJump(serverInfo);
            return true;
        }



        /// <summary>
        /// 向服务器请求进入游戏之前的数据
        /// </summary>
        public void EnterExtraGamePre(ExtraGameInfo info)
        {
            // _info is set before the request so that the pre callback, the pay notice and
            // OnConfirm all see this game.
            _info = info;
            HttpGetMode _param = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.EnterExtraGamePreUrl(), string.Empty);
            _param.AddCommonParam();        // 添加用户静态数据
            _param.AddParam("game_id", info.GameId + string.Empty);
            string url = _param.GetUrl();
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10, OnEnterExtraGamePreCallback);
        }

        /// <summary>
        /// 得到玩游戏之前的数据回调
        /// </summary>
        private void OnEnterExtraGamePreCallback(HttpResult ret, string result)
        {
            // 如果请求数据失败，直接返回
            if (ret != HttpResult.Succ)
            {
                // Unlike the other callbacks, failures here return silently: no message is shown
                // and the wait window is not hidden.
                return;
            }

            if (!result.IsNullOrEmpty())
            {
                JsonData json = LitJson.JsonExtension.ToJsonData(result);

                if (json == null)
                {
                    return;
                }

                //返回CODE
                int code = LitJson.JsonExtension.GetInt(json, "code");
                if (!ErrorCodeDefine.SUCCESS_CODE.Equals(code))
                {
                    return;
                }

                int pay = LitJson.JsonExtension.GetInt(json, "pay");

                // pay == 1 fetches the localized notice text for GameNotice and shows it through
                // ShowPayNotice. Any other value, including a missing field read as 0, enters the
                // game directly.
                if (pay == 1)
                {
                    LanguageManager.getValue(_info.GameNotice, ShowPayNotice);
                    return;
                }
                else
                {
                    OpenFishingGame();
                }
            }
        }



        /// <summary>
        /// 进入游戏
        /// </summary>
        private void OnConfirm()
        {
            // Costs are checked before conditions, each in Gold, RMB, Gem order. The first
            // currency that is not enough shows its own message and stops, so at most one message
            // appears and the game is not entered.
            for (int i = 0; i < _info.CostList.Count; i++)
            {
                CurrencyData data = _info.CostList[i];
                if (!data.IsEnough())
                {
                    MessageNotify.Instance.showMessageNotify(data.GetNotEnoughMsg());
                    return;
                }
            }
            for (int i = 0; i < _info.ConditionList.Count; i++)
            {
                CurrencyData data = _info.ConditionList[i];
                if (!data.IsEnough())
                {
                    MessageNotify.Instance.showMessageNotify(data.GetNotEnoughMsg());
                    return;
                }
            }

            OpenFishingGame();
        }

        private void OpenFishingGame()
        {
            // Enters the game stored in _info; this is reached from the pre callback when no
            // payment applies, or from OnConfirm.
            EnterExtraGame(_info.GameId);
        }

        /// <summary>
        /// 关闭游戏
        /// </summary>
        private void CloseGameWebView()
        {
            // Closing is done only by broadcasting NotifyCloseH5Game with no payload; whoever
            // shows the H5 view must listen for it.
            EventSystem.SendEvent(Event_UI.NotifyCloseH5Game, null);
        }


        public override void OnConnectFailed(ServInfo serv)
        {
            base.OnConnectFailed(serv);
            Debug.Log("CloseGameWebView onConnectFailed");

            // Only a failed WanGame-type connection closes the game view; other server types just
            // run the base handling.
            if (serv.nType == NetWorkType.WanGame)
            {
                CloseGameWebView();
            }
        }

        public override void OnLogout()
        {
            // The base logout handling runs before the close event, matching the order in
            // OnConnectFailed.
            base.OnLogout();
            Debug.Log("CloseGameWebView onLogout");
            CloseGameWebView();
        }


        void ShowPayNotice(string content)
        {
            // Cancel (text 2012) has no callback and just dismisses the notice, while OK (text
            // 2013) runs OnConfirm to check the currencies before entering.
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), OnConfirm);
            MessageNotify.Instance.showNotify(content, string.Empty, false, true);
        }
    }
}
