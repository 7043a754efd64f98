/*
 * Describes one fish type read from JSON: init fills nineteen private fields from keys with the
 * same names, and read-only properties return them unchanged. ItemDefine lists those columns,
 * numbered 0 to 18, in init's order. The nested FishType enum names particular values of the int
 * Type column. Name, Score, Target, Res, Icon and Description stay strings, radius is a float, and
 * every other column is an int.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LanvoVex
{
    public class tDictFish : tDictBase
    {
        /// <summary>
        /// Ordinals follow the init order. The Description texts are the JSON keys, and their case
        /// varies from entry to entry (radius is lower case, KILLBYBOMB upper case), so a new entry
        /// must copy its key exactly.
        /// </summary>
        public enum ItemDefine
        {
            [DescriptionAttribute("FishTypeID")]
			FishTypeID=0, 
            [DescriptionAttribute("Name")]
			Name=1, 
            [DescriptionAttribute("NAME_KEY")]
			NAME_KEY=2, 
            [DescriptionAttribute("Type")]
			Type=3, 
            [DescriptionAttribute("Source")]
			Source=4, 
            [DescriptionAttribute("Num")]
			Num=5, 
            [DescriptionAttribute("Score")]
			Score=6, 
            [DescriptionAttribute("DynScore")]
			DynScore=7, 
            [DescriptionAttribute("Target")]
			Target=8, 
            [DescriptionAttribute("Res")]
			Res=9, 
            [DescriptionAttribute("Icon")]
			Icon=10, 
            [DescriptionAttribute("BaseScore")]
			BaseScore=11, 
            [DescriptionAttribute("CycleType")]
			CycleType=12, 
            [DescriptionAttribute("Cut")]
			Cut=13, 
            [DescriptionAttribute("radius")]
			radius=14, 
            [DescriptionAttribute("KILLBYBOMB")]
			KILLBYBOMB=15, 
            [DescriptionAttribute("RealScore_0")]
			RealScore_0=16, 
            [DescriptionAttribute("RealScore_1")]
			RealScore_1=17, 
            [DescriptionAttribute("Description")]
			Description=18, 
        }

        /// <summary>
        /// Values of the Type column that SceneInfo filters on; Chest and BOAT are the numbers of the
        /// global FishType, the others lie above its range.
        /// </summary>
        public enum FishType
        {
            /// <summary>
            /// The values are not consecutive, so compare by casting. For example, a row whose Type
            /// is 16 gives Type == (int)FishType.BOSS, while a Type of 3 matches no member.
            /// </summary>
            Chest = 7,
            BOAT = 10,
            BOSS = 16,
            Ticket = 17,
            Dec = 18,
            BombBoss = 19,
        }

        private int _FishTypeID;
		public int FishTypeID { [MethodImpl(MethodImplOptions.NoInlining)] get {return _FishTypeID;}}
        private string _Name;
		public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Name;}}
        private int _NAME_KEY;
		public int NAME_KEY { [MethodImpl(MethodImplOptions.NoInlining)] get {return _NAME_KEY;}}
        /// <summary>
        /// The raw int is stored without checking it against FishType, so values the enum does not
        /// name are kept as they are.
        /// </summary>
        private int _Type;
		public int Type { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Type;}}
        private int _Source;
		public int Source { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Source;}}
        private int _Num;
		public int Num { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Num;}}
        /// <summary>
        /// Score is stored as text, unlike the int BaseScore, DynScore, RealScore_0 and
        /// RealScore_1. This class does no numeric parsing of it.
        /// </summary>
        private string _Score;
		public string Score { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Score;}}
        private int _DynScore;
		public int DynScore { [MethodImpl(MethodImplOptions.NoInlining)] get {return _DynScore;}}
        private string _Target;
		public string Target { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Target;}}
        private string _Res;
		public string Res { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Res;}}
        private string _Icon;
		public string Icon { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Icon;}}
        private int _BaseScore;
		public int BaseScore { [MethodImpl(MethodImplOptions.NoInlining)] get {return _BaseScore;}}
        private int _CycleType;
		public int CycleType { [MethodImpl(MethodImplOptions.NoInlining)] get {return _CycleType;}}
        private int _Cut;
		public int Cut { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Cut;}}
        private float _radius;
		public float radius { [MethodImpl(MethodImplOptions.NoInlining)] get {return _radius;}}
        private int _KILLBYBOMB;
		public int KILLBYBOMB { [MethodImpl(MethodImplOptions.NoInlining)] get {return _KILLBYBOMB;}}
        private int _RealScore_0;
		public int RealScore_0 { [MethodImpl(MethodImplOptions.NoInlining)] get {return _RealScore_0;}}
        private int _RealScore_1;
		public int RealScore_1 { [MethodImpl(MethodImplOptions.NoInlining)] get {return _RealScore_1;}}
        private string _Description;
		public string Description { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Description;}}

		/// <summary>
		/// Each field's declared type (int, string or float) picks which getJsonData overload runs,
		/// so changing a field's type also changes the conversion applied to its JSON value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void init(LitJson.JsonData data)
        {
			CParseJsonData.getJsonData(data, "FishTypeID", out _FishTypeID);
			CParseJsonData.getJsonData(data, "Name", out _Name);
			CParseJsonData.getJsonData(data, "NAME_KEY", out _NAME_KEY);
			CParseJsonData.getJsonData(data, "Type", out _Type);
			CParseJsonData.getJsonData(data, "Source", out _Source);
			CParseJsonData.getJsonData(data, "Num", out _Num);
			CParseJsonData.getJsonData(data, "Score", out _Score);
			CParseJsonData.getJsonData(data, "DynScore", out _DynScore);
			CParseJsonData.getJsonData(data, "Target", out _Target);
			CParseJsonData.getJsonData(data, "Res", out _Res);
			CParseJsonData.getJsonData(data, "Icon", out _Icon);
			CParseJsonData.getJsonData(data, "BaseScore", out _BaseScore);
			CParseJsonData.getJsonData(data, "CycleType", out _CycleType);
			CParseJsonData.getJsonData(data, "Cut", out _Cut);
			// radius is the only float field in this class, so this is the one call that uses the
			// float overload.
			CParseJsonData.getJsonData(data, "radius", out _radius);
			CParseJsonData.getJsonData(data, "KILLBYBOMB", out _KILLBYBOMB);
			CParseJsonData.getJsonData(data, "RealScore_0", out _RealScore_0);
			CParseJsonData.getJsonData(data, "RealScore_1", out _RealScore_1);
			CParseJsonData.getJsonData(data, "Description", out _Description);
		}
    }
}
