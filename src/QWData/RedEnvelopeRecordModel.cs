/*
 * Describes one envelope record entry: times kept as strings, returned coins and count, a record
 * type, and the envelope and claim details.
 */
namespace QWData
{
    public class RedEnvelopeRecordModel
    {
        //时间
        public string ReceiveTime { get; set; }
        public string SendTime { get; set; }
        public string ReturnTime { get; set; }

        //数量
        public uint ReturnCoin { get; set; }
        public uint ReturnNum { get; set; }

        //状态
        public RedEnvelopeRecordType RecordType { get; set; }
        
        //具体信息
        private RedEnvelopePoolModel _redEnvelopeInfo = new RedEnvelopePoolModel();
        /// <summary>
        /// Both nested models are created with the record and have no setter, so their data can
        /// only change in place, for example through their Set methods.
        /// </summary>
        public RedEnvelopePoolModel RedEnvelopeInfo
        {
            get { return this._redEnvelopeInfo;}
        }
        private ReceiveRedEnvelopeModel _receiveInfo = new ReceiveRedEnvelopeModel();
        public ReceiveRedEnvelopeModel ReceiveInfo
        {
            get { return this._receiveInfo; }
        }
    }
}
