/*
 * Reads a hall ID-info limit response and, when its result is 1, queries the real-name switch
 * through DataSwitch.
 */
using FishStructs;
using QWData;
using UnityEngine;
using QWPacket;
using QWLib;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
namespace QWPacket
{
public class RecvAuthenticationFlag : RecvMsgBase
{
    protected override bool OnRecv()
    {
        protoHallLimitIdInfoResponse _Temp = new protoHallLimitIdInfoResponse(msgdata);
        if (_Temp.result==1)
        {
            bool isShow = DataSwitch.Instance.SwitchFlag(SwitchDefine.REAL_NAME);
        }
        // Returns true for every result value.
        return true;
    }

}
}
