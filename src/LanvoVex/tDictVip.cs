/*
 * Holds one VIP level row loaded from JSON. init copies twenty keys into private fields through
 * CParseJsonData.getJsonData, and a getter-only property of the same name returns each field.
 * VIP_REWARD is the only string, and the other nineteen values, including VIP_Seven_describe, are
 * integers. Key spelling mixes upper and lower case (VIP_EXP_Interval, vip_match_plus,
 * present_coin_tax), and the property names copy that spelling.
 */
using System.ComponentModel;
using LitJson;

namespace LanvoVex
{
    /// <summary>
    /// vip
    /// </summary>
    public class tDictVip : tDictBase
    {
        /// <summary>
        /// Explicit values run 0 to 19 in the same order as the fields and the calls in init, so
        /// the enum has 20 members and (int)ItemDefine.VIP_PresentLowerLimit is 19. Each
        /// Description string is the JSON key read for the field of the same name, including the
        /// lowercase vip_match_plus and present_coin_tax.
        /// </summary>
        public enum ItemDefine
        {
            [Description("VIP_ID")]
            VIP_ID = 0,
            [Description("VIP_LEVEL")]
            VIP_LEVEL = 1,
            [Description("VIP_EXP")]
            VIP_EXP = 2,
            [Description("VIP_EXP_Interval")]
            VIP_EXP_Interval = 3,
            [Description("VIP_REWARD")]
            VIP_REWARD = 4,
            [Description("VIP_Fish_conversion")]
            VIP_Fish_conversion = 5,
            [Description("VIP_Conversion_lottery")]
            VIP_Conversion_lottery = 6,
            [Description("VIP_Seven_reward")]
            VIP_Seven_reward = 7,
            [Description("vip_match_plus")]
            vip_match_plus = 8,
            [Description("vip_privileges")]
            vip_privileges = 9,
            [Description("VIP_permutation")]
            VIP_permutation = 10,
            [Description("VIP_Seven_describe")]
            VIP_Seven_describe = 11,
            [Description("VIP_SIGNIN_PLUS")]
            VIP_SIGNIN_PLUS = 12,
            [Description("VIP_OAR")]
            VIP_OAR = 13,
            [Description("VIP_OAR_TIMES")]
            VIP_OAR_TIMES = 14,
            [Description("VIP_Remittance_Times")]
            VIP_Remittance_Times = 15,
            [Description("present_coin_tax")]
            present_coin_tax = 16,
            [Description("VIP_PresentLimitDaily")]
            VIP_PresentLimitDaily = 17,
            [Description("VIP_PresentLimitEveryTime")]
            VIP_PresentLimitEveryTime = 18,
            [Description("VIP_PresentLowerLimit")]
            VIP_PresentLowerLimit = 19,
        }

        /// <summary>
        /// These twenty fields read 0, or null for the string, until init runs, and nothing else in
        /// this class assigns them.
        /// </summary>
        private int _VIP_ID;
        private int _VIP_LEVEL;
        private int _VIP_EXP;
        private int _VIP_EXP_Interval;
        /// <summary>
        /// VIP_REWARD is typed string, so the string overload of getJsonData fills it, while every
        /// other field here goes through the int overload.
        /// </summary>
        private string _VIP_REWARD;
        private int _VIP_Fish_conversion;
        private int _VIP_Conversion_lottery;
        private int _VIP_Seven_reward;
        private int _vip_match_plus;
        private int _vip_privileges;
        private int _VIP_permutation;
        private int _VIP_Seven_describe;
        private int _VIP_SIGNIN_PLUS;
        private int _VIP_OAR;
        private int _VIP_OAR_TIMES;
        private int _VIP_Remittance_Times;
        private int _present_coin_tax;
        private int _VIP_PresentLimitDaily;
        private int _VIP_PresentLimitEveryTime;
        private int _VIP_PresentLowerLimit;
        /// <summary>
        /// Each getter name matches both its enum member and the key string used in init, so a
        /// value is found by the same name in all three places.
        /// </summary>
        public int VIP_ID
        {
            get
            {
                return _VIP_ID;
            }
        }
        public int VIP_LEVEL
        {
            get
            {
                return _VIP_LEVEL;
            }
        }
        public int VIP_EXP
        {
            get
            {
                return _VIP_EXP;
            }
        }
        public int VIP_EXP_Interval
        {
            get
            {
                return _VIP_EXP_Interval;
            }
        }
        public string VIP_REWARD
        {
            get
            {
                return _VIP_REWARD;
            }
        }
        public int VIP_Fish_conversion
        {
            get
            {
                return _VIP_Fish_conversion;
            }
        }
        public int VIP_Conversion_lottery
        {
            get
            {
                return _VIP_Conversion_lottery;
            }
        }
        public int VIP_Seven_reward
        {
            get
            {
                return _VIP_Seven_reward;
            }
        }
        public int vip_match_plus
        {
            get
            {
                return _vip_match_plus;
            }
        }
        public int vip_privileges
        {
            get
            {
                return _vip_privileges;
            }
        }
        public int VIP_permutation
        {
            get
            {
                return _VIP_permutation;
            }
        }
        public int VIP_Seven_describe
        {
            get
            {
                return _VIP_Seven_describe;
            }
        }
        public int VIP_SIGNIN_PLUS
        {
            get
            {
                return _VIP_SIGNIN_PLUS;
            }
        }
        public int VIP_OAR
        {
            get
            {
                return _VIP_OAR;
            }
        }
        public int VIP_OAR_TIMES
        {
            get
            {
                return _VIP_OAR_TIMES;
            }
        }
        public int VIP_Remittance_Times
        {
            get
            {
                return _VIP_Remittance_Times;
            }
        }
        /// <summary>
        /// The key and the property are both lowercase. Renaming the property without changing the
        /// key string in init leaves it reading the same JSON value.
        /// </summary>
        public int present_coin_tax
        {
            get
            {
                return _present_coin_tax;
            }
        }

