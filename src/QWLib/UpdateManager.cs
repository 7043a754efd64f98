/*
 * Drives the session with the update server. connect asks ConnectManager for the link and starts a
 * watchdog coroutine, and the connection callbacks move the shared status field. finish and
 * UpateVersion mark the reads as done. The watchdog retries up to twice, then sends
 * Event_Update.readSucc anyway so the flow moves on. A newer client version with a url instead
 * stops on a prompt that opens that url.
 */
using System;
using System.Collections;
using UnityEngine;
using QWLib;
using QWPacket;
using ValbeRo;

namespace QWLib
{
public class UpdateManager : MonoManagerBase< UpdateManager, IUpdateManager >,IUpdateManager
{
    /// <summary>
    /// _rCount counts watchdog retries, _recvCount counts finish calls, and _bShowUpdate is set
    /// once the upgrade prompt is shown.
    /// </summary>
    int _rCount;
    int _recvCount;
    bool _bShowUpdate=false;
    public enum STATUS
    {
        Idle,
        Connting,
        DisConnect,
        ConntFailed,
        Reading,
        Finish,
    }

    STATUS _status;
    public STATUS status
    {
        get
        {
            return _status;
        }
        set
        {
            _status = value;
        }
    }
    public override void Clear()
    {
        status = STATUS.Idle;
        _rCount = 0;
    }

    public void connect()
    {
        _bShowUpdate = false;    
        status = STATUS.Connting;
        Debug.Log("连接Update服务端");
        if (!ConnectManager.Instance.Connect(ServerType.UPDATE_SERVER, true))
        {
            status = STATUS.ConntFailed;
        }
        // A new watchdog starts on every call, including retries, and it runs even when the
        // connect request failed at once.
        StartCoroutine(reconnect());
    }

    IEnumerator reconnect()
    {
        int retryTimes = 0;
        // Polls once a second for up to 11 seconds (retryTimes 0 to 10) and leaves early on
        // disconnect, failure or finish. A connection still in Reading is treated as stuck once
        // the time runs out.
        while (retryTimes <= 10)
        {
            yield return new WaitForSeconds(1);

            retryTimes++;
            if (status == STATUS.DisConnect || status == STATUS.ConntFailed || status == STATUS.Finish)
                break;
        }

        if (status == STATUS.Finish)
            yield break;
        if (_bShowUpdate)
            yield break;

        if (!Extension.IsNullOrDestroyed(ControllerBase<UpdateController>.Instance)
            && !Extension.IsNullOrDestroyed(ControllerBase<UpdateController>.Instance.updatePanel))
        {
            ControllerBase<UpdateController>.Instance.updatePanel.setText(LanguageManager.getValueEx(1008));
        }
        ConnectManager.Instance.SwitchServerIndex(ServerType.UPDATE_SERVER);
        ConnectManager.Instance.Disconnect(ServerType.UPDATE_SERVER);

        // With _rCount at 0 and then 1 the connection is tried again, so there are three attempts
        // in all. After that, readSucc is sent so the flow continues without the update data.
        if (_rCount < 2)
        {
            yield return new WaitForSeconds(1);
            _rCount++;
            connect();
        }
        else
        {
            EventSystem.SendEvent(Event_Update.readSucc, null);
        }
    }

    public override void OnConnect(ServInfo serv)
    {
        if (serv == null)
            return;
        if (serv.nType != ServerType.UPDATE_SERVER)
        {
            return;
        }
        status = STATUS.Reading;
        Debug.Log(String.Format("connect update Server Succ"));

        ManagerBase<SwitchManager, ISwitchManager>.Instance.ReqUpdateServer();
        ReqMsgBase.GetNewItem<ReqNotice>().req();
        ReqMsgBase.GetNewItem<ReqQueryDictUpdateCommon>().Request();
        ReqMsgBase.GetNewItem<ReqUpdateList>().req();
        EventSystem.SendEvent(Event_Update.connectSucc, null);
    }

    public override void OnDisconnect(ServInfo serv)
    {
        if (serv == null)
            return;
        if( serv.nType == ServerType.UPDATE_SERVER )
        {
            status = STATUS.DisConnect;
        }
        else
        {
            return;
        }
        
        // Clearing the count here means replies counted on a dropped connection do not carry over
        // to the next attempt.
        _recvCount = 0;
    }
    public override void OnConnectFailed(ServInfo serv)
    {
        if (serv == null)
            return;

        if (serv.nType != ServerType.UPDATE_SERVER)
        {
            return;
        }

        status = STATUS.ConntFailed;
    }

    /// <summary>
    /// Two calls are needed. Only the second one sets Finish, resets both counters and raises
    /// readSucc.
    /// </summary>
    public void finish()
    {
        _recvCount ++;
        if(_recvCount >= 2 )
        {
            _recvCount = 0;
            _rCount = 0;
            status = STATUS.Finish;
            EventSystem.SendEvent(Event_Update.readSucc, null);
        }
    }

    public void UpateVersion(uint vercode, string url)
    {
        // An equal or older version, or a newer one with no url, counts as one of the two finish
        // calls.
        if (vercode > Singleton<ClientInfo>.Instance.verCode)
        {
            if (Extension.IsNullOrEmpty(url))
            {
                finish();
                return;
            }
            // Setting _bShowUpdate stops the watchdog from disconnecting and retrying while the
            // prompt is shown.
            _bShowUpdate = true;
            SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.JumpErrorScene(null);            
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, "升级", delegate {
                MonoManagerBase<BrowersManager, IBrowersManager>.Instance.showByBrowser(url);
            } );
            MessageNotify.Instance.showNotify("检测到新版本", String.Empty, false, true);
        }
        else
        {
            finish();
        }
    }
}
}
