/*
 * Turns a jump description into an action: opening one of four kinds of window through
 * WindowManager, quick-joining a game, or showing an address in a browser or web view. The
 * one-string overload splits "type|param1|param2" and maps the numeric type to FuncJumpType. The
 * typed overload splits "param1|param2" instead. Both pass the pieces to the private dispatcher.
 * For window jumps, ParsingParam1 splits param1 on commas into a window name, a creation mode and
 * two flags. Missing parts fall back to empty strings or defaults.
 */
using QWPacket;
using static QWLib.Utility;
using System;
using System.Runtime.CompilerServices;

namespace QWLib
{
    public class FuncJumpManager : ManagerBase<FuncJumpManager, IFuncJumpManager>, IFuncJumpManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FuncJumpManager()
        {
        }

        /// <summary>
        /// 通用Window跳转
        /// </summary>
        /// <param name="content">跳转内容</param>
        /// content="跳转类型|窗口名字|配置参数"
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FuncJump(string content)
        {
            QWDebug.Info("FuncJump: " + content);
            // For a non-null content, Split always returns at least one element, so an empty
            // content gives one empty field and the type stays Unkown.
            string[] param = content.Split('|');

            FuncJumpType type = FuncJumpType.Unkown;
            string param1 = string.Empty;
            string param2 = string.Empty;
            // The loop body runs once, and each break stops reading as soon as the fields run out.
            // For example, "3|Shop" sets type from 3, sets param1 to "Shop" and leaves param2
            // empty.
            while (true)
            {
                if (param.Length <= 0)
                {
                    break;
                }
                // A non-numeric type leaves Unkown, which reaches the default case and only logs
                // an error. Unkown is also passed as the fallback for the enum lookup.
                if (int.TryParse(param[0], out int type_))
                {
                    type = EnumTool.GetEnumValue(type_, FuncJumpType.Unkown);
                }
                if (param.Length <= 1)
                {
                    break;
                }
                param1 = param[1];
                if (param.Length <= 2)
                {
                    break;
                }
                // Any text after a third '|' is ignored.
                param2 = param[2];
                break;
            }
            FuncJump(type, param1, param2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FuncJump(FuncJumpType type, string content)
        {
            QWDebug.Info(string.Format("FuncJumpType:{0} content:{1}" , type , content));
            // Here content holds only the parameters. "Shop,1|arg" gives param1 "Shop,1" and
            // param2 "arg". With no '|', the whole of content becomes param1.
            string[] param = content.Split('|');
            string param1 = string.Empty;
            string param2 = string.Empty;
            if (param.Length > 0)
            {
                param1 = param[0];
            }
            if (param.Length > 1)
            {
                param2 = param[1];
            }
            FuncJump(type, param1, param2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FuncJump(FuncJumpType type, string param1, string param2)
        {
            // The loop runs once. A break inside a case leaves only the switch, and the trailing
            // break then ends the loop.
            while (true)
            {
                switch (type)
                {
                    case FuncJumpType.FunctionJump:
                        {
                            // A non-empty param2 is passed to the window as an extra argument; an
                            // empty or null param2 uses the overload without it.
                            var window = ParsingParam1(param1, out CreateWinMode winMode, out bool initClose, out bool initMask);
                            if (string.IsNullOrEmpty(param2))
                            {
                                WindowManager.AddWindow<WindowBase>(window, string.Empty, winMode, initClose, initMask);
                                break;
                            }
                            WindowManager.AddWindow<WindowBase>(window, string.Empty, winMode, initClose, initMask, param2);
                            break;
                        }
                    case FuncJumpType.FunctionJumpSubWindow:
                        {
                            // Sub-window calls take no creation mode, so the parsed mode is
                            // discarded.
                            var window = ParsingParam1(param1, out _, out bool initClose, out bool initMask);
                            if (string.IsNullOrEmpty(param2))
                            {
                                WindowManager.AddSubWindow<WindowBase>(window, string.Empty, initClose, initMask);
                                break;
                            }
                            WindowManager.AddSubWindow<WindowBase>(window, string.Empty, initClose, initMask, param2);
                            break;
                        }
                    case FuncJumpType.FunctionJumpGlobalWindow:
                        {
                            var window = ParsingParam1(param1, out CreateWinMode winMode, out bool initClose, out bool initMask);
                            if (string.IsNullOrEmpty(param2))
                            {
                                WindowManager.AddGlobalWindow<WindowBase>(window, string.Empty, winMode, initClose, initMask);
                                break;
                            }
                            WindowManager.AddGlobalWindow<WindowBase>(window, string.Empty, winMode, initClose, initMask, param2);
                            break;
                        }
                    case FuncJumpType.FunctionJumpSubGlobalWindow:
                        {
                            var window = ParsingParam1(param1, out _, out bool initClose, out bool initMask);
                            if (string.IsNullOrEmpty(param2))
                            {
                                WindowManager.AddGlobalSubWindow<WindowBase>(window, string.Empty, initClose, initMask);
                            }
                            else
                            {
                                WindowManager.AddGlobalSubWindow<WindowBase>(window, string.Empty, initClose, initMask, param2);
                            }
                    
                            break;
                        }
                    case FuncJumpType.QuickStart:
                        {
                            MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.fastJoinGame();
                            break;
                        }
                    case FuncJumpType.ExternalJump:
                        {
                            // Both web jumps use param1 directly as the address, with no comma
                            // parsing.
                            MonoManagerBase<BrowersManager, IBrowersManager>.Instance.showByBrowser(param1);
                            break;
                        }
                    case FuncJumpType.InternalJump:
                        {
                            MonoManagerBase<BrowersManager, IBrowersManager>.Instance.ShowNormalWebView(param1);
                            break;
                        }
                    default:
                        QWDebug.Error("FuncJump UnHandle Action");
                        break;
                }
                break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ParsingParam1(string param , out CreateWinMode winMode, out bool initClose , out bool initMask)
        {
            string window = string.Empty;
            // These defaults stay in place whenever the matching field is missing.
            winMode = CreateWinMode.CloseCurWin;
            initClose = true;
            initMask = true;
            while (true)
            {
                // An empty param only logs an error, and the empty window name is still passed on
                // to WindowManager.
                if (string.IsNullOrEmpty(param))
                {
                    QWDebug.Error("ParsingParam1 param is empty");
                    break;
                }
                // For example, "Shop,2,false" gives window "Shop", a mode parsed from 2, initClose
                // false, and initMask left at true.
                var p = param.Split(',');
                if (p.Length <= 0)
                {
                    break;
                }
                window = p[0];
                if (p.Length <= 1)
                {
                    break;
                }
                if (int.TryParse(p[1], out int winmodevalue))
                {
                    winMode = EnumTool.GetEnumValue(winmodevalue, CreateWinMode.CloseCurWin);
                }
                else
                {
                    winMode = CreateWinMode.CloseCurWin;
                }

                if (p.Length <= 2)
                {
                    break;
                }
                // Only the exact lowercase text "true" sets a flag. "True" or " true" set it to
                // false, whereas a missing field keeps the default of true.
                initClose = p[2].Equals("true");

                if (p.Length <= 3)
                {
                    break;
                }
                initMask = p[3].Equals("true");
                break;
            }
            return window;
        }

    }
}
