/*
 * Decodes the user's present-info response, copies its counts and limits into a new
 * UserPresentInfo and broadcasts that object as a recvUserPresentInfoNotify UI event.
 */
using QWLib;
using FishStructs;
using QWData;

namespace QWPacket
{
    public class RecvUserPresentInfo : RecvMsgBase
    {
        public RecvUserPresentInfo()
            : base()
        {

        }

        protected override bool OnRecv()
        {
            protoUserPresentInfoResponse info = new protoUserPresentInfoResponse(msgdata);
            // Each field is copied one to one with no conversion or checks, so listeners see the
            // server's values as sent.
            UserPresentInfo pPesentInfo = new UserPresentInfo();

            pPesentInfo.leftPresentPriceToday = info.leftPresentPriceToday;  //剩余赠送额度
            pPesentInfo.costPoint = info.costPoint;    //消耗的金豆

            pPesentInfo.presentDailyMaxTimes = info.presentDailyMaxTimes;    //每天最大赠送次数
            pPesentInfo.presentSingleMaxPoint = info.presentSingleMaxPoint;  //单次赠送最大金额
            pPesentInfo.leftTodayTimes = info.leftTodayTimes; //今日剩余赠送次数
            pPesentInfo.curLevelMaxPoint = info.curLevelMaxPoint;
            pPesentInfo.leftPointToday = info.leftPointToday; //剩余赠送总量
            pPesentInfo.leftTotalTimes = info.leftTotalTimes;//剩余赠送额度


            // The method returns true whatever the field values are.
            EventSystem.SendEvent(Event_UI.recvUserPresentInfoNotify, pPesentInfo);

            return true;
        }
    }
}
