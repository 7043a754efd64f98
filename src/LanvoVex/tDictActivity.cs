/*
 * Holds one activity row read from JSON: init copies five keyed values into private fields, and
 * the read-only properties return them unchanged. ItemDefine numbers the same five columns in the
 * order init reads them, and each Description attribute repeats the JSON key.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LanvoVex
{
    public class tDictActivity : tDictBase
    {
        /// <summary>
        /// Values run from 0 to 4 and follow the field order. A new column needs an enum entry, a
        /// field, a getter and an init line, all using the same key.
        /// </summary>
        public enum ItemDefine
        {
            [DescriptionAttribute("ACT_KEY")]
			ACT_KEY=0, 
            [DescriptionAttribute("ACT_TYPEID")]
			ACT_TYPEID=1, 
            [DescriptionAttribute("ACT_VALUE")]
			ACT_VALUE=2, 
            [DescriptionAttribute("REWARD_ID")]
			REWARD_ID=3, 
            [DescriptionAttribute("time")]
			time=4, 
        }

        private int _ACT_KEY;
		public int ACT_KEY { [MethodImpl(MethodImplOptions.NoInlining)] get {return _ACT_KEY;}}
        private int _ACT_TYPEID;
		public int ACT_TYPEID { [MethodImpl(MethodImplOptions.NoInlining)] get {return _ACT_TYPEID;}}
        private int _ACT_VALUE;
		public int ACT_VALUE { [MethodImpl(MethodImplOptions.NoInlining)] get {return _ACT_VALUE;}}
        private int _REWARD_ID;
		public int REWARD_ID { [MethodImpl(MethodImplOptions.NoInlining)] get {return _REWARD_ID;}}
        private string _time;
		public string time { [MethodImpl(MethodImplOptions.NoInlining)] get {return _time;}}

		/// <summary>
		/// Every out argument must be assigned by the callee, so each call that returns normally
		/// overwrites all five fields from the given JSON object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void init(LitJson.JsonData data)
        {
			CParseJsonData.getJsonData(data, "ACT_KEY", out _ACT_KEY);
			CParseJsonData.getJsonData(data, "ACT_TYPEID", out _ACT_TYPEID);
			CParseJsonData.getJsonData(data, "ACT_VALUE", out _ACT_VALUE);
			CParseJsonData.getJsonData(data, "REWARD_ID", out _REWARD_ID);
			// time is kept as the raw string, and no date parsing happens here.
			CParseJsonData.getJsonData(data, "time", out _time);
		}
    }
}
