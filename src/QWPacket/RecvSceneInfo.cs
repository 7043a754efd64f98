/*
 * Handles a scene message by decoding it and then either rebuilding the shared scene in DataGame
 * or, while JoinGameManager reports isInGameToJoin, passing the decoded message to that manager
 * instead. A rebuild clears the scene, stamps the receive time, records dead fish, and loads the
 * scene and shoal configuration before raising sceneChange, so listeners find the shoal list
 * already filled.
 */
using System;
using QWData;
using LanvoVex;
using FishStructs;
using QWLib;
using static QWLib.Utility;
namespace QWPacket
{
	public class RecvSceneInfo : RecvMsgBase
	{
		/// <summary>
		/// Shared scene reference that readSceneConfig and readFormationList write into, so it must
		/// be assigned before they run.
		/// </summary>
		private ISceneInfo _scene;
		protected override bool OnRecv()
		{
			SceneRespone info = null;
			info = new SceneRespone(msgdata);
			if (info == null)
			{
				return false;
			}
			if (!MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.isInGameToJoin)
			{
				makeScene(info);
			}
			else
			{
				MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.onRecvSceneInfo(info);
			}
			return true;
		}

		public void makeScene(SceneRespone msg)
		{
			_scene = DataModule<DataGame>.Instance.scene;
			_scene.Clear();
			_scene.recvTime = DateTime.Now.Ticks;
			_scene.id = msg.sceneid;
			// usetime arrives in milliseconds; for example, 12500 becomes 12.5 seconds.
			_scene.useTime = (float)msg.usetime / 1000f;
			msg.fishdata.ForEach(delegate(FishData i)
			{
				_scene.addDeadFish(i.fishid);
			});
			readSceneConfig(_scene.id);
			EventSystem.SendEvent(Event_GAME.sceneChange);
		}
		protected bool readSceneConfig(uint id)
		{
			// If no scene row matches, this returns false before totolTime, backPic or any shoals
			// are set.
			tDictScene dictScene = DictManager.Instance.getConfigById<tDictScene>(tDictScene.ItemDefine.SceneID, id);
			if (dictScene == null)
			{
				return false;
			}
			_scene.totolTime = dictScene.TotalTime;
			_scene.backPic = dictScene.BackgroundID;
			tDictSceneShoal[] configById = DictManager.Instance.getConfigsById<tDictSceneShoal>(tDictSceneShoal.ItemDefine.SceneID, id);
			if (configById == null || configById.Length == 0)
			{
				return false;
			}
			for (int i = 0; i < configById.Length; i++)
			{
				readFormationList(configById[i]);
			}
			return true;
		}
		private void readFormationList(tDictSceneShoal SceneShoal)
		{
			if (SceneShoal == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(SceneShoal.Formation))
			{
				return;
			}
			// The reciprocal of PerSpeed is the shoal's duration. A shoal that has already ended
			// is skipped: with Delay 10 and PerSpeed 0.05 (duration 20), a useTime of 31 drops it
			// and a useTime of 30 keeps it.
			float num = 1f / SceneShoal.PerSpeed;
			if (_scene.useTime > SceneShoal.Delay + num)
			{
				return;
			}
			ShoalInfo shoalInfo = new ShoalInfo();
			shoalInfo.duration = num;
			shoalInfo.config = SceneShoal;
			shoalInfo.setId((uint)SceneShoal.ShoalID);
			_scene.addShoal(shoalInfo);
		}
	}
}
