/*
 * Stores error messages in one map of code to text per group. addMsg fills the maps and getErrMsg
 * reads them. The packet handler decodes an error response, looks up its code and shows the text
 * in a notice with a single confirm button.
 */
using System.Collections.Generic;
using UnityEngine;
using static QWLib.Utility;
using DG.Tweening;
using QWLib;
using QWPacket;
using System.Runtime.CompilerServices;

namespace QWLib
{
    public class ErrorCodeManager : ManagerBase<ErrorCodeManager, IErrorCodeManager>, IErrorCodeManager
    {
        private Dictionary<ErrorGroup, Dictionary<int, string>> _dictErrcode = new Dictionary<ErrorGroup, Dictionary<int, string>>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getErrMsg(int code, ErrorGroup group = ErrorGroup.Global)
        {
            // There are three outcomes. A known group and code returns the stored text. A known
            // group with an unknown code returns language string 1026 followed by the code, for
            // example that string plus "42". An unknown group returns an empty string.
            if (_dictErrcode.ContainsKey(group))
            {
                var dic = _dictErrcode[group];
                if (dic.ContainsKey(code))
                {
                    return dic[code];
                }
                return LanguageManager.getValueEx(1026) + code;
            }
            return string.Empty;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addMsg(int code, string msg, ErrorGroup group = ErrorGroup.Global)
        {
            var dic = getGroup(group);
            // Assigning through the indexer overwrites any earlier message for the same code in
            // that group.
            dic[code] = msg;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<int, string> getGroup(ErrorGroup group = ErrorGroup.Global)
        {
            // The group's map is created the first time it is needed, so addMsg works for a group
            // that was never registered.
            if (!_dictErrcode.ContainsKey(group))
            {
                _dictErrcode[group] = new Dictionary<int, string>();
            }

            return _dictErrcode[group];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init()
        {

        }
    }
}

namespace QWPacket
{
    public class RecvErrorRespone : RecvMsgBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecvErrorRespone()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool OnRecv()
        {
            var res = new FishStructs.ErrorRespone(msgdata);
            // No group is passed, so only codes in the Global group resolve; if Global was never
            // filled, the notice text is empty.
            var txt = ErrorCodeManager.Instance.getErrMsg(res.error_code);
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(txt);
            return true;
        }
    }
}
