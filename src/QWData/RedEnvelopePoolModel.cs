
/*
 * Holds one envelope in the pool, parsed from an eight-entry string array, plus two settable
 * flags. Parsing resets willBeDisappear to false and leaves isRob as it was.
 */
namespace QWData
{
    public class RedEnvelopePoolModel
    {
        private uint _uin;
        private uint _redEnvelopeId;
        private uint _redEnvelopeAmount;
        private uint _redEnvelopeNumber;
        private float _magnification;
        private uint _thunderPoint;

        private string _playerName;
        private string _playerHeadPic;

        //红包是否已被抢走
        public bool isRob { get; set; }
        //红包是否即将消失
        public bool willBeDisappear { get; set; }

        public uint Uin
        {
            get { return this._uin; }
        }

        public uint RedEnvelopeId
        {
            get { return this._redEnvelopeId; }
        }

        public uint RedEnvelopeAmount
        {
            get { return this._redEnvelopeAmount; }
        }

        public uint RedEnvelopeNumber
        {
            get { return this._redEnvelopeNumber; }
        }

        public float Magnification
        {
            get { return this._magnification; }
        }

        public uint ThunderPoint
        {
            get { return this._thunderPoint; }
        }

        public string PlayerName
        {
            get { return this._playerName; }
        }

        public string PlayerHeadPic
        {
            get { return this._playerHeadPic; }
        }

        public void SetRedEnvelopePoolModel(string[] data)
        {
            // An array that IsNullOrDestroyed rejects, or one with fewer than eight entries,
            // changes no field, so the previous values stay.
            if (data.IsNullOrDestroyed())
            {
                return;
            }

            if (data.Length >= 8)
            {
                // Uin and envelope id are skipped when empty, keeping their old values; entries
                // past index 7 are ignored.
                if (!data[0].IsNullOrEmpty())
                {
                    _uin = uint.Parse(data[0]);
                }
                _playerName = data[1];
                _playerHeadPic = data[2];
                if (!data[3].IsNullOrEmpty())
                {
                    _redEnvelopeId = uint.Parse(data[3]);
                }
                _redEnvelopeAmount = uint.Parse(data[4]);
                _redEnvelopeNumber = uint.Parse(data[5]);
                // The incoming value is a percentage: "150" becomes 1.5.
                _magnification = float.Parse(data[6]) / 100.0f;
                _thunderPoint = uint.Parse(data[7]);
                // Reset on every full parse, so refreshing a pooled envelope clears an earlier
                // disappear mark.
                willBeDisappear = false;
            }
        }
    }
}
