/*
 * Writes the entries of _data whose two values differ to a text file. The static entry point
 * creates an instance and calls isTradChinese, which runs init and then test2. test2 writes one
 * line for each differing pair. test1 instead writes only the sorted hex codes, twenty per line.
 * The result is always false, whatever the input.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;


namespace Tools
{
    public partial class TestTradChinese_make
    {
        private List<CItem> _data;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool testTradChinese(string strValue)
        {
            TestTradChinese_make that = new TestTradChinese_make();
            return that.isTradChinese(strValue);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool isTradChinese(string strValue)
        {
            init();
            test2();
            return false;
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void test1()
        {
            List<int> list = new List<int>();
            foreach (var item in _data)
            {
                if (item.value1.Equals(item.value2))
                    continue;
                // Only the first UTF-16 code unit of value2 is kept; for example, 'A' becomes
                // 0x0041.
                list.Add((int)item.value2[0]);
            }
            list.Sort();

            // Passing false overwrites any existing file instead of appending to it.
            StreamWriter writer = new StreamWriter("d:\\2.txt", false);
            StringBuilder sb = new StringBuilder();
            int t = list.Count;
            for (int i = 0; i < t; i++)
            {
                // A line is written before every twentieth code, including at i = 0, so the output
                // starts with an empty line; 45 codes give lines of 20, 20 and 5.
                if (i % 20 == 0)
                {
                    writer.WriteLine(sb.ToString());
                    sb.Length = 0;
                }
                sb.AppendFormat("0x{0:X4},", list[i]);
            }
            writer.WriteLine(sb.ToString());
            writer.Close();
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void test2()
        {
            StreamWriter writer = new StreamWriter("d:\\2.txt", false);
            StringBuilder sb = new StringBuilder();
            foreach (var item in _data)
            {
                if (item.value1.Equals(item.value2))
                    continue;
                // Each line holds the hex code, value1 and value2, separated by commas.
                sb.AppendFormat("0x{0:X4},{1},{2}\r\n", (int)item.value2[0], item.value1, item.value2);
            }
            writer.WriteLine(sb.ToString());
            writer.Close();
        }
    }
}
