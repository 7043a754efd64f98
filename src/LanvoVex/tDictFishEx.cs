/*
 * Describes one fish type's presentation settings. init copies nine JSON keys into private fields
 * through CParseJsonData.getJsonData, and getter-only properties return them. TypeID and Angle are
 * integers, and the seven effect and sound values are kept as raw strings.
 */
using System.ComponentModel;
using LitJson;

namespace LanvoVex
{
    public class tDictFishEx : tDictBase
    {
        /// <summary>
        /// Each member's Description text is the same string as the JSON key init reads for the
        /// field of the same name. Members take the implicit values 0 to 8 in declaration order, so
        /// Angle is 8.
        /// </summary>
        public enum ItemDefine
        {
            [Description("TypeID")]
            TypeID,
            [Description("ScoreEffect")]
            ScoreEffect,
            [Description("CoinEffect")]
            CoinEffect,
            [Description("Effect1")]
            Effect1,
            [Description("ScoreSound")]
            ScoreSound,
            [Description("CoinSound")]
            CoinSound,
            [Description("Sound1")]
            Sound1,
            [Description("Sound2")]
            Sound2,
            [Description("Angle")]
            Angle,
        }
        private int _TypeID;
        private string _ScoreEffect;
        private string _CoinEffect;
        private string _Effect1;
        private string _ScoreSound;
        private string _CoinSound;
        private string _Sound1;
        private string _Sound2;
        private int _Angle;

        public int TypeID { get { return _TypeID; } }
        public string ScoreEffect { get { return _ScoreEffect; } }
        public string CoinEffect { get { return _CoinEffect; } }
        public string Effect1 { get { return _Effect1; } }
        public string ScoreSound { get { return _ScoreSound; } }
        public string CoinSound { get { return _CoinSound; } }
        public string Sound1 { get { return _Sound1; } }
        public string Sound2 { get { return _Sound2; } }
        public int Angle { get { return _Angle; } }

        /// <summary>
        /// Each field is passed as an out argument, so the getJsonData overload is picked by the
        /// field's type: int for TypeID and Angle, string for the rest. Changing a field's type
        /// changes which overload runs.
        /// </summary>
        public override void init(JsonData data)
        {
            if (true)
            {

                CParseJsonData.getJsonData(data, "TypeID", out _TypeID);
                CParseJsonData.getJsonData(data, "ScoreEffect", out _ScoreEffect);
                CParseJsonData.getJsonData(data, "CoinEffect", out _CoinEffect);
                CParseJsonData.getJsonData(data, "Effect1", out _Effect1);
                CParseJsonData.getJsonData(data, "ScoreSound", out _ScoreSound);
                CParseJsonData.getJsonData(data, "CoinSound", out _CoinSound);
                CParseJsonData.getJsonData(data, "Sound1", out _Sound1);
                CParseJsonData.getJsonData(data, "Sound2", out _Sound2);
                CParseJsonData.getJsonData(data, "Angle", out _Angle);
           }
        }
    }
}
