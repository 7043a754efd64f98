/*
 * Holds one scene's base record read from JSON. init overrides tDictBase's init and copies the
 * keys SceneID, TotalTime and BackgroundID into private fields, and the read-only properties
 * return them. Before init runs, the fields hold 0, 0 and null.
 */
namespace LanvoVex
{
    #region namespace

    using System;
    using LitJson;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;

    #endregion

    /// <summary>
    /// Data Dictionary for scene base info
    /// </summary>
    public class tDictScene : tDictBase
    {
        #region Private Member define
        /// <summary>
        /// Written only by init. It is an int here, while tdictroom stores its SceneID as a string,
        /// so matching a room to a scene needs a conversion.
        /// </summary>
        private int _SceneID;
        private int _TotalTime;
        private string _BackgroundID;
        #endregion

        #region Public Enum & Constant & Property & Method define
        /// <summary>
        /// 枚举列字段信息
        /// </summary>
        public enum ItemDefine
        {
            /// <summary>
            /// Each Description equals the key init reads, and the members take the implicit values
            /// 0, 1 and 2. Renaming a column means changing the field, this entry and the key
            /// literal together.
            /// </summary>
            [Description("SceneID")]
            SceneID, 
            [Description("TotalTime")] 
            TotalTime, 
            [Description("BackgroundID")] 
            BackgroundID, 
        }
        
        public int SceneID
        {
            // NoInlining keeps the runtime from inlining this getter, and the same attribute is on
            // every getter and on init.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SceneID; }

        }
        public int TotalTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _TotalTime; }

        }
        public string BackgroundID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _BackgroundID; }

        }
        /// <summary>
        /// 初始化成员变量
        /// </summary>
        /// <param name="data">Json数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void init(JsonData data)
        {
            // SceneID
            CParseJsonData.getJsonData(data, "SceneID", out _SceneID);

            // TotalTime
            CParseJsonData.getJsonData(data, "TotalTime", out _TotalTime);

            // BackgroundID
            CParseJsonData.getJsonData(data, "BackgroundID", out _BackgroundID);
        }
        #endregion
    }
}
