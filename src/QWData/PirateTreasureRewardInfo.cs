/*
 * Stores one treasure reward as a user id and a score. SetData sets both together; read-only
 * properties return them.
 */
using FishStructs;
using QWLib;

namespace QWData
{
    public class PirateTreasureRewardInfo
    {
        private uint _uid;
        private int  _score;

        public uint Uid { get { return _uid; } }
        public int Score { get { return _score; } }

        /// <summary>
        /// 开宝奖励信息
        /// </summary>
        public void SetData(uint uid,int score)
        {
            _score = score;
            _uid = uid;
        }
    }
}
