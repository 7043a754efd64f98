/*
 * Sets up the loading screen. It picks a background sprite from the current scene data. When a
 * game join is pending, it targets the game scene and enters the room, then shows the wait window.
 */
using System;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class LoadingController : QWLib.ControllerBase<LoadingController>
{
    private Image _imgBackground;
    public bool isInit = false;
    public Sprite[] picList;

    protected override void onStart()
    {
        base.onStart();
        _imgBackground = UITools.findChild<Image>(_transform, "LoadingPanel/backgroud");
        string backPic = DataModule<DataGame>.Instance.scene.backPic;
        // For example "bkg3" gives index 3 and picList[2]; index 0 or an index beyond the array
        // keeps the existing sprite.
        int index = Convert.ToInt32(backPic.Replace("bkg", ""));
        if (index > 0 && picList != null && picList.Length >= index)
            _imgBackground.sprite = picList[index - 1];
        if (JoinGameManager.Instance.isInGameToJoin)
        {
            _nextScene = SCENE.GAME;
            isInit = true;
            JoinGameManager.Instance.OnEnterGameRoom();
        }
        WaitWindow.Instance.show();
    }
}
