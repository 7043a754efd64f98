/*
 * Static helpers for a Unity client: screen-visibility tests and camera lookup, signed angles, UI
 * text width measurement, amount formatting chosen by language and a format enum, Chinese capital
 * numerals, regex input checks, Android clipboard calls, random strings, list shuffling, a
 * quadratic solver and screen-shape flags. The methods share no state, and each call builds its
 * own Regex, Random or lookup arrays. formateMoney dispatches to the private per-style helpers.
 * TransToCapital uses ReversalStr so that it can walk the digits from the least significant one.
 */
using DG.Tweening;
using ValbeRo;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Text;

public class GlobalTool
{


    /// <summary>
    /// 检测该位置是否在屏幕内
    /// </summary>
    public static bool IsAtScreen(string cameraName, Vector3 pos, float offset)
    {
        // The result is null when no camera of that name is active, and the position then counts
        // as off screen.
        Camera camera = GlobalTool.GetCamera(cameraName);
        if (camera == null)
        {
            return false;
        }
        // The screen point is in pixels with the origin at the bottom left, and only x and y are
        // tested. On a 1920x1080 screen, (1920,1080) counts as on screen and (-1,500) does not.
        pos = camera.WorldToScreenPoint(pos);

        if (Mathf.Abs(pos.y)>Screen.height)
        {
            return false;
        }
        if (Mathf.Abs(pos.x) > Screen.width)
        {
            return false;
        }
        if (pos.x < 0)
        {
            return false;
        }
        if (pos.y < 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 获取指定名字Camera
    /// </summary>
    /// <param name="cameraName">获取的camerad的名字</param>
    public static Camera GetCamera(string cameraName)
    {
        if (Camera.allCamerasCount == 0)
        {
            return null;
        }
        // Takes the first enabled camera whose name matches exactly, with case counting.
        for (int i = 0; i < Camera.allCamerasCount; i++)
        {
            if (Camera.allCameras[i].name.Equals(cameraName))
            {
                return Camera.allCameras[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Only the z of the cross product decides the sign, so the result is the counterclockwise
    /// angle in the XY plane, from 0 up to 360. From up (0,1,0) to right (1,0,0): Angle gives 90,
    /// cross.z is -1, so the result is 270.
    /// </summary>
    public static float angle(Vector3 from, Vector3 to)
    {
        float unsignedAngle = Vector3.Angle(from, to);
        Vector3 cross = Vector3.Cross(from, to);

        if (cross.z < 0f)
        {
            unsignedAngle = 360f - unsignedAngle;
        }
        return unsignedAngle;
    }

    public static float angle(Vector3 v)
    {
        // Left (-1,0,0) gives 90 and right (1,0,0) gives 270.
        return angle(Vector3.up, v);
    }
    /// <summary>
    /// Sums the glyph advances in pixels at the Text's font, size and style. A null or empty str
    /// measures the Text's own content.
    /// </summary>
    public static float lengthOfText(Text text, string str = "")
    {
        Font font = text.font;
        int fondSize = text.fontSize;
        CharacterInfo characterInfo;

        if (string.IsNullOrEmpty(str))
        {
            str = text.text;
        }
        float lenth = 0;
        // Glyphs must be in the font texture before GetCharacterInfo can return their metrics.
        font.RequestCharactersInTexture(str, fondSize, text.fontStyle);
        for (int i = 0; i < str.Length; i++)
        {
            //利用CharacterInfo，通过传字符进去，把字符的具体信息读取进characterInfo
            font.GetCharacterInfo(str[i], out characterInfo, fondSize, text.fontStyle);
            //在获取characterInfo对象后，从characterInfo对象中取出advance字段的值给lenth
            lenth = lenth + characterInfo.advance;
        }
        return lenth;
    }


    /// <summary>
    /// Each value is mapped to one private helper by the switch in formateMoney.
    /// </summary>
    public enum FormateMoneyType
    {
        TypeWestern,
        TypeWestern_KM,
        TypeChinessForShort,
        TypeFloatW,//万为单位
        TypeShortForServer,//1万以下的直接显示，万为单位，保留小数点后3位
        TypeShortForThousand,//数量大于1万的以x万显示，
    }
    /// <summary>
    /// 根据语言环境格式化金额
    /// </summary>
    public static string formateMoney(long money, FormateMoneyType type = FormateMoneyType.TypeChinessForShort)
    {
        // Returned when the type matches no case.
        string temp = "未定义格式";
        // When the current language type number is above 1, every type except TypeWestern gives
        // the K/M form. With the default type, 25000 then becomes "25K" instead of "2万".
        if (QWLib.MonoManagerBase<QWLib.LanguageManager, QWLib.ILanguageManager>.Instance.getCurLangType().type > 1 && type != FormateMoneyType.TypeWestern)
        {
            temp = formateWestern_KM(money);
            return temp;
        }
        switch (type)
        {
            case FormateMoneyType.TypeFloatW:
                temp = formateChinessForShortFloat(money);
                break;
            case FormateMoneyType.TypeWestern:
                // N0 adds the current culture's group separators and no decimals, for example
                // "1,234,567".
                temp = string.Format("{0:N0}", money);
                break;
            case FormateMoneyType.TypeWestern_KM:
                temp = formateWestern_KM(money);
                break;
            case FormateMoneyType.TypeShortForServer:
                temp = formateChinessForShortFloatForServer(money);
                break;
            case FormateMoneyType.TypeChinessForShort:
                temp = formateChinessForShort(money);
                break;
            case FormateMoneyType.TypeShortForThousand:
                temp = formateChinessForShortThousand(money);
                break;
        }
        return temp;
    }

    /// <summary>
    /// 格式化钱为xK，xM
    /// </summary>
    private static string formateWestern_KM(long money)
    {
        string format = string.Empty;
        int intMoeny = 0;
        // The long division truncates before FloorToInt: 2500000 gives "2M" and 999999 gives
        // "999K". Negative amounts go to the plain branch.
        if (money >= 1000000)
        {
            format = string.Format("{0}M", Mathf.FloorToInt(money / 1000000));
        }
        else if (money >= 1000)
        {
            format = string.Format("{0}K", Mathf.FloorToInt(money / 1000));
        }
        else
        {
            intMoeny = Mathf.FloorToInt(money);
            format = intMoeny.ToString();
        }
        return format;
    }



    private static string formateChinessForShort(long money)
    {
        string str = string.Empty;
        if (money < 10000)
        {
            str = money.ToString();
        }
        else
        {
            // Integer division truncates, so 19999 becomes "1万".
            long num = money / 10000;
            str = string.Format("{0}万", num);
        }
        return str;
    }

    /// <summary>
    /// 格式化钱为X万（带小数）
    /// 小于10000,返回数字
    /// </summary>
    private static string formateChinessForShortFloat(long money)
    {
        string str = string.Empty;
        if (money < 10000)
        {
            str = money.ToString();
        }
        else
        {
            // Float division with default formatting, so 12345 gives "1.2345万". A float holds
            // about 7 significant digits, so large amounts show rounded digits.
            str = string.Format("{0}万", money / 10000f);
        }
        return str;
    }


    private static string formateChinessForShortFloatForServer(long money)
    {
        string str = string.Empty;
        if (money < 10000)
        {
            str = money.ToString();
        }
        else
        {
            float tenThousands = money / 10000f;
            // 123456 gives 12.3456, which rounds to 12.346, so the text is "12.346万".
            str = string.Format("{0}万", System.Math.Round((double)tenThousands, 3));
        }
        return str;
    }


    private static string formateChinessForShortThousand(long money)
    {
        string str = string.Empty;
        // 999 gives "x999", 2500 gives "x2千" and 123456 gives "x12万", each truncated.
        if (money < 1000)
        {
            str = "x" + money.ToString();
        }
        else if (money < 10000)
        {
            long thousands = money / 1000L;
            str = string.Format("x{0}千", thousands);
        }
        else
        {
            long tenThousands = money / 10000L;
            str = string.Format("x{0}万", tenThousands);
        }
        return str;
    }


    /// <summary>
    /// Turns a non-negative digit string into capital numerals with positional units. In the
    /// reversed string, index i is the power of ten and units[i] is its unit. long.Parse throws on
    /// text that is not a number. More than 13 digits run past the units array.
    /// </summary>
    public static string TransToCapital(string value)
    {
        string[] digits = new string[]
        {
            "零",
            "壹",
            "贰",
            "叁",
            "肆",
            "伍",
            "陆",
            "柒",
            "捌",
            "玖",
            "拾"
        };
        string[] units = new string[]
        {
            string.Empty,
            "拾",
            "佰",
            "仟",
            "万",
            "拾",
            "佰",
            "仟",
            "亿",
            "拾",
            "佰",
            "仟",
            "万"
        };
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }
        long number = long.Parse(value);
        if (number == 0L)
        {
            return digits[0];
        }
        string result = string.Empty;
        string reversed = GlobalTool.ReversalStr(value);
        for (int i = 0; i < reversed.Length; i++)
        {
            int digit = int.Parse(reversed.Substring(i, 1));
            if (digit != 0)
            {
                if (reversed.Length > 8 && i > 4 && i < 8 && !result.Contains(units[4]))
                {
                    result = digits[digit] + units[i] + units[4] + result;
                }
                else
                {
                    result = digits[digit] + units[i] + result;
                }
            }
            else if (i == 4 || i == 8)
            {
                // A zero at the 万 or 亿 position adds 零 only when the digit below it is nonzero,
                // then adds the unit. "105000" becomes "壹拾万零伍仟".
                if (int.Parse(reversed.Substring(i - 1, 1)) != 0)
                {
                    result = digits[digit] + result;
                }
                if (reversed.Length <= 8 || i != 4)
                {
                    result = units[i] + result;
                }
            }
            else if (i != 0 && int.Parse(reversed.Substring(i - 1, 1)) != 0)
            {
                result = digits[digit] + result;
            }
        }
        return result;
    }

    /// <summary>
    /// Builds the reverse of str.ToString() one character at a time. null gives an empty string.
    /// </summary>
    private static string ReversalStr(object str)
    {
        string text = string.Empty;
        if (str == null)
        {
            return text;
        }
        for (int i = str.ToString().Length - 1; i >= 0; i--)
        {
            string value = str.ToString().Substring(i, 1);
            text += value;
        }
        return text;
    }

    /// <summary>
    /// 验证中文
    /// </summary>
    public static bool validateChineseAction(string value)
    {
        // 一-龥 is U+4E00 to U+9FA5. The pattern is not anchored, so one such character anywhere is
        // enough: "abc中" passes.
        Regex regex = new Regex("[一-龥]+");
        if (regex.IsMatch(value))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 验证中文数字英文
    /// </summary>
    public static bool ValidateChineseEnglishNum(string value)
    {
        // The pattern is anchored and uses +, so the whole string must be made of these
        // characters, and an empty string fails.
        Regex regex = new Regex("^[一-龥A-Za-z0-9]+$");
        if (regex.IsMatch(value))
        {
            return true;
        }
        return false;
    }

    /// <summary>  
    /// 英文数字验证  
    /// </summary> 
    public static bool ValidateEnglishNum(string value)
    {
        Regex regex = new Regex("^[A-Za-z0-9]+$");
        if (regex.IsMatch(value))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断身份证号格式是否正确
    /// </summary>
    public static bool ValidateId(string text)
    {
        // Checks the shape only: 15 digits, 18 digits, or 17 digits followed by X or x.
        Regex regex = new Regex(@"(^\d{15}$)|(^\d{18}$)|(^\d{17}(\d|X|x)$)");

        if (regex.IsMatch(text))
        {
            return true;
        }
        return false;
    }

    public static bool IsPhoneNum(string phone)
    {
        // Exactly 11 digits, and the first must be 1.
        Regex reg = new Regex("^1\\d{10}$");
        return reg.IsMatch(phone);
    }

    public static void onCopyStr(string Url)
    {
        // Calls a Java method on the current Unity activity. This works only on Android, and only
        // if the activity defines CopyTextToClipboard. The using blocks release the Java
        // references.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("CopyTextToClipboard", new object[] { Url });
            }
        }
    }

    public static string GetClipboardContent()
    {
        string retStr = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Calls the activity's GetClipboardContent the same way, and logs the result
                // before returning it.
                retStr = jo.Call<string>("GetClipboardContent");
            }
        }
        Debug.Log("GetClipboardContent:" + retStr);
        return retStr;
    }

    /// <summary>
    /// Cuts the decimals instead of rounding them: 3.14159f with bit 2 gives "3.14", and 2.999f
    /// gives "2.99". If the culture's decimal separator is not '.', the string comes back
    /// unchanged.
    /// </summary>
    public static string decimalFormatter(float value, int bit)
    {
        string ret = string.Format("{0}", value);
        string[] parts = ret.Split(new char[]
        {
            '.'
        });
        if (parts.Length == 2)
        {
            string decimals = parts[1];
            if (decimals.Length > bit)
            {
                decimals = decimals.Substring(0, bit);
            }
            ret = string.Format("{0}.{1}", parts[0], decimals);
        }
        return ret;
    }

    #region 静态方法
    public static string decodeBase64(string msg)
    {
        // Throws FormatException when msg is not valid Base64.
        byte[] bytes = Convert.FromBase64String(msg);
        return Encoding.Default.GetString(bytes);
    }
    /// <summary>
    /// The alphabet is custom followed by each enabled set, and characters may repeat. Length 0
    /// returns null. An empty alphabet throws in Substring.
    /// </summary>
    public static string GetRandomString(int length, bool useNum, bool useLow, bool useUpp, bool useSpe, string custom)
    {
        byte[] b = new byte[4];
        new RNGCryptoServiceProvider().GetBytes(b);
        // Seeded from 4 bytes of the crypto provider; the characters themselves come from
        // System.Random.
        System.Random random = new System.Random(BitConverter.ToInt32(b, 0));
        string str = null;
        string str2 = custom;
        if (useNum)
        {
            str2 = str2 + "0123456789";
        }
        if (useLow)
        {
            str2 = str2 + "abcdefghijklmnopqrstuvwxyz";
        }
        if (useUpp)
        {
            str2 = str2 + "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        }
        if (useSpe)
        {
            str2 = str2 + "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~";
        }
        for (int i = 0; i < length; i++)
        {
            str = str + str2.Substring(random.Next(0, str2.Length), 1);
        }
        return str;
    }
    #endregion


    /// <summary>
    /// 获取jar包保存本地路径
    /// </summary>
    public static string GetAssetPath()
    {
        // On Android, dataPath is the APK file, so this URL points into the package's assets
        // folder.
        string path = "jar:file://" + Application.dataPath + "!/assets/";
        return path;
    }

    public static bool IsIPCheck(string ip)
    {
        // Four dot-separated octets from 0 to 255. Leading zeros such as "001" are accepted.
        return System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
    }

    public static bool IsEmailCheck(string text)
    {
        // The local part and domain labels must start and end with a letter or digit. The last
        // label is 2 to 9 letters.
        Regex regex = new Regex(@"^([0-9a-zA-Z]([-\.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$");
        if (regex.IsMatch(text))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// These four return fixed values, whatever the platform at runtime.
    /// </summary>
    public static bool IsAndroid()
    {
        return true;
    }
    public static bool IsiOS()
    {
        return false;
    }
    public static bool IsAndroidNotEditor()
    {
        return true;
    }
    public static bool IsiOSNotEditor()
    {
        return false;
    }


    /// <summary>
    /// 标准一元二次方程的求根
    /// </summary>
    public static bool Root2(float a, float b, float c, out float result1, out float result2)
    {
        result1 = 0;
        result2 = 0;
        if (a == 0)
        {
            return false;
        }
        float genhao = b * b - 4 * a * c;
        if (genhao < 0)
        {
            return false;
        }
        result1 = (-b + (float)System.Math.Sqrt(genhao)) / (2 * a);
        result2 = (-b - (float)System.Math.Sqrt(genhao)) / (2 * a);
        return true;

    }

    public static List<T> RandomSortList<T>(List<T> ListT)
    {
        System.Random random = new System.Random();
        List<T> newList = new List<T>();
        foreach (T item in ListT)
        {
            // Each item goes to a random index from 0 to Count, so the input list is left as it is
            // and a new list is returned.
            newList.Insert(random.Next(newList.Count + 1), item);
        }
        return newList;
    }


    /// <summary>
    /// 是否是刘海屏【全面屏】
    /// </summary> 
    static public bool IsNotchScreen()
    {

        bool isNotchScreen = false;
        string deviceModel = SystemInfo.deviceModel;
        // True only when the config value is exactly "true".
        if (QWLib.ManagerBase<QWLib.ConfigManager, QWLib.IConfigManager>.Instance.getString("IsNotchScreen", string.Empty) == "true")
        {
            isNotchScreen = true;
        }
        return isNotchScreen;
    }

    /// <summary>
    /// 别的机型是否能确认真机有HomeIndicator,
    /// </summary>
    static public bool HasHomeIndicator()
    {

        // Returns false for every device.
        bool canContain = false;
        string deviceModel = SystemInfo.deviceModel;
        return canContain;
    }

    /// <summary>
    /// 圆形屏幕
    /// </summary>
    static public bool IsCycleScreen()
    {
        // Returns false for every device.
        bool canContain = false;
        return canContain;
    }


}
