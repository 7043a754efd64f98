/*
 * Reports whether a string contains any ideograph that code page 950 can encode but code page
 * 20936 cannot. A static, ascending table of such code points is built once from the two
 * encodings. isInclude calls include on a new instance, which runs testKey's binary search on each
 * character and stops at the first match.
 */
using UnityEngine;
using System.Linq;
using System.Text;

using System.Runtime.CompilerServices;
using ValbeRo;
namespace ValbeRo {
    public class TestTradChinese {
        // The traditional characters, in order: the ideographs that Big5 (code page 950) has and GB2312 (20936) lacks.
        private static int[] big5_unicode = Enumerable.Range(0x4E00, 0x5200).Where(c => Has(950, c) && !Has(20936, c)).ToArray();

        static bool Has(int codePage, int c) {
            // The empty replacement fallback turns an unencodable character into zero bytes, so a
            // count above zero means the code page has it.
            return Encoding.GetEncoding(codePage, new EncoderReplacementFallback(""), DecoderFallback.ReplacementFallback).GetByteCount(((char)c).ToString()) > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isInclude(string strValue) {
            TestTradChinese tc = new TestTradChinese();
            return tc.include(strValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool include(string strValue) {

            char key;
            string str;

            if (string.IsNullOrEmpty(strValue)) {

                return false;
            }

            str = strValue;
            for (int i = 0; i < str.Length; i++) {
                ///判断该字符是否在big5字库中,找到一个,则立即返回true;
                key = str[i];
                if (testKey(key)) {
                    // Logs the first match as four hex digits, then the character itself.
                    Debug.Log(string.Format("find the key = 0x{0:X4} {1}" , (int)key , key));
                    return true;
                }
            }
            ///找遍所有字符，没有找到，则返回false
            return false;

        }



        /// <summary>
        /// 二分法查找指定key
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool testKey(int key) {
            // Searches the inclusive range [p, q]; an empty table gives q = -1, so the loop is
            // skipped and the result is false.
            int p = 0, q = big5_unicode.Length - 1, middle = 0;

            while (p <= q) {//直到 p>q时查找失败
                middle = (p + q) / 2;
                if (key == big5_unicode[middle]) {
                    return true;
                }
                else if (key > big5_unicode[middle]) {
                    p = middle + 1;
                }
                else if (key < big5_unicode[middle]) {
                    q = middle - 1;
                }
            }
            return false;
        }

    }
}
