/*
 * Holds the pirate-ship activity state on the DataActivityBase singleton: a countdown that starts
 * at 10, the latest guess result, and a list of table positions. The guess result object is
 * created once and handed out by reference.
 */
using System.Collections.Generic;
using FishStructs;
using QWLib;
using UnityEngine;

namespace QWData
{
    /// <summary>
    /// 海盗船 猜牌 开宝 代码
    /// </summary>
    public class DataPirateShip : DataActivityBase<DataPirateShip>
    {
        private int _countDown = 10;

        /// <summary>
        /// 猜牌结果
        /// </summary>
        private GuessResultModel _guessResult = new GuessResultModel();
        
        /// <summary>
        /// 牌桌位置列表
        /// </summary>
        protected List<Vector3> _cardPointList = new List<Vector3>();

        /// <summary>
        /// Runs the base initialisation, then tags this instance with the PirateShip activity type.
        /// </summary>
        override public void Init()
        {
            base.Init();
            _opActivityType = OpActivityType.PirateShip;
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        public int CountDown { get { return _countDown; } set { _countDown = value; } }
        
        public GuessResultModel GuessResult { get { return _guessResult; } }
        
        /// <summary>
        /// Returns the live list, so anything a caller adds changes this shared instance.
        /// </summary>
        public List<Vector3> CardPointList { get { return _cardPointList; } }
    }
}
