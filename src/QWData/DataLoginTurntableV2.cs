/*
 * Holds client state for the LoginTurntableV2 activity. This covers consecutive login days,
 * remaining free spins, spin status, free and paid spin results, VIP and login-streak bonus
 * tables, cumulative recharge rewards and a countdown. The fields are plain storage set from
 * outside, and Init only tags the instance with its activity type. The result and recharge objects
 * are created once and exposed read-only, so callers change their contents rather than replace
 * them.
 */
using System.Collections.Generic;
using QWLib;
using QWPacket;

namespace QWData
{
    /// <summary>
    /// 登陆转盘任务数据V2
    /// </summary>
    public class DataLoginTurntableV2 : DataActivityBase<DataLoginTurntableV2>
    {
        /// <summary>
        /// 连续登录时间
        /// </summary>
        private uint _continuousLogin;
        public uint ContinuousLogin { get => _continuousLogin; set => _continuousLogin = value; }

        /// <summary>
        /// 免费转盘剩余次数
        /// </summary>
        private uint _freeTurntable;
        public uint FreeTurntable { get => _freeTurntable; set => _freeTurntable = value; }

        /// <summary>
        /// 转盘状态
        /// </summary>
        private TurntableStatusEnum _turntableStatus = TurntableStatusEnum.Normal;
        /// <summary>
        /// Defaults to Normal until a status is assigned.
        /// </summary>
        public TurntableStatusEnum TurntableStatus { get => _turntableStatus; set => _turntableStatus = value; }

        /// <summary>
        /// 免费转盘抽奖结果
        /// </summary>
        private AwardResultModel _freeAwardResult = new AwardResultModel();
        /// <summary>
        /// 免费转盘抽奖结果
        /// </summary>
        public AwardResultModel FreeAwardResult => _freeAwardResult;

        /// <summary>
        /// 付费转盘抽奖结果
        /// </summary>
        private AwardResultModel _payAwardResult = new AwardResultModel();
        /// <summary>
        /// 付费转盘抽奖结果
        /// </summary>
        public AwardResultModel PayAwardResult => _payAwardResult;

        /// <summary>
        /// 每日VIP可点击付费转盘次数奖励
        /// </summary>
        public List<uint> VIPBonus;

        /// <summary>
        /// 连续登录X天额外增加免费转盘次数
        /// </summary>
        public List<uint> ConsecutiveDays;

        /// <summary>
        /// 累充额度奖励列表
        /// </summary>
        public List<TurntableRewardModel> RewardList;

        /// <summary>
        /// Created once here. Its property has no setter, so updates go into this same object.
        /// </summary>
        private TurntableRechargeModel _rechargeData = new TurntableRechargeModel();
        public TurntableRechargeModel RechargeData => _rechargeData;

        /// <summary>
        /// 倒计时
        /// </summary>
        private uint _countDown;
        public uint CountDown { get => _countDown; set => _countDown = value; }

        public override void Init()
        {
            base.Init();
            // Tags this data with its activity type after the base initialization has run.
            _opActivityType = OpActivityType.LoginTurntableV2;
        }
    }

    /// <summary>
    /// 每日累充奖励领取情况
    /// </summary>
    public class TurntableRewardModel
    {
        /// <summary>
        /// Reward entries for one cumulative recharge tier. The list is null until it is assigned.
        /// </summary>
        public List<uint> RewardList;
    }
}
