/*
 * Holds one WeChat user's identity strings with a HasData flag; InitWeChatInfo copies them in from
 * another instance and ClearInfo resets them.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace QWLib
{
    public class WeChatInfo
    {

        /// <summary>
        /// False by default and after ClearInfo; true only once InitWeChatInfo has run.
        /// </summary>
        public bool HasData = false;
        public string OpenId;
        public string NickName;
        public string HeadImgUrl;
        public string UnionId;
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ClearInfo()
        {
            HasData = false;
            // Strings are reset to empty rather than null.
            OpenId = string.Empty;
            NickName = string.Empty;
            HeadImgUrl = string.Empty;
            UnionId = string.Empty;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void InitWeChatInfo(WeChatInfo info)
        {
            // Set to true even when the source's own HasData is false; a null source throws only
            // after this flag is already set.
            HasData = true;
            OpenId = info.OpenId;
            NickName = info.NickName;
            HeadImgUrl = info.HeadImgUrl;
            UnionId = info.UnionId;
        }


    }

}