        /// <summary>
        /// The three present limits are plain ints read from JSON, and this class does not compare
        /// them with each other or enforce any order between them.
        /// </summary>
        public int VIP_PresentLimitDaily
        {
            get
            {
                return _VIP_PresentLimitDaily;
            }
        }


        public int VIP_PresentLimitEveryTime
        {
            get
            {
                return _VIP_PresentLimitEveryTime;
            }
        }

        public int VIP_PresentLowerLimit
        {
            get
            {
                return _VIP_PresentLowerLimit;
            }
        }


        /// <summary>
        /// Each call passes a field by out, so on a normal return all twenty fields are overwritten
        /// from this JSON object, and calling init again replaces every value rather than merging.
        /// If a call throws, the fields read earlier already hold new values and the later ones
        /// keep their previous values.
        /// </summary>
        public override void init(JsonData data)
        {
            if (true)
            {
                CParseJsonData.getJsonData(data, "VIP_ID", out _VIP_ID);
                CParseJsonData.getJsonData(data, "VIP_LEVEL", out _VIP_LEVEL);
                CParseJsonData.getJsonData(data, "VIP_EXP", out _VIP_EXP);
                CParseJsonData.getJsonData(data, "VIP_EXP_Interval", out _VIP_EXP_Interval);
                CParseJsonData.getJsonData(data, "VIP_REWARD", out _VIP_REWARD);
                CParseJsonData.getJsonData(data, "VIP_Fish_conversion", out _VIP_Fish_conversion);
                CParseJsonData.getJsonData(data, "VIP_Conversion_lottery", out _VIP_Conversion_lottery);
                CParseJsonData.getJsonData(data, "VIP_Seven_reward", out _VIP_Seven_reward);
                CParseJsonData.getJsonData(data, "vip_match_plus", out _vip_match_plus);
                CParseJsonData.getJsonData(data, "vip_privileges", out _vip_privileges);
                CParseJsonData.getJsonData(data, "VIP_permutation", out _VIP_permutation);
                CParseJsonData.getJsonData(data, "VIP_Seven_describe", out _VIP_Seven_describe);
                CParseJsonData.getJsonData(data, "VIP_SIGNIN_PLUS", out _VIP_SIGNIN_PLUS);
                CParseJsonData.getJsonData(data, "VIP_OAR", out _VIP_OAR);
                CParseJsonData.getJsonData(data, "VIP_OAR_TIMES", out _VIP_OAR_TIMES);
                CParseJsonData.getJsonData(data, "VIP_Remittance_Times", out _VIP_Remittance_Times);
                CParseJsonData.getJsonData(data, "present_coin_tax", out _present_coin_tax);

                // Adding another value follows the same pattern as the existing twenty: a field, a
                // getter, an enum member with the matching Description, and a call here.
                CParseJsonData.getJsonData(data, "VIP_PresentLimitDaily", out _VIP_PresentLimitDaily);
                CParseJsonData.getJsonData(data, "VIP_PresentLimitEveryTime", out _VIP_PresentLimitEveryTime);
                CParseJsonData.getJsonData(data, "VIP_PresentLowerLimit", out _VIP_PresentLowerLimit);
           }
        }
    }
}
