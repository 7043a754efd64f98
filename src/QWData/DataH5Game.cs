using System.Collections.Generic;
using System.Diagnostics;
using QWLib;
using Debug = UnityEngine.Debug;

namespace QWData
{
    /// <summary>
    /// H5游戏 数据
    /// </summary>
    public class DataH5Game : DataModule<DataH5Game>
    {
        public emH5GameStatus H5GameStatus { get; set; }
        
        #region 参数

        /// <summary>
        /// 消耗
        /// </summary>
        private List<CurrencyData> _costList = new List<CurrencyData>();
        public List<CurrencyData> costList => _costList;

        /// <summary>
        /// 限制
        /// </summary>
        private List<CurrencyData> _limitList = new List<CurrencyData>();
        public List<CurrencyData> limitList => _limitList;

        #endregion

        #region 生命周期

        public override void OnLogin()
        {
            base.OnLogin();
            // The status is reset on each login. The cost and limit lists are not cleared here.
            H5GameStatus = emH5GameStatus.None;
        }

        #endregion
    }
}
