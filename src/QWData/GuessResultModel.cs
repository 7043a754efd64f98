/*
 * Holds the outcome of one card guess, decoded from five string fields in the order result,
 * continue, round, magnification, total coin. Only SetData writes the fields, so the properties
 * show whatever the last accepted array set.
 */
using QWLib;
using UnityEngine;

namespace QWData
{
    /// <summary>
    /// 猜牌结果
    /// </summary>
    public class GuessResultModel
    {
        /// <summary>
        /// 猜牌结果是否正确
        /// </summary>
        private bool _result;
        
        /// <summary>
        /// 是否继续
        /// </summary>
        private bool _continue;
        
        /// <summary>
        /// 牌的剩余张数
        /// </summary>
        private int  _round;
        
        /// <summary>
        /// 猜牌奖励倍率
        /// </summary>
        private int  _magnification;
        
        /// <summary>
        /// 猜牌获得的金币
        /// </summary>
        private int  _totalCoin;

        public bool Result { get { return _result; } }

        public bool Continue { get { return _continue; } }

        public int Round { get { return _round; } }

        public int Magnification { get { return _magnification; } }

        public int TotalCoin { get { return _totalCoin; } }

        /// <summary>
        /// 猜牌结果赋值
        ///  result|cont|round|magnification|totalCoin
        /// </summary>
        public void SetData(string[] data)
        {
            // Null or any length but five keeps the previous values. int.Parse throws on a
            // non-numeric field, and any fields already assigned before it stay changed.
            if (data == null || data.Length != 5)
            {
                return;
            }
            //result 1:猜对 其他:猜错
            int result = int.Parse(data[0]);
            // Only the exact value 1 counts as correct; 0, 2 or -1 all set false.
            if (result == 1)
            {
                _result = true;
            }
            else
            {
                _result = false;
            }
            //cont 1:继续 其他:不继续
            int cont = int.Parse(data[1]);
            // As with the result, only 1 means continue; every other number means stop.
            if (cont == 1)
            {
                _continue = true;
            }
            else
            {
                _continue = false;
            }
            //round 剩余牌数
            _round = int.Parse(data[2]);
            //magnification 倍率
            _magnification = int.Parse(data[3]);
            //totalCoin 总共获得的金币数
            _totalCoin = int.Parse(data[4]);
        }
    }
}
