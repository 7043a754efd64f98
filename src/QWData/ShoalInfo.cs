/*
 * Groups the formations spawned for one timed shoal, keyed by formation id, with the shoal's
 * config and duration; getFishCount adds up the fish ids held by every formation.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using LanvoVex;
using QWLib;
using static QWLib.Utility;
using UnityEngine.UI;
namespace QWData
{
	public class ShoalInfo : IShoalInfo
	{
		private uint								_id;
		private Dictionary<uint, FormationInfo>		_formationList = new Dictionary<uint, FormationInfo>();
			
		public LanvoVex.tDictSceneShoal config{ get ; set;}

		public uint id=>_id;
		public float duration { get;set; }

		public void setId(uint id)
		{
			_id = id;
		}
		public int getFishCount()
		{
			int cnt=0;
			var flist = getFormationList ();
			for (int i = 0; i < flist.Length; i++) {
				var rdata = flist [i];
				cnt += rdata.getFishList ().Length;
			}
			return cnt;
		}

		/// <summary>
		/// Each formation is cleared before the map is emptied, so any other holder of those
		/// formations sees them emptied too.
		/// </summary>
		public void Clear(){
			_id=0;
			duration = 0;
			config=null;
			foreach (var kv in _formationList) {
				kv.Value.Clear();
			}
			_formationList.Clear();
		
		}
		public FormationInfo[] getFormationList()
		{
			return _formationList.Values.ToArray();
		}
		public void addFormation(FormationInfo formation)
		{
			if (formation == null) {
				return;
			}
			// A formation whose id is already present replaces the earlier one instead of merging
			// their fish.
			_formationList [formation.id] = formation;
		}
		public FormationInfo getFormation(uint id)
		{
			if (_formationList.ContainsKey (id)) {
				return _formationList [id];
			}
			return null;
		}
	}
}
