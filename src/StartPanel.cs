/*
 * Drives the launcher's status text, download slider and update-size label. Start resets and hides
 * the slider, then calls StartNoAb, which goes straight to MainController.StartGame. StartAbUpdate
 * is the other route: it registers a handler for each Event_START stage, shows the version-check
 * message and starts the asset-bundle check. The events then move the UI through download, unzip
 * and finish, and the Nothing, Finish and Failed outcomes all end in StartGame.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using QWLib;
using System.Collections.Generic;
using ValbeRo;

public class StartPanel : QWMonoBehaviour
{
    Text _status;

    Slider _download;


    int _downCount = 0;
    Text _updateSize;

    void Awake()
    {
        _status = _transform.FindChild<Text>("Status");
        _updateSize = _transform.FindChild<Text>("UpdateSize");
        _download = _transform.FindChild<Slider>("DownloadSlider");
        // The size label stays hidden until OnDownStart reports a package size.
        _updateSize.gameObject.SetActive(false);
    }

    void Start()
    {
        if (!_download.IsNullOrDestroyed())
        {
            _download.value = 0;
            _download.gameObject.SetActive(false);
        }
        StartNoAb();
    }

    /// <summary>
    /// 开启ab包更新
    /// </summary>
    void StartAbUpdate()
    {
        Register(Event_START.Init, OnInit);
        Register(Event_START.Finish, OnFinish);//更新成功
        Register(Event_START.Nothing, OnNothing);//无需更新
        Register(Event_START.Failed, OnFailed); //更新失败

        Register(Event_START.DownStart, OnDownStart);
        Register(Event_START.Downloading, OnDownloading);
        Register(Event_START.DownFinish, OnDownFinish);
        Register(Event_START.UnZipStart, OnUnZipStart);

        SetMessage(StartLanguageManager.GetString(171030009));
        StartCoroutine(CheckUpdateAB());
    }

    IEnumerator CheckUpdateAB()
    {
        // WaitForSeconds uses scaled time, so the check starts 0.1 s later and waits for as long
        // as Time.timeScale is 0.
        yield return new WaitForSeconds(0.1f);
        AssetBundleUpdateManager.Instance.StartCheckUpdateAB();
    }

    void StartNoAb()
    {
        MainController.Instance.StartGame();
    }

    /// <summary>
    /// 初始化资源更新
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    void OnInit(int id, object param)
    {
        SetMessage(StartLanguageManager.GetString(171030009));
    }

    /// <summary>
    /// 更新文件下载开始
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    void OnDownStart(int id, object param)
    {
        _download.gameObject.SetActive(true);

        _updateSize.gameObject.SetActive(true);
        // param must be non-null here, because ToString is called on it.
        _updateSize.text = string.Format("更新包大小:{0}", param.ToString());

        SetProgress("资源下载 ({0})", 0);
    }

    /// <summary>
    /// 设置下载进度条
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="percent"></param>
    void SetProgress(string msg, float percent)
    {
        // percent is a fraction from 0 to 1: 0.4567 becomes 45.67, is formatted as "45.7%" into
        // msg's {0}, and the slider takes the raw 0.4567. A message with no {0}, such as the unzip
        // text, is shown unchanged.
        float per = percent * 100;
        string progress = per.ToString("0.#") + "%";

        SetMessage(string.Format(msg, progress));

        _download.value = percent;
    }

    /// <summary>
    /// 更新文件下载中
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    void OnDownloading(int id, object param)
    {
        // Convert.ToSingle turns a null param into 0 and throws if param cannot be converted to a
        // number.
        float progress = Convert.ToSingle(param);
        SetProgress("资源下载 ({0})", progress);
    }

    /// <summary>
    /// 更新文件下载中完成
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    void OnDownFinish(int id, object param)
    {
        SetProgress("下载完成{0}, 加载中...", 1);
        // The cast throws InvalidCastException unless the DownFinish event carries an HttpFile.
        // The unzip runs as a coroutine on this panel, so it stops if the panel's GameObject is
        // deactivated or destroyed.
        HttpFile httpFile = (HttpFile)param;
        StartCoroutine(AssetBundleUpdateManager.Instance.GetAbUpdateFileParse().UnZip(httpFile));

    }

    void OnUnZipStart(int id, object param)
    {
        SetProgress("开始解压", 1);
    }

    void OnNothing(int id, object param)
    {   
        //无需更新
        Debug.Log("StartPanel:OnNothing");
        SetMessage("已是最新版本");
        MainController.Instance.StartGame();

    }

    void OnFinish(int id, object param)
    {
        //更新成功，加载游戏场景
        Debug.Log("StartPanel:OnFinish");

        SetProgress("更新完成，加载中...", 1);
        MainController.Instance.StartGame();
    }

    void OnFailed(int id, object param)
    {
        //更新失败
        Debug.Log("StartPanel:OnFailed");
        SetMessage("开始游戏");
        MainController.Instance.StartGame();

    }

    /// <summary>
    /// 设置启动器的状态.
    /// </summary>
    /// <param name="msg"></param>
    void SetMessage(string msg)
    {
        _status.text = msg;
    }


}
