/*
 * Holds the client-side state of the minesweeper red envelope event in one DataModule instance:
 * the activity entry, the leaderboard, selectable amounts, the envelope pool and its filter
 * settings, sent, received and step records, a grab notice, and game-play data. Each collection is
 * created once and exposed only through a getter, so callers fill and clear the same list objects
 * in place rather than replacing them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QWData
{
    /// <summary>
    /// Client-side state for the minesweeper red envelope event.
    /// </summary>
    public class DataMinesweeper : DataModule<DataMinesweeper>
    {

        /// <summary>
        /// Fixed at Minesweeper and exposed read-only; the lookup in opActivityInfoModel matches on
        /// the same enum value directly rather than reading this field.
        /// </summary>
        private OpActivityType _opActivityType = OpActivityType.Minesweeper;

        //活动相关
        private OpActivityInfoModel _opActivityInfoModel;

        public OpActivityType opActivityType
        {
            get
            {
                return _opActivityType;
            }
        }

        public OpActivityInfoModel opActivityInfoModel
        {
            get
            {
                // Retries the lookup whenever the cache is missing or destroyed; List.Find returns
                // null when no Minesweeper entry exists, so this property can return null and will
                // search again on the next read.
                if (_opActivityInfoModel.IsNullOrDestroyed())
                {
                    _opActivityInfoModel =
                        DataModule<DataOpActivity>.Instance.OpActivityList.Find(
                            (o) => o.Type == OpActivityType.Minesweeper);
                }

                return _opActivityInfoModel;
            }
        }

        public uint ActivityId
        {
            get 
            {
                // Reads the cached field, not the lazy property above, so this stays 0 until
                // opActivityInfoModel has been read and has found a matching entry.
                if (!_opActivityInfoModel.IsNullOrDestroyed())
                {
                    return _opActivityInfoModel.ActivityId;
                }

                return 0;
            }      
        }

        //排行榜
        private List<MinesweeperRankModel> _minesweeperRank = new List<MinesweeperRankModel>();

        /// <summary>
        /// Returned by reference, so sorting or refilling it changes what every reader sees.
        /// </summary>
        public List<MinesweeperRankModel> MinesweeperRank
        {
            get
            {
                return this._minesweeperRank;
            }
        }

        //可选红包数量
        private List<uint> _redEnvelopeAmount = new List<uint>();

        public List<uint> RedEnvelopeAmount
        {
            get
            {
                return this._redEnvelopeAmount;
            }
        }

        //红包池
        private List<RedEnvelopePoolModel> _redEnvelopePool = new List<RedEnvelopePoolModel>();

        public List<RedEnvelopePoolModel> RedEnvelopePool
        {
            get
            {
                return this._redEnvelopePool;
            }
        }

        //红包列表筛选
        public FilterType CurFilterType { get; set; }

        public uint MinimumValue { get; set; }

        public uint MaxValue { get; set; }

        //红包流水
        private List<RedEnvelopeRecordModel> _sendRedEnvelopeList = new List<RedEnvelopeRecordModel>();

        /// <summary>
        /// Sent, received and step records are kept in three separate lists of the same record
        /// model, next to CurRecordType.
        /// </summary>
        public List<RedEnvelopeRecordModel> SendRedEnvelopeList
        {
            get
            {
                return this._sendRedEnvelopeList;
            }
        }

        private List<RedEnvelopeRecordModel> _receiveRedEnvelopeList = new List<RedEnvelopeRecordModel>();

        public List<RedEnvelopeRecordModel> ReceiveRedEnvelopeList
        {
            get
            {
                return this._receiveRedEnvelopeList;
            }
        }

        private List<RedEnvelopeRecordModel> _stepRedEnvelopeList = new List<RedEnvelopeRecordModel>();

        public List<RedEnvelopeRecordModel> StepRedEnvelopeList
        {
            get
            {
                return this._stepRedEnvelopeList;
            }
        }

        public RedEnvelopeRecordType CurRecordType { get; set; }

        //抢走通知
        private RedEnvelopeRecordModel _robRedEnvelopNotice = new RedEnvelopeRecordModel();

        /// <summary>
        /// Returns one instance created with this module and never replaced, so each new notice
        /// overwrites its fields and any caller holding the reference sees the change.
        /// </summary>
        public RedEnvelopeRecordModel RobRedEnvelopNotice
        {
            get
            {
                return this._robRedEnvelopNotice;
            }
        }

        //游戏相关
        private Queue<string> _stepNameList = new Queue<string>();
        /// <summary>
        /// First in, first out: names come out in the order they were enqueued.
        /// </summary>
        public Queue<string> StepNameList
        {
            get
            {
                return this._stepNameList;
            }
        }

        public bool IsAuto { get; set; }

        public string RedEnvelopeExpiredNotice { get; set; }

        private List<ReceiveRedEnvelopeModel> _receiveList = new List<ReceiveRedEnvelopeModel>();

        public List<ReceiveRedEnvelopeModel> ReceiveList
        {
            get
            {
                return this._receiveList;
            }
        }

        private List<Vector3> _playerPositionList = new List<Vector3>();

        public List<Vector3> PlayerPositonList
        {
            get
            {
                return this._playerPositionList;
            }
        }
    }

}
