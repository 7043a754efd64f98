
/*
 * Holds one player's claim on a red envelope, filled from a positional string array and exposed
 * through getters only.
 */
namespace QWData
{
    public class ReceiveRedEnvelopeModel
    {
        private uint _uin;
        private uint _receiveAmount;
        private uint _payAmount;

        private string _playerName;
        private string _playerHeadPic;

        public uint Uin
        {
            get
            {
                return this._uin;
            }
        }

        public uint ReceiveAmount
        {
            get
            {
                return this._receiveAmount;
            }
        }

        public uint PayAmount
        {
            get
            {
                return this._payAmount;
            }
        }

        public string PlayerName
        {
            get
            {
                return this._playerName;
            }
        }

        public string PlayerHeadPic
        {
            get
            {
                return this._playerHeadPic;
            }
        }

        public void SetReceiveRedEnvelopeModel(string[] data)
        {
            // An empty uin string leaves _uin at its previous value, which is 0 on a new instance.
            if (!data[0].IsNullOrEmpty())
            {
                _uin = uint.Parse(data[0]);
            }
            _playerName = data[1];
            _playerHeadPic = data[2];
            // There is no length check, so data needs at least five entries, and entries 3 and 4
            // must parse as unsigned integers or uint.Parse throws after the earlier fields are
            // already set. For example, ["", "A", "p", "30", "10"] gives ReceiveAmount 30 and
            // PayAmount 10.
            _receiveAmount = uint.Parse(data[3]);
            _payAmount = uint.Parse(data[4]);
        }
    }
}
