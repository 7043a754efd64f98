/*
 * Application navigation: holds the current scene controller, window managers and global UI root.
 * It drives scene loading, error scene jumps, login, game start, auto update and quitting.
 */
using QWLib;
using UnityEngine;

/// <summary>
/// 管理应用与场景导航
/// </summary>
public interface IMainController
{
    IController curController { get; set; }

    Transform GlobalUITrans { get; }

    IWindowManager globalWindowMgr { get; }

    IWindowManager windowMgr { get; }

    bool isUseSkin { get; }

    void loadScene(SCENE scene);

    void goNextScene();

    void quitGame(bool needQuery = true);

    void JumpErrorScene(LoadSceneFinish func);

    void InitFinish();

    void AutoUpdate(string url);

    void StartGame();

    void StartLogin();
}
