/*
 * Holds three record types that differ only in name. Each overrides init from tDictBase to copy
 * the "id" and "note" keys of a LitJson object into private fields through
 * CParseJsonData.getJsonData. Each exposes those fields through getter-only properties, so ID
 * reads 0 and Note reads null until init runs.
 */
using LitJson;

namespace LanvoVex
{
    public class tDictAgreement : tDictBase
    {
        private int _id;
        private string _note;

        public tDictAgreement()
        {
        }
        
        public int ID
        {
            get { return _id; }
        }
        
        public string Note
        {
            get { return _note; }
        }

        /// <summary>
        /// Both fields are passed as out arguments, so the helper must assign each one whenever it
        /// returns normally. Calling init again replaces both values rather than merging them.
        /// </summary>
        public override void init(JsonData data)
        {
            CParseJsonData.getJsonData(data, "id", out _id);
            CParseJsonData.getJsonData(data, "note", out _note);
        }
    }

    public class tDictAgreementSecret : tDictBase
    {
        private int _id;
        private string _note;

        public tDictAgreementSecret()
        {
        }
        
        public int ID
        {
            get { return _id; }
        }
        
        public string Note
        {
            get { return _note; }
        }

        public override void init(JsonData data)
        {
            CParseJsonData.getJsonData(data, "id", out _id);
            CParseJsonData.getJsonData(data, "note", out _note);
        }
    }

    public class tDictExchangeAgreement : tDictBase
    {
        private int _id;
        private string _note;

        public tDictExchangeAgreement()
        {
        }
        
        public int ID
        {
            get { return _id; }
        }
        
        public string Note
        {
            get { return _note; }
        }

        public override void init(JsonData data)
        {
            CParseJsonData.getJsonData(data, "id", out _id);
            CParseJsonData.getJsonData(data, "note", out _note);
        }
    }
}
