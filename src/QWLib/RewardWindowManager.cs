/*
 * Opens the reward window for a reward id. RewardManager looks up the reward and hands its data
 * back through a callback. When it has items, they go to RewardWindow either as a sub window or as
 * a new window that closes the current one; an empty list only logs an error.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;
using LitJson;
using QWData;
using UnityEngine.UI;

namespace QWLib
{
    public class RewardWindowManager : MonoManagerBase<RewardWindowManager, IRewardWindowManager>,IRewardWindowManager
    {
        public void ShowRewards(uint rewardId, bool isSubWin = true)
        {
            ManagerBase<RewardManager,IRewardManager>.Instance.getReward(rewardId, rewardData =>
           {
               if (rewardData.rewardItems.Count > 0)
               {
                    if (isSubWin)
                    {
                        WindowManager.AddSubWindow<RewardWindow>(false, true, rewardData.rewardItems);
                    }
                    else
                    {
                        WindowManager.AddWindow<RewardWindow>(CreateWinMode.CloseCurWin, false, true, rewardData.rewardItems);
                    }

               }
               else
               {
                   Debug.LogError("rewardItems count = 0");
               }
           });
        }

    }
}
