/*
 * Holds one entry tying a shoal to a scene. init reads SceneID and ShoalID as integers, Delay and
 * PerSpeed as floats and Formation as a string from a JSON object, and getter-only properties
 * expose them.
 */
using System.ComponentModel;
using LitJson;

namespace LanvoVex
{
    public class tDictSceneShoal : tDictBase
    {
        /// <summary>
        /// Description strings repeat the JSON keys used in init, and the implicit values run 0 to
        /// 4, so Formation is 4.
        /// </summary>
        public enum ItemDefine
        {
            [Description("SceneID")]
            SceneID,
            [Description("ShoalID")]
            ShoalID,
            [Description("Delay")]
            Delay,
            [Description("PerSpeed")]
            PerSpeed,
            [Description("Formation")]
            Formation,
        }
        private int _SceneID;
        private int _ShoalID;
        private float _Delay;
	    private float _PerSpeed;
        private string _Formation;

        public int SceneID { get { return _SceneID; } }
        public int ShoalID { get { return _ShoalID; } }
        public float Delay { get { return _Delay; } }
        public float PerSpeed { get { return _PerSpeed; } }
        public string Formation { get { return _Formation; } }

        /// <summary>
        /// Because every field goes through an out argument, a second init call overwrites all five
        /// values, and the float fields use the float overload of getJsonData.
        /// </summary>
        public override void init(JsonData data)
        {
            if (true)
            {

                CParseJsonData.getJsonData(data, "SceneID", out _SceneID);
                CParseJsonData.getJsonData(data, "ShoalID", out _ShoalID);
                CParseJsonData.getJsonData(data, "Delay", out _Delay);
                CParseJsonData.getJsonData(data, "PerSpeed", out _PerSpeed);
                CParseJsonData.getJsonData(data, "Formation", out _Formation);
           }
        }
    }
}
