/*
 * Holds a VIP-shown flag and references to the common, VIP and six room lists; Awake sets none of
 * them.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using QWPacket;
using QWData;
using QWLib;
using System.Runtime.CompilerServices;
using Beebyte.Obfuscator;

public class HallRoomListType : QWMonoBehaviour	{
	private void Awake()	{
	}

	private bool isVipRoomShow;

	private GameObject _commonRoomList;

	private GameObject _vipRoomList;

	private GameObject _sixRoomList;
}
