/*
 * Parses a gift-shop login response from the received message data and stores its token as the
 * account's access token.
 */
using FishStructs;
using QWLib;
using QWPacket;

using UnityEngine;
namespace QWPacket
{
	public class RecvAccessToken : RecvMsgBase
	{
		protected override bool OnRecv()
		{

            GiftShopLoginResponse _Info = new GiftShopLoginResponse(msgdata);

            ManagerBase<AccountManger, IAccountManger>.Instance.SetAccessToken(_Info.token);
			return true;
		}
	}
}
