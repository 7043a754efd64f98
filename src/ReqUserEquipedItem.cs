/*
 * Sends the game server a worn-items request for the current user's uin; GunEquipItem calls it
 * when an equip countdown ends.
 */
using FishStructs;
using QWLib;
using QWData;
using System.Runtime.CompilerServices;

public class ReqUserEquipedItem : ReqMsgBase
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void req()
	{
		protoUserWearedItemsRequest protoUserWearedItemsRequest = new protoUserWearedItemsRequest();
		protoUserWearedItemsRequest.uin = DataModule<DataUser>.Instance.uin;
		Send(protoUserWearedItemsRequest, ServerType.GAME_SERVER);
	}
}
