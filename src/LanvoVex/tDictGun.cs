/*
 * Describes one gun row from JSON and defines equality by Gun_ID alone. init fills eight fields
 * through getJsonData. Equals and GetHashCode both use only Gun_ID, so two rows with the same
 * Gun_ID but a different Gun_level or different resources count as equal and hash alike in a
 * HashSet or as Dictionary keys.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LanvoVex
{
    public class tDictGun : tDictBase
    {
        public enum ItemDefine
        {
            [DescriptionAttribute("Gun_ID")]
			Gun_ID=0, 
            [DescriptionAttribute("Gun_level")]
			Gun_level=1, 
            [DescriptionAttribute("Gun_Res")]
			Gun_Res=2, 
            [DescriptionAttribute("Bullet_Res")]
			Bullet_Res=3, 
            [DescriptionAttribute("Net_Res")]
			Net_Res=4, 
            [DescriptionAttribute("Net_Scale")]
			Net_Scale=5, 
            [DescriptionAttribute("Net_Range")]
			Net_Range=6, 
            [DescriptionAttribute("Gun_Speed")]
			Gun_Speed=7, 
        }

        private int _Gun_ID;
		public int Gun_ID { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Gun_ID;}}
        private int _Gun_level;
		public int Gun_level { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Gun_level;}}
        private string _Gun_Res;
		public string Gun_Res { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Gun_Res;}}
        private string _Bullet_Res;
		public string Bullet_Res { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Bullet_Res;}}
        private string _Net_Res;
		public string Net_Res { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Net_Res;}}
        private float _Net_Scale;
		public float Net_Scale { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Net_Scale;}}
        private int _Net_Range;
		public int Net_Range { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Net_Range;}}
        private int _Gun_Speed;
		public int Gun_Speed { [MethodImpl(MethodImplOptions.NoInlining)] get {return _Gun_Speed;}}

		/// <summary>
		/// String, float and int fields each go through the getJsonData overload that matches their
		/// type. Net_Scale is the only float.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void init(LitJson.JsonData data)
        {
			CParseJsonData.getJsonData(data, "Gun_ID", out _Gun_ID);
			CParseJsonData.getJsonData(data, "Gun_level", out _Gun_level);
			CParseJsonData.getJsonData(data, "Gun_Res", out _Gun_Res);
			CParseJsonData.getJsonData(data, "Bullet_Res", out _Bullet_Res);
			CParseJsonData.getJsonData(data, "Net_Res", out _Net_Res);
			CParseJsonData.getJsonData(data, "Net_Scale", out _Net_Scale);
			CParseJsonData.getJsonData(data, "Net_Range", out _Net_Range);
			CParseJsonData.getJsonData(data, "Gun_Speed", out _Gun_Speed);
		}
		/// <summary>
		/// Returns false for null or for any type other than exactly tDictGun, so an instance of a
		/// subclass never equals a tDictGun, even with the same Gun_ID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object dest)
		{
            if (dest == null)
                return false;
			if (dest.GetType() != typeof(tDictGun))
                return false;
            var destObj = dest as tDictGun;
			if (destObj == null)
				return false;
			// Example: objects with Gun_ID 5 and Gun_level 1 and 3 compare equal here.
			return Gun_ID == destObj.Gun_ID;
		}

		/// <summary>
		/// Returns Gun_ID itself to stay consistent with Equals, so Gun_ID 5 hashes to 5. Calling
		/// init again with another Gun_ID changes the hash of an object already stored in a hash
		/// collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
			return Gun_ID;
        }
    }
}
