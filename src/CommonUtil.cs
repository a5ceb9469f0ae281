/*
 * Provides static helpers for a Unity game: typed PlayerPrefs storage, a 1 to 10 Chinese numeral
 * lookup, a timer text formatter and a weighted random pick. Every typed setter turns its value
 * into text and hands it to SetDataString. SetDataString stores that text, passed through
 * StringEncryption.EncryptDES, under a name made by StringEncryption.GetMd5_16 and saves at once.
 * Every typed getter goes through GetDataString, which looks up the same name, reverses the
 * encryption and parses the text back. Reads and writes share one key transform and one
 * encryptKey, so the same key string must be used on both sides.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class CommonUtil
{
    /// <summary>
    /// Shared by SetDataString and GetDataString so that stored text is decrypted with the same key
    /// it was encrypted with.
    /// </summary>
    private const string encryptKey = "CHANGEME";

    /// <summary>
    /// 储存数据
    /// </summary>
    /// <param name="key">key值</param>
    /// <param name="value">储存的值</param>
    public static void SetDataString(string key, string value) 
    {
        // The caller's key is never used directly as the PlayerPrefs name. Save writes to disk
        // right away instead of waiting for the application to quit.
        PlayerPrefs.SetString(StringEncryption.GetMd5_16(key), StringEncryption.EncryptDES(value, encryptKey));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 获取储存数据
    /// </summary>
    /// <param name="key">key值</param>
    /// <param name="defaultValue">默认值</param>
    /// <returns>储存的数据</returns>
    public static string GetDataString(string key, string defaultValue)
    {
        string data = PlayerPrefs.GetString(StringEncryption.GetMd5_16(key), string.Empty);
        // A missing entry reads as empty. That returns defaultValue without calling DecryptDES.
        if (data.Equals(string.Empty))
        {
            return defaultValue;
        }

        return StringEncryption.DecryptDES(data, encryptKey);
    }
    
    /// <summary>
    /// 储存数据
    /// </summary>
    /// <param name="key">key值</param>
    /// <param name="value">储存的值</param>
    public static void SetDataInt(string key, int value)
    {
        // Appending string.Empty converts the int with ToString, so 42 is stored as the text "42".
        SetDataString(key, value + string.Empty);
    }
    
    /// <summary>
    /// 获取储存数据
    /// </summary>
    /// <param name="key">key值</param>
    /// <param name="defaultValue">默认值</param>
    /// <returns>储存的数据</returns>
    public static int GetDataInt(string key, int defaultValue)
    {
        // Passing string.Empty as the default lets a missing key be told apart from stored text.
        string data = GetDataString(key, string.Empty);
        if (data.Equals(string.Empty))
        {
            return defaultValue;
        }
        
        // int.Parse throws FormatException if the stored text is not an integer, for instance when
        // the same key was written by SetDataBool.
        return int.Parse(data);
    }
    
    /// <summary>
    /// 储存数据
    /// </summary>
    /// <param name="key">key值</param>
    /// <param name="value">储存的值</param>
    public static void SetDataBool(string key, bool value)
    {
        // A bool converts to "True" or "False", which bool.Parse reads back.
        SetDataString(key, value + string.Empty);
    }
    
    /// <summary>
    /// 获取储存数据
    /// </summary>
    /// <param name="key">key值</param>
    /// <param name="defaultValue">默认值</param>
    /// <returns>储存的数据</returns>
    public static bool GetDataBool(string key, bool defaultValue)
    {
        string data = GetDataString(key, string.Empty);
        if (data.Equals(string.Empty))
        {
            return defaultValue;
        }

        return bool.Parse(data);
    }
    
    /// <summary>
    /// 储存数据
    /// </summary>
    /// <param name="key">key值</param>
    /// <param name="value">储存的值</param>
    public static void SetDataFloat(string key, float value)
    {
        // The float is formatted with the current culture, and GetDataFloat parses it with the
        // current culture too.
        SetDataString(key, value + string.Empty);
    }
    
    /// <summary>
    /// 获取储存数据
    /// </summary>
    /// <param name="key">key值</param>
    /// <param name="defaultValue">默认值</param>
    /// <returns>储存的数据</returns>
    public static float GetDataFloat(string key, float defaultValue)
    {
        string data = GetDataString(key, string.Empty);
        if (data.Equals(string.Empty))
        {
            return defaultValue;
        }

        return float.Parse(data);
    }
    
    /// <summary>
    /// 储存数据
    /// </summary>
    /// <param name="key">key值</param>
    /// <param name="value">储存的值</param>
    public static void SetDataDouble(string key, double value)
    {
        SetDataString(key, value + string.Empty);
    }
    
    /// <summary>
    /// 获取储存数据
    /// </summary>
    /// <param name="key">key值</param>
    /// <param name="defaultValue">默认值</param>
    /// <returns>储存的数据</returns>
    public static double GetDataDouble(string key, double defaultValue)
    {
        string data = GetDataString(key, string.Empty);
        if (data.Equals(string.Empty))
        {
            return defaultValue;
        }

        // Throws FormatException if the text under this key was not written as a number.
        return double.Parse(data);
    }

    /// <summary>
    /// Each of 1 through 10 maps to one numeral character. Any other value, including 0, negatives
    /// and 11 or more, returns an empty string.
    /// </summary>
    public static string GetChineseNum(int num)
    {
        string chineseNum = string.Empty;
        switch (num)
        {
            case 1:
                chineseNum = "一";
                break;
            case 2:
                chineseNum = "二";
                break;
            case 3:
                chineseNum = "三";
                break;
            case 4:
                chineseNum = "四";
                break;
            case 5:
                chineseNum = "五";
                break;
            case 6:
                chineseNum = "六";
                break;
            case 7:
                chineseNum = "七";
                break;
            case 8:
                chineseNum = "八";
                break;
            case 9:
                chineseNum = "九";
                break;
            case 10:
                chineseNum = "十";
                break;
            default:
                break;
        }

        return chineseNum;
    }
    
    /// <summary>
    /// 获取格式化时间
    /// </summary>
    /// <param name="time">时间</param>
    /// <returns>格式化时间</returns>
    public static string GetFormatTime(float time)
    {
        // Worked example for time 61.0625: minutes 1 gives "01", seconds 1 gives "01", and the
        // fraction 0.0625 × 1000 = 62.5 truncates to 62. The result is "01:01.062".
        string minutes = (int)time / 60 + string.Empty;
            
        string seconds = (int)time % 60 + string.Empty;

        string millionSeconds = string.Empty + (int)((time - (int)time) * 1000);
        // Left-pads the millisecond part to three digits: 5 becomes "005" and 62 becomes "062".
        if (millionSeconds.Length < 2)
        {
            millionSeconds = "00" + millionSeconds;
        }
        else if(millionSeconds.Length < 3)
        {
            millionSeconds = "0" + millionSeconds;
        }

        // Minutes are padded only up to two digits, so times of 100 minutes or more show three
        // minute digits.
        if (minutes.Length < 2)
        {
            minutes = "0" + minutes;
        }
        
        if (seconds.Length < 2)
        {
            seconds = "0" + seconds;
        }

        return minutes + ":" + seconds + "." + millionSeconds;
    }
    
    /// <summary>
    /// 根据几率数组选择目标
    /// </summary>
    /// <param name="probs">几率数组</param>
    /// <returns>返回选中的数组下标</returns>
    public static int ChooseProbabilities(int[] probs)
    {
        // Treats each entry as a relative weight. Index i is chosen with probability probs[i]
        // divided by the sum of all weights.
        int total = 0;

        foreach (var item in probs)
        {
            total += item;
        }

        // UnityEngine.Random.value can return 1.0, so randomPoint can equal total and fall through
        // the loop below.
        int randomPoint = (int)(UnityEngine.Random.value * total);

        // Walks the weights, subtracting each one it skips. For probs {1,3,6} and Random.value
        // 0.35: total is 10 and randomPoint is 3. Since 3 is not below 1, it becomes 2. Since 2 is
        // below 3, index 1 is returned.
        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }

        // Reached when randomPoint equals total, which returns the last index. An empty array also
        // lands here and returns -1.
        return probs.Length - 1;
    }
}
