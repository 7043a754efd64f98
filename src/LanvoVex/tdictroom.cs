/*
 * Holds one room's configuration record loaded from JSON, with forty-eight columns. init overrides
 * tDictBase's init and passes each column's key literal to CParseJsonData.getJsonData, with the
 * matching private field as an out argument. The field's declared type (int, float or string)
 * therefore picks the overload that reads it. The properties only return those fields and have no
 * setters, so a record changes only when init runs again, which assigns every field in turn.
 * Before init, ints and floats are 0 and strings are null. ItemDefine lists the same columns in
 * the same order, each tagged with its key text.
 */
namespace LanvoVex
{
    #region nabespace

    using System;
    using LitJson;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;

    #endregion
    
    /// <summary>
    /// Data Dictionary for room base info
    /// </summary>
    public class tdictroom : tDictBase
    {
        #region Private Member define
        /// <summary>
        /// The fields from _ROOM_ID through _COST_COIN_PER_MONEY are declared in the same order as
        /// the ItemDefine members and the init calls, so comparing the three lists shows a missing
        /// or extra column. Because the out arguments write straight into these fields, a call that
        /// throws midway leaves the earlier fields already updated.
        /// </summary>
        private int _ROOM_ID;
        private string _ROOM_NAME;
        private string _ROOM_NAME_KEY;
        private int _ROOM_FLAG;
        /// <summary>
        /// Stored as the raw string from the data, and nothing in this class splits or converts its
        /// contents.
        /// </summary>
        private string _GUN_LIST;
        private int _GUN_MAXSCORE;
        private int _PUT_SCORE_MIN;
        private int _LEVEL;
        /// <summary>
        /// _FACTOR and _EXPLOIT_RATIO are the only float fields, so they are the only columns read
        /// through the float form of getJsonData.
        /// </summary>
        private float _FACTOR;
        private int _PUT_SCORE_REVISE;
        private float _EXPLOIT_RATIO;
        private int _HORIZON_RATE;
        /// <summary>
        /// Kept as a string, while its neighbours _OPEN_DURATION and _OPEN_INTERVAL are ints, and
        /// this class does not parse the text.
        /// </summary>
        private string _OPEN_TIMES;
        private int _OPEN_DURATION;
        private int _OPEN_INTERVAL;
        private int _COIN_DOWN_THRESHOLD;
        private int _CHALLENGE_COUNT;
        private int _TAX_TYPEID;
        private int _TAX_ITEM_0;
        private int _TAX_ITEM_1;
        private int _STAYTIME_UP_THRESHOLD;
        private int _BULLET_UP_THRESHOLD;
        /// <summary>
        /// A string here, even though tDictScene declares SceneID as an int, so relating a room to
        /// its scene requires converting one side before comparing.
        /// </summary>
        private string _SceneID;
        /// <summary>
        /// _FIELD2, _FIELD3 and _FIELD3_KEY are filled and returned like every other column, under
        /// keys spelled exactly as their field names without the underscore.
        /// </summary>
        private int _FIELD2;
        private string _FIELD3;
        private string _FIELD3_KEY;
        private int _ENABLE;
        private string _NOTE;
        private int _CELL_RATE;
        /// <summary>
        /// _INTOROOM_UPLIMIT, _BasicOnline and _TALENT are strings, so any numbers they carry stay
        /// as text in this record.
        /// </summary>
        private string _INTOROOM_UPLIMIT;
        private string _BasicOnline;
        private string _TALENT;
        private int _SETTLE_INTERVAL;
        private int _SIGNUP_DURATION;
        private int _READY_DURATION;
        private int _GAME_DURATION;
        /// <summary>
        /// _NUM_LIMIT, _OPEN_WEEK_DAY and _OPEN_DATE are held as text, and the class applies no
        /// format check to them.
        /// </summary>
        private string _NUM_LIMIT;
        private string _OPEN_WEEK_DAY;
        private string _OPEN_DATE;
        /// <summary>
        /// From _icon on, the key names are lower case and init passes them in that case, so the
        /// key text in the data must use the same spelling.
        /// </summary>
        private string _icon;
        private int _limit_vip;
        private int _limit_level;
        private int _priority;
        private int _down_coin_tax;
        private int _max_coin;
        private int _remind_coin;
        /// <summary>
        /// _GAIN_COIN_PER_MONEY and _COST_COIN_PER_MONEY are strings rather than numbers, so any
        /// rate they hold is kept as text.
        /// </summary>
        private string _GAIN_COIN_PER_MONEY;
        private string _COST_COIN_PER_MONEY;
        #endregion

