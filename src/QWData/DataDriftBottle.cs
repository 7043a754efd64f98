/*
 * Keeps the drift-bottle condition data passed to SetCondition and turns bottle error codes into
 * localized tip strings. GetRemainErrCount reads ConditionData, so SetCondition must have been
 * given a model first; until then the field is null.
 */
using QWLib;

namespace QWData
{
    public class DataDriftBottle : DataModule<DataDriftBottle>
    {
        private DriftBottleConditionModel _conditionData;

        #region 设置顺风条件
        public DriftBottleConditionModel ConditionData
        {
            get { return _conditionData; }
        }
        public void SetCondition(DriftBottleConditionModel conditionData)
        {
            _conditionData = conditionData;
        }
        #endregion

        public int GetRemainErrCount()
        {
            // Remaining code attempts. For example, maxErrCount 5 and curErrCount 2 give 3; the
            // result goes negative if the current count exceeds the maximum.
            return ConditionData.maxErrCount - ConditionData.curErrCount;
        }

        public string GetTipsByErrCode(int result)
        {
            string tips;

            // PropNoEnough and MoneyNoEnough share text key 1026, and any code not listed here
            // yields an empty string.
            switch (result)
            {
                case (int)BottleErrorCode.PropNoEnough:
                    tips = LanguageManager.getValueEx(1026);
                    break;
                case (int)BottleErrorCode.TotalRechargeNoEnough:
                    tips = LanguageManager.getValueEx(10280103);
                    break;
                case (int)BottleErrorCode.VipNoEnough:
                    tips = LanguageManager.getValueEx(10280107);
                    break;
                case (int)BottleErrorCode.MoneyNoEnough:
                    tips = LanguageManager.getValueEx(1026);
                    break;
                case (int)BottleErrorCode.TodayChangePwdReachLimit:
                    tips = LanguageManager.getValueEx(10280100);
                    break;
                case (int)BottleErrorCode.VerifyCodeErr:
                    tips = LanguageManager.getValueEx(10280108);
                    break;
                case (int)BottleErrorCode.OperateCD:
                    tips = LanguageManager.getValueEx(10280105);
                    break;
                case (int)BottleErrorCode.NotHaveBottle:
                    tips = LanguageManager.getValueEx(10280104);
                    break;
                case (int)BottleErrorCode.GetUserInfoFailed:
                    tips = LanguageManager.getValueEx(10280106);
                    break;
                case (int)BottleErrorCode.BottleNotExist:
                    tips = LanguageManager.getValueEx(10280102);
                    break;
                case (int)BottleErrorCode.BottleOpenFailed:
                    tips = LanguageManager.getValueEx(10280101);
                    break;
                default:
                    tips = string.Empty;
                    break;
            }

            return tips;
        }

    }

    /// <summary>
    /// Holds the limits and counters for the drift-bottle feature; the VIP and recharge thresholds
    /// are unsigned, while the counts are signed ints.
    /// </summary>
    public class DriftBottleConditionModel
    {
        public uint vip;                // vip限制
        public uint totalRecharge;      // 累充限制
        public int maxBottleCount;      // 漂流瓶最大数量
        public int curBottleCount;      // 当前拥有漂流瓶数量
        public int maxErrCount;         // 最大输入激活码错误次数
        public int curErrCount;         // 当前输入激活码错误次数
        public int duration;            // 修改密码的时间限制
        public int maxChangePwdCount;   // 最大修改密码次数
    }
}
