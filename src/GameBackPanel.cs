/*
 * Swaps the background sprite by a name such as "bkg3", which strips to 3 and selects picList[2].
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameBackPanel : QWMonoBehaviour, IGameBackMgr
{
	private Image bgImage;

	private ISceneChangeBgEffectMgr bgEffectMgr;

	public Sprite[] picList;

	private void Awake()
	{
		bgImage = base.transform.findChild<Image>("bgImage");
		bgEffectMgr = _gameObject.GetComponent<SceneChangeBgEffectMgr>();
	}

	public void setBackPic(string strPic, bool playWave)
	{
		int num = 0;
		if (!strPic.IsNullOrEmpty())
		{
			// Without a wave, the current sprite goes to the effect before it is replaced.
			if (!playWave)
			{
				bgEffectMgr.playEffect(bgImage.sprite);
			}
			// Convert.ToInt32 throws if what remains is not numeric.
			num = Convert.ToInt32(strPic.Replace("bkg", string.Empty));
			// A number of 0 or beyond picList's length leaves the sprite unchanged.
			if (num > 0 && picList != null && picList.Length >= num)
			{
				bgImage.sprite = picList[num - 1];
			}
		}
	}
}
