/*
 * Shows or hides the hall background's theme effects object at awake, according to the
 * THEME_EFFECTS switch.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using QWPacket;
using QWData;
using QWLib;
using System.Runtime.CompilerServices;
using Beebyte.Obfuscator;

public class HallMainPanel : QWMonoBehaviour	{
	protected override void onAwake()	{
		base.onAwake();
		GameObject gameObject = this._transform.FindChildObj("backgroud/ThemeEffects", false);
		// The effects child may be absent, so the switch is only applied when it was found.
		if (!gameObject.IsNullOrDestroyed())		{
			gameObject.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.THEME_EFFECTS, false));
		}
	}

	public void test()	{
		MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.ReqMake("4", "4444");
	}
}