        #region Public Enum & Constant & Property & Method define
        /// <summary>
        /// 枚举列字段信息
        /// </summary>
        public enum ItemDefine
        {
            /// <summary>
            /// Members take the implicit values 0 to 47 in declaration order, from ROOM_ID at 0 to
            /// COST_COIN_PER_MONEY at 47. Each Description carries the exact key text that init
            /// uses for that column.
            /// </summary>
            [Description("ROOM_ID")]
            ROOM_ID,
            [Description("ROOM_NAME")]
            ROOM_NAME, 
            [Description("ROOM_NAME_KEY")]
            ROOM_NAME_KEY,
            [Description("ROOM_FLAG")]
            ROOM_FLAG, 
            [Description("GUN_LIST")]
            GUN_LIST,
            [Description("GUN_MAXSCORE")]
            GUN_MAXSCORE, 
            [Description("PUT_SCORE_MIN")]
            PUT_SCORE_MIN,
            /// <summary>
            /// Counting from ROOM_ID at 0, LEVEL is the eighth member and so has the value 7, which
            /// shows how a member's number follows from its position.
            /// </summary>
            [Description("LEVEL")]
            LEVEL, 
            [Description("FACTOR")]
            FACTOR, 
            [Description("PUT_SCORE_REVISE")]
            PUT_SCORE_REVISE,
            [Description("EXPLOIT_RATIO")]
            EXPLOIT_RATIO, 
            [Description("HORIZON_RATE")]
            HORIZON_RATE, 
            [Description("OPEN_TIMES")]
            OPEN_TIMES,
            [Description("OPEN_DURATION")]
            OPEN_DURATION, 
            [Description("OPEN_INTERVAL")]
            OPEN_INTERVAL,
            [Description("COIN_DOWN_THRESHOLD")]
            COIN_DOWN_THRESHOLD,
            [Description("CHALLENGE_COUNT")]
            CHALLENGE_COUNT, 
            [Description("TAX_TYPEID")]
            TAX_TYPEID, 
            [Description("TAX_ITEM_0")]
            TAX_ITEM_0,
            [Description("TAX_ITEM_1")]
            TAX_ITEM_1, 
            [Description("STAYTIME_UP_THRESHOLD")]
            STAYTIME_UP_THRESHOLD,
            [Description("BULLET_UP_THRESHOLD")]
            BULLET_UP_THRESHOLD, 
            /// <summary>
            /// Member 22, whose Description "SceneID" uses the same mixed case as the key in
            /// tDictScene, so both classes read this column under one key.
            /// </summary>
            [Description("SceneID")]
            SceneID, 
            [Description("FIELD2")]
            FIELD2, 
            [Description("FIELD3")]
            FIELD3, 
            [Description("FIELD3_KEY")]
            FIELD3_KEY,
            [Description("ENABLE")]
            ENABLE, 
            [Description("NOTE")]
            NOTE, 
            [Description("CELL_RATE")]
            CELL_RATE,
            [Description("INTOROOM_UPLIMIT")]
            INTOROOM_UPLIMIT, 
            [Description("BasicOnline")]
            BasicOnline,
            [Description("TALENT")]
            TALENT,
            [Description("SETTLE_INTERVAL")]
            SETTLE_INTERVAL,
            [Description("SIGNUP_DURATION")]
            SIGNUP_DURATION,
            [Description("READY_DURATION")]
            READY_DURATION,
            [Description("GAME_DURATION")]
            GAME_DURATION,
            [Description("NUM_LIMIT")]
            NUM_LIMIT,
            [Description("OPEN_WEEK_DAY")]
            OPEN_WEEK_DAY,
            [Description("OPEN_DATE")]
            OPEN_DATE,
            /// <summary>
            /// Member 39 and the first lower-case name, whose Description and key are lower case as
            /// well, matching the member name.
            /// </summary>
            [Description("icon")]
            icon,
            [Description("limit_vip")]
            limit_vip,
            [Description("limit_level")]
            limit_level,
            [Description("priority")]
            priority,
            [Description("down_coin_tax")]
            down_coin_tax,
            [Description("max_coin")]
            max_coin,
            [Description("remind_coin")]
            remind_coin,
            [Description("GAIN_COIN_PER_MONEY")]
            GAIN_COIN_PER_MONEY,
            /// <summary>
            /// The trailing comma after the last member is valid C# and adds no member, so the
            /// count stays at 48.
            /// </summary>
            [Description("COST_COIN_PER_MONEY")]
            COST_COIN_PER_MONEY,
        }

