/*
 * Maps a task type id to the action that takes the player to where the task can be done. Fishing
 * tasks start a quick game join, sign-in and competition tasks show a notification, and the
 * recharge task opens the market window in place of the current one.
 */
using UnityEngine;
using DG.Tweening;
using QWData;
using QWLib;
using System.Xml.Serialization;

public class TaskEventDelegate
{
    public enum TaskType
    {
        HitFish = 1,                //捕获一条鱼
        IntoRoom = 2,               //进入游戏房间
        HitFishGameRoom = 3,        //参与渔场射击
        HitFishNum = 6,             //指定鱼条数
        SignIn = 7,                 //完成签到
        SharpeTime = 8,             //游戏(捕鱼大师)时长
        OnlineTime = 9,             //完成在线时长
        HitFishCoin = 10,           //捕获金币
        JoinCompet = 11,            //参与竞技
        JoinTalent = 12,            //参与比赛
        AccumulateRecharge = 13,                     //充值一次
    }
    public TaskEventDelegate()
    {
    }

    public void onEvent(uint eventId)
    {
        // The cast does not check the value, so ids with no case below, such as 2, 8, 9 or
        // undefined numbers, do nothing.
        TaskType eventType = (TaskType)eventId;

        switch (eventType)
        {
            case TaskType.HitFish:
            case TaskType.HitFishGameRoom:
            case TaskType.HitFishNum:
            case TaskType.HitFishCoin:
                MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.fastJoinGame();
                break;
            case TaskType.SignIn:
            case TaskType.JoinTalent:
            case TaskType.JoinCompet:
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10500032), null);
                break;
            case TaskType.AccumulateRecharge:
                      WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, null);
                      break;
        }
    }
}
