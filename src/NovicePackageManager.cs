/*
 * Tracks whether the server judges the player new for the novice gift. SendNewUserGiftReq sends
 * the query, and the reply arrives through OnRecvNewUserGiftInfo, which stores the flag in
 * DataUser and broadcasts recvNewUserGiftInfo. After each recvRechargeEx event, a user still
 * marked new is queried again while the NOVICEPACKS_V2 switch is on. ShowNoviceReward fetches a
 * reward by id and opens NoviceRewardWindow with its items.
 */
using QWData;
using QWLib;
using UnityEngine;

/// <summary>
/// 新手封包管理器
/// </summary>
public class NovicePackageManager : MonoManagerBase<NovicePackageManager, INovicePackageManager>, INovicePackageManager
{
    #region INovicePackageManager
    public override void Init()
    {
        base.Init();
        Register(Event_Commen.recvRechargeEx, onAlnonixSucceeded);

    }

    /// <summary>
    /// 向服务器请求新手礼包信息
    /// </summary>
    public void SendNewUserGiftReq()
    {
        ReqMsgBase.GetNewItem<QWPacket.ReqQueryNewUserGift>().req();
    }

    /// <summary>
    /// 根据服务器返回结果，执行相应操作
    /// </summary>
    /// <param name="isNewUser">是否是被判定为新手</param>
    public void OnRecvNewUserGiftInfo(bool isNewUser)
    {
        DataModule<DataUser>.Instance.UserGiftInfo.isNewUser = isNewUser;
        EventSystem.SendEvent(Event_UI.recvNewUserGiftInfo, null);
    }
    #endregion
    private void onAlnonixSucceeded(int id, object param)
    {
        // Both the switch and the stored flag must be true. Once a reply sets isNewUser to false,
        // later recvRechargeEx events send no query.
        if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.NOVICEPACKS_V2, false))
        {
            if (DataModule<DataUser>.Instance.UserGiftInfo.isNewUser)
            {
                SendNewUserGiftReq();
            }
        }
    }

    public void ShowNoviceReward()
    {
        ManagerBase<RewardManager, IRewardManager>.Instance.getReward(55, (data) =>
        {
            if (!Extension.IsNullOrDestroyed(data))
            {
                var info = (RewardData)data;
                if (info.rewardItems.Count > 0)
                {
                    // The window opens in CloseCurWin mode. An empty item list, or data that is
                    // null or destroyed, only logs an error.
                    WindowManager.AddWindow<NoviceRewardWindow>(CreateWinMode.CloseCurWin, false, true, info.rewardItems);
                }
                else
                {
                    Debug.LogError("rewardItems count = 0");
                }
            }
            else
            {
                Debug.LogError("rewardItems count = 0");
            }
        });
    }

}