        /// <summary>
        /// Returns whatever init last stored, or 0 before init has run. Like every property here it
        /// has no setter, so callers cannot change the record.
        /// </summary>
        public int ROOM_ID
        {
            // NoInlining tells the runtime not to inline this getter, so each read is a real call.
            // The same attribute sits on every getter in the class and on init.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ROOM_ID; }

        }
        /// <summary>
        /// Returns the ROOM_NAME string as loaded, or null before init has run.
        /// </summary>
        public string ROOM_NAME
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ROOM_NAME; }

        }
        /// <summary>
        /// Returns the ROOM_NAME_KEY text as loaded, and the class does not resolve it to any other
        /// string.
        /// </summary>
        public string ROOM_NAME_KEY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ROOM_NAME_KEY; }

        }
        public int ROOM_FLAG
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ROOM_FLAG; }

        }
        /// <summary>
        /// Returns the whole GUN_LIST text, so callers that need its parts must split it
        /// themselves.
        /// </summary>
        public string GUN_LIST
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _GUN_LIST; }

        }
        public int GUN_MAXSCORE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _GUN_MAXSCORE; }

        }
        /// <summary>
        /// Returns the stored int with no minimum enforced here, so a 0 or negative value in the
        /// record is passed through unchanged.
        /// </summary>
        public int PUT_SCORE_MIN
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _PUT_SCORE_MIN; }

        }
        public int LEVEL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _LEVEL; }

        }
        /// <summary>
        /// One of the two float properties, returned without rounding or range checks.
        /// </summary>
        public float FACTOR
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _FACTOR; }

        }
        public int PUT_SCORE_REVISE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _PUT_SCORE_REVISE; }

        }
        /// <summary>
        /// A float like FACTOR with no range check here, so a negative value or one above 1 is
        /// returned as stored.
        /// </summary>
        public float EXPLOIT_RATIO
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _EXPLOIT_RATIO; }

        }
        public int HORIZON_RATE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _HORIZON_RATE; }

        }
        /// <summary>
        /// Comes back as a single text value, not a list of times.
        /// </summary>
        public string OPEN_TIMES
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _OPEN_TIMES; }

        }
        public int OPEN_DURATION
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _OPEN_DURATION; }

        }
        public int OPEN_INTERVAL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _OPEN_INTERVAL; }

        }
        /// <summary>
        /// Returns the stored int as is, and the class never compares it against a coin amount.
        /// </summary>
        public int COIN_DOWN_THRESHOLD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _COIN_DOWN_THRESHOLD; }

        }
        public int CHALLENGE_COUNT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _CHALLENGE_COUNT; }

        }
        public int TAX_TYPEID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _TAX_TYPEID; }

        }
        /// <summary>
        /// TAX_ITEM_0 and TAX_ITEM_1 are separate int properties, with no combined accessor in this
        /// class.
        /// </summary>
        public int TAX_ITEM_0
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _TAX_ITEM_0; }

        }
        public int TAX_ITEM_1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _TAX_ITEM_1; }

        }
        public int STAYTIME_UP_THRESHOLD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _STAYTIME_UP_THRESHOLD; }

        }
        public int BULLET_UP_THRESHOLD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _BULLET_UP_THRESHOLD; }

        }
        /// <summary>
        /// Returns a string, unlike tDictScene.SceneID, which returns an int, so convert one side
        /// before comparing them.
        /// </summary>
        public string SceneID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SceneID; }

        }
        public int FIELD2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _FIELD2; }

        }
        public string FIELD3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _FIELD3; }

        }
        public string FIELD3_KEY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _FIELD3_KEY; }

        }
        /// <summary>
        /// An int, not a bool, and the class does not map it to true or false, so callers decide
        /// which values count as enabled.
        /// </summary>
        public int ENABLE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ENABLE; }

        }
        public string NOTE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _NOTE; }

        }
        public int CELL_RATE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _CELL_RATE; }

        }
        public string INTOROOM_UPLIMIT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _INTOROOM_UPLIMIT; }

        }
        public string BasicOnline
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _BasicOnline; }

        }
        public string TALENT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _TALENT; }

        }
        /// <summary>
        /// SETTLE_INTERVAL, SIGNUP_DURATION, READY_DURATION and GAME_DURATION are all ints returned
        /// as stored, and no unit conversion is applied here.
        /// </summary>
        public int SETTLE_INTERVAL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SETTLE_INTERVAL; }

        }
        public int SIGNUP_DURATION
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SIGNUP_DURATION; }

        }
        public int READY_DURATION
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _READY_DURATION; }

        }
        public int GAME_DURATION
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _GAME_DURATION; }

        }
        /// <summary>
        /// Returns the NUM_LIMIT text as loaded, with no parsing.
        /// </summary>
        public string NUM_LIMIT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _NUM_LIMIT; }

        }
        public string OPEN_WEEK_DAY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _OPEN_WEEK_DAY; }

        }
        public string OPEN_DATE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _OPEN_DATE; }

        }
        /// <summary>
        /// The lower-case property names from here down mirror their keys, but renaming a property
        /// does not change the key literal that init reads.
        /// </summary>
        public string icon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _icon; }

        }
        /// <summary>
        /// limit_vip and limit_level return ints as loaded, and the class performs no comparison
        /// against any other value.
        /// </summary>
        public int limit_vip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _limit_vip; }

        }
        public int limit_level
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _limit_level; }

        }
        public int priority
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _priority; }

        }
        public int down_coin_tax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _down_coin_tax; }

        }
        /// <summary>
        /// Returns the stored int without clamping, so a 0 in the record comes back as 0.
        /// </summary>
        public int max_coin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _max_coin; }

        }
        public int remind_coin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _remind_coin; }

        }
        /// <summary>
        /// Both coin-per-money properties return strings, so any arithmetic needs a parse first.
        /// </summary>
        public string GAIN_COIN_PER_MONEY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _GAIN_COIN_PER_MONEY; }

        }
        /// <summary>
        /// The last of the 48 properties. Adding a column means adding a field, an enum member, a
        /// property and an init call, kept in the same order.
        /// </summary>
        public string COST_COIN_PER_MONEY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _COST_COIN_PER_MONEY; }

        }
        /// <summary>
        /// 初始化成员变量
        /// </summary>
        /// <param name="data">Json数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void init(JsonData data)
        {
            // ROOM_ID
            CParseJsonData.getJsonData(data, "ROOM_ID", out _ROOM_ID);

            // ROOM_NAME
            CParseJsonData.getJsonData(data, "ROOM_NAME", out _ROOM_NAME);

            // ROOM_NAME_KEY
            CParseJsonData.getJsonData(data, "ROOM_NAME_KEY", out _ROOM_NAME_KEY);

            // ROOM_FLAG
            CParseJsonData.getJsonData(data, "ROOM_FLAG", out _ROOM_FLAG);

            // GUN_LIST
            CParseJsonData.getJsonData(data, "GUN_LIST", out _GUN_LIST);

            // GUN_MAXSCORE
            CParseJsonData.getJsonData(data, "GUN_MAXSCORE", out _GUN_MAXSCORE);

            // PUT_SCORE_MIN
            CParseJsonData.getJsonData(data, "PUT_SCORE_MIN", out _PUT_SCORE_MIN);

            // LEVEL
            CParseJsonData.getJsonData(data, "LEVEL", out _LEVEL);

            // FACTOR
            CParseJsonData.getJsonData(data, "FACTOR", out _FACTOR);

            // PUT_SCORE_REVISE
            CParseJsonData.getJsonData(data, "PUT_SCORE_REVISE", out _PUT_SCORE_REVISE);

            // EXPLOIT_RATIO
            CParseJsonData.getJsonData(data, "EXPLOIT_RATIO", out _EXPLOIT_RATIO);

            // HORIZON_RATE
            CParseJsonData.getJsonData(data, "HORIZON_RATE", out _HORIZON_RATE);

            // OPEN_TIMES
            CParseJsonData.getJsonData(data, "OPEN_TIMES", out _OPEN_TIMES);

            // OPEN_DURATION
            CParseJsonData.getJsonData(data, "OPEN_DURATION", out _OPEN_DURATION);

            // OPEN_INTERVAL
            CParseJsonData.getJsonData(data, "OPEN_INTERVAL", out _OPEN_INTERVAL);

            // COIN_DOWN_THRESHOLD
            CParseJsonData.getJsonData(data, "COIN_DOWN_THRESHOLD", out _COIN_DOWN_THRESHOLD);

            // CHALLENGE_COUNT
            CParseJsonData.getJsonData(data, "CHALLENGE_COUNT", out _CHALLENGE_COUNT);

            // TAX_TYPEID
            CParseJsonData.getJsonData(data, "TAX_TYPEID", out _TAX_TYPEID);

            // TAX_ITEM_0
            CParseJsonData.getJsonData(data, "TAX_ITEM_0", out _TAX_ITEM_0);

            // TAX_ITEM_1
            CParseJsonData.getJsonData(data, "TAX_ITEM_1", out _TAX_ITEM_1);

            // STAYTIME_UP_THRESHOLD
            CParseJsonData.getJsonData(data, "STAYTIME_UP_THRESHOLD", out _STAYTIME_UP_THRESHOLD);

            // BULLET_UP_THRESHOLD
            CParseJsonData.getJsonData(data, "BULLET_UP_THRESHOLD", out _BULLET_UP_THRESHOLD);

            // SceneID
            CParseJsonData.getJsonData(data, "SceneID", out _SceneID);

            // FIELD2
            CParseJsonData.getJsonData(data, "FIELD2", out _FIELD2);

            // FIELD3
            CParseJsonData.getJsonData(data, "FIELD3", out _FIELD3);

            // FIELD3_KEY
            CParseJsonData.getJsonData(data, "FIELD3_KEY", out _FIELD3_KEY);

            // ENABLE
            CParseJsonData.getJsonData(data, "ENABLE", out _ENABLE);

            // NOTE
            CParseJsonData.getJsonData(data, "NOTE", out _NOTE);

            // CELL_RATE
            CParseJsonData.getJsonData(data, "CELL_RATE", out _CELL_RATE);

            // INTOROOM_UPLIMIT
            CParseJsonData.getJsonData(data, "INTOROOM_UPLIMIT", out _INTOROOM_UPLIMIT);

            // BasicOnline
            CParseJsonData.getJsonData(data, "BasicOnline", out _BasicOnline);

            // TALENT
            CParseJsonData.getJsonData(data, "TALENT", out _TALENT);

            // SETTLE_INTERVAL
            CParseJsonData.getJsonData(data, "SETTLE_INTERVAL", out _SETTLE_INTERVAL);

            // SIGNUP_DURATION
            CParseJsonData.getJsonData(data, "SIGNUP_DURATION", out _SIGNUP_DURATION);

            // READY_DURATION
            CParseJsonData.getJsonData(data, "READY_DURATION", out _READY_DURATION);

            // GAME_DURATION
            CParseJsonData.getJsonData(data, "GAME_DURATION", out _GAME_DURATION);

            // NUM_LIMIT
            CParseJsonData.getJsonData(data, "NUM_LIMIT", out _NUM_LIMIT);

            // OPEN_WEEK_DAY
            CParseJsonData.getJsonData(data, "OPEN_WEEK_DAY", out _OPEN_WEEK_DAY);

            // OPEN_DATE
            CParseJsonData.getJsonData(data, "OPEN_DATE", out _OPEN_DATE);

            // icon
            CParseJsonData.getJsonData(data, "icon", out _icon);

            // limit_vip
            CParseJsonData.getJsonData(data, "limit_vip", out _limit_vip);

            // limit_level
            CParseJsonData.getJsonData(data, "limit_level", out _limit_level);

            // priority
            CParseJsonData.getJsonData(data, "priority", out _priority);

            // down_coin_tax
            CParseJsonData.getJsonData(data, "down_coin_tax", out _down_coin_tax);

            // max_coin
            CParseJsonData.getJsonData(data, "max_coin", out _max_coin);

            // remind_coin
            CParseJsonData.getJsonData(data, "remind_coin", out _remind_coin);

            // GAIN_COIN_PER_MONEY
            CParseJsonData.getJsonData(data, "GAIN_COIN_PER_MONEY", out _GAIN_COIN_PER_MONEY);

            // COST_COIN_PER_MONEY
            CParseJsonData.getJsonData(data, "COST_COIN_PER_MONEY", out _COST_COIN_PER_MONEY);

        }
        #endregion
    }
}
