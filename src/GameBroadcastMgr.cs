/*
 * Game broadcast strip that scrolls for 12 seconds per pass, reads Fish broadcast messages, and
 * falls back to a localized text when none is returned.
 */
using UnityEngine;
using QWLib;


public class GameBroadcastMgr : BaseBroadcastMgr {
    protected override void onAwake() {
        capacity = 1;

        tweenTime = 12f;
        _defaultMsg = LanguageManager.getValueEx(10200002);
    }

    protected override string getMsg() {
        return QWData.DataModule<QWData.DataBroadcast>.Instance.getData(QWData.BroadcastType.Fish, false);
    }
}
