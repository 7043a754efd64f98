/*
 * Keeps per-session game state: the gold-consumption flag, the quit and money-warning flags, room
 * and scene info, and the money won in the current round. Login and entering a game zero
 * gainMoney. Entering the hall shows the diamond settlement window once for any gain, then zeroes
 * it. Leaving a game clears everything unless another game is being joined.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using QWLib;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace QWData
{
    /// <summary>
    /// 游戏数据
    /// </summary>
    public class DataGame : DataModule<DataGame> {
        //是否退出游戏
        public bool isQuit;

        /// <summary>
        /// 是否花费金币状态
        /// </summary>
        public bool isConsumeGold { [MethodImplAttribute(MethodImplOptions.NoInlining)]get; [MethodImplAttribute(MethodImplOptions.NoInlining)]set; }

        //结算显示金钱不足
        public bool hasShowTooMuchMoney = false;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void Init()
        {
            Clear();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void OnLogin()
        {
            base.OnLogin();
            gainMoney = 0;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void OnEnterHall()
        {
            base.OnEnterHall();

            // gainMoney is zeroed only when the window is actually opened, so with the switch off
            // the amount is kept.
            if (gainMoney > 0 && DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.DIAMOND_EXCHANGE, false))
            {
                WindowManager.AddWindow<CatchDiamondSettlementWindow> (CreateWinMode.CloseCurWin, false, true, gainMoney);

                gainMoney = 0;
            }
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void OnEnterGame()
        {
            base.OnEnterGame();

            gainMoney = 0;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void OnLeaveGame()
        {
            base.OnLeaveGame();

            // While joining another game, room and scene are kept for that game instead of being
            // cleared.
            if (!QWLib.MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.isInGameToJoin)
            {
                Clear();
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ResetData()
        {
            Clear();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void Clear()
        {
            base.Clear();

            // After every clear, gold consumption is back on by default.
            isConsumeGold = true;

            // Room and scene are cleared in place rather than replaced, so references taken from
            // room and scene stay valid.
            _room.Clear();
            _scene.Clear();

            isQuit = false;
            hasShowTooMuchMoney = false;
        }

        //包厢
        private RoomInfo _room = new RoomInfo();

        /// <summary>
        /// 包厢信息
        /// </summary>
        public IRoomInfo room { [MethodImplAttribute(MethodImplOptions.NoInlining)]get { return _room; } }

        //场景
        private SceneInfo _scene = new SceneInfo();

        /// <summary>
        /// 场景信息
        /// </summary>
        public ISceneInfo scene { [MethodImplAttribute(MethodImplOptions.NoInlining)]get { return _scene; } }

        /// <summary>
        /// 该局赢取的金币
        /// </summary>
        public uint gainMoney { get; set; }
    }
}
