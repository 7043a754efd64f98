/*
 * Hall broadcast strip, set up the same way as the game one: a 12-second scroll, Fish broadcast
 * messages and a localized fallback text.
 */
using UnityEngine;
using QWLib;


public class HallBroadcastMgr : BaseBroadcastMgr {
    protected override void onAwake() {
        capacity = 1;

        tweenTime = 12f;
        _defaultMsg = LanguageManager.getValueEx(10200002);
    }

    protected override string getMsg() {
        return QWData.DataModule<QWData.DataBroadcast>.Instance.getData(QWData.BroadcastType.Fish, false);
    }
}
