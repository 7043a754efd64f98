/*
 * Resynchronises the scene from a full sync message. For the same scene id it refreshes only the
 * timing and the frozen state, and it raises ScenePause when frozen but no resume event otherwise.
 * For a new id it rebuilds the scene the way makeScene does, keeps the frozen state, and raises
 * sceneChange.
 */
using System;
using FishStructs;
using QWData;
using QWLib;
using static QWLib.Utility;

namespace QWPacket
{
	public class RecvSyncScene : RecvSceneInfo
	{
		protected override bool OnRecv()
		{
			SyncSceneRespone info = null;
			ISceneInfo scene = null;
			
			info = new SyncSceneRespone(msgdata);
			if (info == null)
			{
				return false;
			}
			scene = DataModule<DataGame>.Instance.scene;
			if (scene.id == info.sceneId)
			{
				scene.recvTime = DateTime.Now.Ticks;
				scene.useTime = (float)info.usetime / 1000f;
				// Status 0 means frozen, just as state 0 does in the scene state message.
				scene.isFrozen = info.status == 0;
				if (scene.isFrozen)
				{
					EventSystem.SendEvent(Event_GAME.ScenePause);
				}
			}
			else
			{
				scene = DataModule<DataGame>.Instance.scene;
				scene.Clear();
				scene.recvTime = DateTime.Now.Ticks;
				scene.id = info.sceneId;
				scene.useTime = (float)info.usetime / 1000f;
				scene.isFrozen = info.status == 0;
				info.fishdata.ForEach(delegate(FishData i)
				{
					scene.addDeadFish(i.fishid);
				});
				readSceneConfig(scene.id);
				EventSystem.SendEvent(Event_GAME.sceneChange);
			}
			return true;
		}
	}
}
