/*
 * Result popup that the player cannot cancel. It shows the score from its PirateTreasureRewardInfo
 * data and closes itself three seconds after it is shown.
 */
using System.Collections;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class PirateTreasureResultWindow : WindowBase 
{
    private Text _numberCount = null;

    protected override void onAwake()
    {
        base.onAwake();

        _canCancel = false;

        _numberCount = UITools.findChild<Text>(transform, "Result/Number/Gold");

    }
    protected override void onStart()
    {
        base.onStart();

        var rewardInfo = _data as PirateTreasureRewardInfo;

        // The cast yields null when the data is not reward info, so the window logs the problem
        // and closes at once.
        if(rewardInfo.IsNullOrDestroyed())
        {
            QWDebug.Error("PirateRewardInfo is null");
            Close();
            return;
        }

        _numberCount.text = rewardInfo.Score.ToString();
    }

	protected override void onShow()
	{
		base.onShow();
		StartCoroutine("DoCountDown");
	}

	private IEnumerator DoCountDown()
	{
		// The loop runs only once: after the wait the coroutine stops and closes the window.
		while (true)
		{
			yield return new WaitForSeconds(3.0F);
			StopCoroutine("DoCountDown");
			onClose();
			break;
		}
	}
}
