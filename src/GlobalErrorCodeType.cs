/// <summary>
/// Named server error codes whose value equals the number in the name, so casting a received 205
/// gives ErrorCode_205. Values run 101 to 130 and 201 to 214 with gaps; 123, 126, 129 and 202, for
/// example, have no member. Such an uncovered code still casts but matches no name.
/// </summary>
public enum GlobalErrorCodeType
{
    ErrorCode_101 = 101,
    ErrorCode_102 = 102,
    ErrorCode_103 = 103,
    ErrorCode_104 = 104,
    ErrorCode_105 = 105,
    ErrorCode_106 = 106,
    ErrorCode_107 = 107,
    ErrorCode_108 = 108,
    ErrorCode_109 = 109,
    ErrorCode_110 = 110,
    ErrorCode_111 = 111,
    ErrorCode_112 = 112,
    ErrorCode_113 = 113,
    ErrorCode_114 = 114,
    ErrorCode_115 = 115,
    ErrorCode_116 = 116,
    ErrorCode_117 = 117,
    ErrorCode_118 = 118,
    ErrorCode_119 = 119,
    ErrorCode_120 = 120,
    ErrorCode_121 = 121,
    ErrorCode_122 = 122,
    ErrorCode_124 = 124,
    ErrorCode_125 = 125,
    ErrorCode_127 = 127,
    ErrorCode_128 = 128,
    ErrorCode_130 = 130,
    ErrorCode_201 = 201,
    ErrorCode_203 = 203,
    ErrorCode_204 = 204,
    ErrorCode_205 = 205,//资源更新失败,错误码
    ErrorCode_206 = 206,//服务器配置维护
    ErrorCode_207 = 207,
    ErrorCode_208 = 208,
    ErrorCode_210 = 210,//请求版本失败,错误码
    ErrorCode_214 = 214//活动取消展示
}
