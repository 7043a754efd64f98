/*
 * Holds one formation entry from JSON: init copies ten columns into private fields, and getters
 * expose them. FishID and PathID are kept as plain ints, and nothing here checks them against the
 * fish or path rows. The first five columns are ints and the last five are floats, each read
 * through the getJsonData overload that matches its field type.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LanvoVex
{
    public class tDictFormation : tDictBase
    {
        /// <summary>
        /// Ordinals 0 to 9 follow the field and init order. Each Description attribute repeats its
        /// JSON key, including the mixed-case R_Velocity and A_Velocity.
        /// </summary>
        public enum ItemDefine
        {
            [DescriptionAttribute("FormationID")]
			FormationID=0, 
            [DescriptionAttribute("FormationIndex")]
			FormationIndex=1, 
            [DescriptionAttribute("FishID")]
			FishID=2, 
            [DescriptionAttribute("PathID")]
			PathID=3, 
            [DescriptionAttribute("Type")]
			Type=4, 
            [DescriptionAttribute("Per")]
			Per=5, 
            [DescriptionAttribute("Radius")]
			Radius=6, 
            [DescriptionAttribute("R_Velocity")]
			R_Velocity=7, 
            [DescriptionAttribute("Angle")]
			Angle=8, 
            [DescriptionAttribute("A_Velocity")]
			A_Velocity=9, 
        }

        private int _FormationID;
		public int FormationID { [MethodImpl(MethodImplOptions.NoInlining)] get {return _FormationID;}}
        private int _FormationIndex;
		public int FormationIndex { [MethodImpl(MethodImplOptions.NoInlining)] get {return _FormationIndex;}}
        private int _FishID;
		public int FishID { [MethodImpl(MethodImplOptions.NoInlining)] get {return _FishID;}}
        private int _PathID;
		public int PathID { [MethodImpl(MethodImplOptions.NoInlining)] get {return _PathID;}}
        private int _Type;
		public int Type { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Type;}}
        /// <summary>
        /// From _Per onward every field is a float, so these columns can carry fractional values,
        /// which the int fields above cannot.
        /// </summary>
        private float _Per;
		public float Per { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Per;}}
        private float _Radius;
		public float Radius { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Radius;}}
        private float _R_Velocity;
		public float R_Velocity { [MethodImpl(MethodImplOptions.NoInlining)] get {return _R_Velocity;}}
        private float _Angle;
		public float Angle { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Angle;}}
        private float _A_Velocity;
		public float A_Velocity { [MethodImpl(MethodImplOptions.NoInlining)] get {return _A_Velocity;}}

		/// <summary>
		/// Each call that returns normally reassigns all ten fields, because every out argument
		/// must be set by the callee.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void init(LitJson.JsonData data)
        {
			CParseJsonData.getJsonData(data, "FormationID", out _FormationID);
			CParseJsonData.getJsonData(data, "FormationIndex", out _FormationIndex);
			CParseJsonData.getJsonData(data, "FishID", out _FishID);
			CParseJsonData.getJsonData(data, "PathID", out _PathID);
			CParseJsonData.getJsonData(data, "Type", out _Type);
			CParseJsonData.getJsonData(data, "Per", out _Per);
			CParseJsonData.getJsonData(data, "Radius", out _Radius);
			CParseJsonData.getJsonData(data, "R_Velocity", out _R_Velocity);
			CParseJsonData.getJsonData(data, "Angle", out _Angle);
			CParseJsonData.getJsonData(data, "A_Velocity", out _A_Velocity);
		}
    }
}
