/*
 * Switches a UI image between the closed, open and next-level chest sprites, which it loads by
 * name from one atlas, and plays the multiplier effects. SetChestRes must run before the other
 * handlers. It fills the three sprites and stores the name and level that onChestUpgrade later
 * advances.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using QWLib;

public class PirateTS_ChestUpgrade : MonoBehaviour {
	[Label("宝箱对像")]
	public Image imgChest;

	[Label("宝箱关闭")]
	public Sprite ChestClose;
	
	[Label("宝箱打开")]
	public Sprite ChestOpen;
	
	[Label("下一级宝箱")]
	public Sprite ChestNext;

	[Label("倍数X2")]
	public Transform Multiple2;
	[Label("倍数数字")]
	public Transform MultipleTxt;
	[Label("倍数数字动画")]
	public Animator MultipleAni;

	private string _chestName;
	private int _chestNum;

	public bool SetChestRes(string chestName, int chestNum) {
		_chestName = chestName;
		_chestNum = chestNum;

		// Sprite names are the chest name plus a level number: for "Box" at level 2 it loads
		// "Box2", then "Box2_Open", then "Box3" for the next level.
		ChestClose = GetSprite("Atlas/PirateTreasureShip/PirateTreasureShip",chestName + chestNum); 

		// Only the closed sprite has been reloaded here, so the image shows it before the open and
		// next sprites are loaded.
		onChestClose();

		ChestOpen = GetSprite("Atlas/PirateTreasureShip/PirateTreasureShip",chestName + chestNum + "_Open"); 
		ChestNext = GetSprite("Atlas/PirateTreasureShip/PirateTreasureShip",chestName + (chestNum + 1)); 

		return true;
	}


	private Sprite GetSprite(string path, string sprite){
        var atlas = AtlasManager.Instance.LoadAtlas(path, false);
        if (atlas.IsNullOrDestroyed())
        {
            QWDebug.Error(sprite + " is not in " + path);
            return null;
        }

        Sprite retSprite = atlas.getSprite(sprite,"png");
        // The atlas is cleared as soon as the one sprite has been taken from it.
        atlas.Clear();

		return retSprite;
	}



	public void onChestOpen(){
		imgChest.sprite = ChestOpen;
	}

	public void onChestClose(){
		imgChest.sprite = ChestClose;
	}

	public void onChestUpgrade(){
		imgChest.sprite = ChestNext;
		// At level 4 or above the image keeps the preloaded next sprite and nothing is reloaded.
		if (_chestNum >= 4)
			return;

		_chestNum++;
		// SetChestRes calls onChestClose, so below level 4 the image ends on the new level's
		// closed sprite rather than ChestNext.
		SetChestRes(_chestName, _chestNum);
	}

	public void numMoveTo(){
		Vector3 oldPoint = Multiple2.transform.localPosition;

		var seq = DG.Tweening.DOTween.Sequence();
		// Moves the multiplier to the number's world position over one second, then puts it back
		// at its saved local position.
		seq.Append(Multiple2.transform.DOMove (this.MultipleTxt.position, 1))
		.OnComplete (() => Multiple2.transform.localPosition = oldPoint);

	}

	public void onMultipleJump(){
		MultipleAni.SetTrigger("flash");
		EventSystem.SendEvent (Event_PirateShip.NotifyRefreshTreasureCoinAndRate);
	}

}
