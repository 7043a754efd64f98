/*
 * Holds one path row: a PathID and six points, all read from JSON by init and exposed through
 * getters. The points stay as raw strings, and nothing here splits them into coordinates or checks
 * how many are filled.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LanvoVex
{
    public class tDictPath : tDictBase
    {
        /// <summary>
        /// Ordinals 0 to 6 follow the field and init order, with each Description repeating its
        /// JSON key.
        /// </summary>
        public enum ItemDefine
        {
            [DescriptionAttribute("PathID")]
			PathID=0, 
            [DescriptionAttribute("Point1")]
			Point1=1, 
            [DescriptionAttribute("Point2")]
			Point2=2, 
            [DescriptionAttribute("Point3")]
			Point3=3, 
            [DescriptionAttribute("Point4")]
			Point4=4, 
            [DescriptionAttribute("Point5")]
			Point5=5, 
            [DescriptionAttribute("Point6")]
			Point6=6, 
        }

        private int _PathID;
		public int PathID { [MethodImpl(MethodImplOptions.NoInlining)] get {return _PathID;}}
        /// <summary>
        /// Point1 to Point6 are separate fields rather than an array. Adding a seventh point needs
        /// a field, a getter, an enum entry and an init line.
        /// </summary>
        private string _Point1;
		public string Point1 { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Point1;}}
        private string _Point2;
		public string Point2 { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Point2;}}
        private string _Point3;
		public string Point3 { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Point3;}}
        private string _Point4;
		public string Point4 { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Point4;}}
        private string _Point5;
		public string Point5 { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Point5;}}
        private string _Point6;
		public string Point6 { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Point6;}}

		/// <summary>
		/// All seven fields are reassigned on each call that returns normally, because every out
		/// argument must be set by the callee.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void init(LitJson.JsonData data)
        {
			CParseJsonData.getJsonData(data, "PathID", out _PathID);
			CParseJsonData.getJsonData(data, "Point1", out _Point1);
			CParseJsonData.getJsonData(data, "Point2", out _Point2);
			CParseJsonData.getJsonData(data, "Point3", out _Point3);
			CParseJsonData.getJsonData(data, "Point4", out _Point4);
			CParseJsonData.getJsonData(data, "Point5", out _Point5);
			CParseJsonData.getJsonData(data, "Point6", out _Point6);
		}
    }
}
