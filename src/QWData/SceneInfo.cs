/*
 * Tracks one fishing scene's clock and spawns its fish from timed shoals. onUpdate derives runTime
 * from useTime plus the time passed since recvTime and raises nearEndtime in the final
 * s_nearSceneEndTime units. getCurShoal pops due shoals in Delay order, and readFormation builds a
 * DataFish per formation row, filters it and registers it with the game module's current scene.
 * Fish ids recorded by addDeadFish are skipped when formations are read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using LanvoVex;
using QWLib;
using static QWLib.Utility;
using UnityEngine.UI;

namespace QWData
{
	public class SceneInfo : ISceneInfo
	{
		protected static float  s_nearSceneEndTime 				= 5;
		public 	float			_useTime;										//>持续了多久时间
		private float			_runTime;
		public  uint id { get; set; }
		public  float totolTime { get; set; }
		public  long recvTime { get; set; }
		public  string	backPic { get; set; }
		public  bool isFrozen { get; set; }
		private bool		_isNearEndtime;			//临近结束
		private bool		_fishStartMove;
		/// <summary>
		/// Setting useTime also resets runTime, so a newly received base time takes effect even
		/// before the next onUpdate.
		/// </summary>
		public	float		useTime {
			get=>_useTime;
			set
			{
				_useTime=value;
				_runTime=value;
			}
		}
		public  float runTime=>_runTime;
		public  bool nearEndtime=>_isNearEndtime;
		public	bool startMove=>_fishStartMove;

		public void Clear()
		{
			id = 0;
			useTime =0;
			recvTime = 0;
			_runTime=0;
			_isNearEndtime=false;
			_fishStartMove=false;
			isFrozen=false;
			_deadFishList.Clear ();
			_dataFish.Clear ();
			foreach(var shoal in _soalList) {
				shoal.Clear();
			}
            _soalList.Clear();
		}
		public DataFish[] getFishList()
		{
			return _dataFish.Values.ToArray ();
		}
		public ShoalInfo[] getSoalList()
		{
			return _soalList.ToArray ();
		}
		public ShoalInfo getSoalInfo(uint id)
		{
			return _soalList.Find (s => s.id == id);
		}


		public void addDeadFish(uint fishid)
		{
			_deadFishList.Add(fishid);
		}
		public bool isDead(uint fishid) 
		{
			return _deadFishList.Contains(fishid);
		}
		/// <summary>
		/// Ids of killed fish; a plain list, so duplicates are kept and each lookup scans it.
		/// </summary>
		private List<uint>	    _deadFishList   = new List<uint>();
		/// <summary>
		/// keyid
		/// </summary>
		private Dictionary<uint, DataFish> _dataFish = new Dictionary<uint, DataFish>();
		/// <summary>
		/// Fish are keyed by id; an id of 0 is ignored and a repeated id replaces the earlier fish.
		/// </summary>
		public void addFish(DataFish fish)
		{
			
			if (fish == null || fish.id == 0){
				return;
			}
			
			_dataFish [fish.id] = fish;
		}
		public DataFish getFish(uint fishid)
		{
			if (_dataFish.ContainsKey (fishid)) {
			
				return _dataFish [fishid];
			}
			
			return null;
		}
		public void removeFish(uint fishid)
		{
			_dataFish.Remove (fishid);
		}
		private List<ShoalInfo> _soalList = new List<ShoalInfo>();
		public void addShoal(ShoalInfo shoal)
		{
			if (shoal == null) {
				return;
			}
			_soalList.Add (shoal);
			// The list is re-sorted by config.Delay on every add, so index 0 is always the
			// earliest shoal; List.Sort is not stable, so shoals with equal Delay may swap.
			_soalList.Sort (compShoalFunc);
		}

		private static int compShoalFunc(object a, object b)
		{
			if (((ShoalInfo)a).config.Delay < ((ShoalInfo)b).config.Delay) {
				return -1;
			} else if (((ShoalInfo)a).config.Delay == ((ShoalInfo)b).config.Delay) {
				return 0;
			} else {
				return 1;
			}
		}
		/// <summary>
		/// While frozen, runTime keeps its last value. E.g. totolTime 120, useTime 100 and 16
		/// passed since recvTime give runTime 116 and leftTime 4, which is within 5, so nearEndtime
		/// turns true.
		/// </summary>
		public void onUpdate()
		{
			if (!isFrozen){
			_runTime = useTime + DateTimeTool.TimePassed(recvTime);
			}
			var leftTime=totolTime- runTime;

			_isNearEndtime	= leftTime<=s_nearSceneEndTime;
		
		}
		//得到当前显示的鱼阵
		//','分隔不同的阵法 ';'分割同一时间出来的不同阵法
		public IShoalInfo getCurShoal()
		{
			if (_soalList.Count == 0) {
				return null;
			}
			// A runTime of zero or less means onUpdate has not run yet, so it is computed here
			// before being compared with Delay.
			if (_runTime <= 0) {
				onUpdate ();
			}
			// Only the head is inspected, so at most one shoal is returned or dropped per call.
			// E.g. Delay 30, duration 20: null before runTime 30, returned between 30 and 50,
			// discarded after 50.
			ShoalInfo item = _soalList[0];
			if (item == null || item.config == null) {
				_soalList.RemoveAt (0);
				return null;
			}
			if (item.config.Delay > runTime) {
				return null;//未到出鱼时间
			}
			if (item.config.Delay+item.duration < runTime) {
				_soalList.RemoveAt (0);
				return null;
			}
			// The due shoal is removed before its formations are read, so it is handed out once
			// even if parsing fails.
			_soalList.RemoveAt (0);
			_fishStartMove=true;
            var list = item.config.parseIntList(item.config.Formation, ';');
            if (list == null || list.Count == 0) {
				Debug.LogError("找不到鱼阵 item.config.Formation:"+ item.id);
				return null;
			}

            int cnt = list.Count;
			//比如4;5  在相同出鱼时间有鱼阵4;5
			for (int i = 0; i < cnt; i++) {
				readFormation (item,list [i]);
			}

			return item;
		}

		void readFormation(ShoalInfo shoal, int Formationid)
		{
			if (shoal == null) {
				return;
			}

			LanvoVex.tDictFormation[] Formations = LanvoVex.DictManager.Instance.getConfigsById<LanvoVex.tDictFormation> (LanvoVex.tDictFormation.ItemDefine.FormationID, (uint)Formationid);
			if (Formations == null || Formations.Length == 0) {
				Debug.LogError("找不到鱼阵 DictManager:" + Formationid);
				return;
			}
			FormationInfo finfo = new FormationInfo();
			finfo.setId ((uint)Formationid);
			int cnt = Formations.Length;
			for (int i = 0; i < cnt; i++) {
				var dictFormation = Formations [i];
				DataFish fish = new DataFish (shoal.id,(uint) Formationid, (uint)dictFormation.FormationIndex);
				fish.setTypeid ((uint)dictFormation.FishID);

				// Fish rejected by filer are added neither to the scene nor to the formation.
				if (filer (fish)) {
					fish.setPathId ((uint)dictFormation.PathID);
				} else {
					continue;
				}

				fish.sceneid = DataModule<DataGame>.Instance.scene.id;
				fish.duration = shoal.duration;
				fish.delay = shoal.config.Delay;
				fish.speed = shoal.config.PerSpeed;
				fish.startPercent = dictFormation.Per;

                fish.moveType = QWLib.Utility.EnumTool.GetEnumValue(dictFormation.Type, DataFish.MoveType.AlongPath);

				// With neither rotation velocity nor radius, the parsed move type is overridden to
				// AlongPath.
				if (dictFormation.R_Velocity == 0 && dictFormation.Radius == 0) {
					fish.moveType = DataFish.MoveType.AlongPath;
				}

				// This check needs the constructed fish's id, so it comes after setup; fish
				// already killed are not spawned again.
				if (isDead (fish.id)) {
					continue;
				}

				//开始添加逻辑鱼
				DataModule<DataGame>.Instance.scene.addFish(fish);
				// The formation keeps only the fish id; the DataFish itself lives in the game
				// module's current scene.
				finfo.addFish (fish.id);
			}
			shoal.addFormation (finfo);

		}

        #region filter鱼
		//过滤条件
	    //出生时过滤
        bool filer(DataFish fish)
		{
			// Returns true only for fish that spawn from formations: missing configs, boss,
			// decoration and bomb-boss types are excluded, while ticket, chest and boat fish
			// depend on switches that default to off.
			if (Extension.IsNullOrDestroyed(fish.config)) {
				return false;
			}
			if (fish.config.Type == (uint)tDictFish.FishType.BOSS) {
				return false;//boss鱼 自定义出生方式
			}else if (fish.config.Type == (uint)tDictFish.FishType.Ticket) {
				return QWData.DataModule<QWData.DataSwitch>.Instance.SwitchFlag (SwitchDefine.TICKET_FISH, false);
			}else if (fish.config.Type == (uint)tDictFish.FishType.Chest) {
				return QWData.DataModule<QWData.DataSwitch>.Instance.SwitchFlag (SwitchDefine.CHEST_FISH, false);
			}else if (fish.config.Type == (uint)tDictFish.FishType.Dec) {
				return false;//装饰鱼出生方式
			}else if (fish.config.Type == (uint)tDictFish.FishType.BombBoss) {
				return false;
			}else if (fish.config.Type == (uint)tDictFish.FishType.BOAT) {
				return QWData.DataModule<QWData.DataSwitch>.Instance.SwitchFlag (SwitchDefine.BOAT_FISH, false);
			}
			return true;
		}
		
		#endregion        
	}
}
