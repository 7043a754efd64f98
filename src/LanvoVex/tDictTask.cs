/*
 * Holds one task definition loaded from JSON. init copies thirteen keys into private fields
 * through CParseJsonData.getJsonData, and a getter-only property of the same name exposes each
 * field. Seven values are integers and six are kept as raw strings, including ROOM_IDS,
 * TARGET_VALUE and REWARD, which nothing here splits or parses. Before init runs, the integer
 * properties read 0 and the string properties read null.
 */
using System.ComponentModel;
using LitJson;

namespace LanvoVex
{
    public class tDictTask : tDictBase
    {
        /// <summary>
        /// Explicit values 0 to 12 follow declaration order, which is also the order of the fields
        /// and of the calls in init; for example, (int)ItemDefine.TARGET_VALUE is 7. Each
        /// Description string equals the JSON key read for the same-named field.
        /// </summary>
        public enum ItemDefine
        {
            [Description("TASK_ID")]
            TASK_ID = 0x0,
            [Description("ROOM_IDS")]
            ROOM_IDS = 1,
            [Description("NAME")]
            NAME = 2,
            [Description("NOTE")]
            NOTE = 3,
            [Description("STYLE")]
            STYLE = 4,
            [Description("PRE_TASKID")]
            PRE_TASKID = 5,
            [Description("TARGET_TYPE")]
            TARGET_TYPE = 6,
            [Description("TARGET_VALUE")]
            TARGET_VALUE = 7,
            [Description("TASK_TIME")]
            TASK_TIME = 8,
            [Description("REWARD")]
            REWARD = 9,
            [Description("LIVENESS")]
            LIVENESS = 10,
            [Description("SOURCE_VALUE")]
            SOURCE_VALUE = 11,
            [Description("SOURCE_STATUS")]
            SOURCE_STATUS = 12,
        }

        /// <summary>
        /// No property has a setter, so init is the only place in this class that changes these
        /// fields.
        /// </summary>
        private int _TASK_ID;
        private string _ROOM_IDS;
        private string _NAME;
        private string _NOTE;
        private int _STYLE;
        private int _PRE_TASKID;
        private int _TARGET_TYPE;
        private string _TARGET_VALUE;
        private int _TASK_TIME;
        private string _REWARD;
        private int _LIVENESS;
        private string _SOURCE_VALUE;
        private int _SOURCE_STATUS;
        public int TASK_ID
        {
            get
            {
                return _TASK_ID;
            }
        }
        public string ROOM_IDS
        {
            get
            {
                return _ROOM_IDS;
            }
        }
        public string NAME
        {
            get
            {
                return _NAME;
            }
        }
        public string NOTE
        {
            get
            {
                return _NOTE;
            }
        }
        public int STYLE
        {
            get
            {
                return _STYLE;
            }
        }
        /// <summary>
        /// PRE_TASKID is a plain int from the same JSON object, and this class does not check that
        /// it matches another task's TASK_ID.
        /// </summary>
        public int PRE_TASKID
        {
            get
            {
                return _PRE_TASKID;
            }
        }
        public int TARGET_TYPE
        {
            get
            {
                return _TARGET_TYPE;
            }
        }
        public string TARGET_VALUE
        {
            get
            {
                return _TARGET_VALUE;
            }
        }
        /// <summary>
        /// TASK_TIME is stored as an int exactly as read, with no unit conversion here.
        /// </summary>
        public int TASK_TIME
        {
            get
            {
                return _TASK_TIME;
            }
        }
        public string REWARD
        {
            get
            {
                return _REWARD;
            }
        }
        public int LIVENESS
        {
            get
            {
                return _LIVENESS;
            }
        }
        public string SOURCE_VALUE
        {
            get
            {
                return _SOURCE_VALUE;
            }
        }
        public int SOURCE_STATUS
        {
            get
            {
                return _SOURCE_STATUS;
            }
        }

        /// <summary>
        /// Each key is read independently and every field is passed as out, so on a normal return
        /// all thirteen fields hold values from this call. If a call throws, the fields read before
        /// it already hold new values while the later ones keep their old values.
        /// </summary>
        public override void init(JsonData data)
        {
            if (true)
            {
                CParseJsonData.getJsonData(data, "TASK_ID", out _TASK_ID);
                CParseJsonData.getJsonData(data, "ROOM_IDS", out _ROOM_IDS);
                CParseJsonData.getJsonData(data, "NAME", out _NAME);
                CParseJsonData.getJsonData(data, "NOTE", out _NOTE);
                CParseJsonData.getJsonData(data, "STYLE", out _STYLE);
                CParseJsonData.getJsonData(data, "PRE_TASKID", out _PRE_TASKID);
                CParseJsonData.getJsonData(data, "TARGET_TYPE", out _TARGET_TYPE);
                CParseJsonData.getJsonData(data, "TARGET_VALUE", out _TARGET_VALUE);
                CParseJsonData.getJsonData(data, "TASK_TIME", out _TASK_TIME);
                CParseJsonData.getJsonData(data, "REWARD", out _REWARD);
                CParseJsonData.getJsonData(data, "LIVENESS", out _LIVENESS);
                CParseJsonData.getJsonData(data, "SOURCE_VALUE", out _SOURCE_VALUE);
                CParseJsonData.getJsonData(data, "SOURCE_STATUS", out _SOURCE_STATUS);
            }
        }
    }
}
