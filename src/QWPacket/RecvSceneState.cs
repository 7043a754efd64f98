/*
 * Pauses or resumes the current scene and ignores messages for any other scene id. State 0 freezes
 * the scene; any other state unfreezes it and resets useTime and recvTime before SceneResume is
 * raised.
 */
using System;
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
	public class RecvSceneState : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			SceneStateRespone info = null;
			ISceneInfo scene = null;
			info = new SceneStateRespone(msgdata);
			scene = DataModule<DataGame>.Instance.scene;
			if (info.sceneid != scene.id)
			{
				return false;
			}
			if (info.state != 0u)
			{
				scene.isFrozen = false;
				scene.useTime = (float)info.usetime / 1000f;
				scene.recvTime = DateTime.Now.Ticks;
				EventSystem.SendEvent(Event_GAME.SceneResume);
			}
			else
			{
				scene.isFrozen = true;
				EventSystem.SendEvent(Event_GAME.ScenePause);
			}
			return true;
		}
	}
}
