/*
 * Converts table cell text into typed values. Each converter returns the caller's default for null
 * or empty text and otherwise hands the text to Convert or Enum.Parse. Blank cells are therefore
 * tolerated, while malformed text throws.
 */
using System;
using System.Globalization;

namespace GameCommon
{
    public static class Utility
    {
        /// <summary>
        /// For example, "" gives defaultVal and "42" gives 42. "abc" throws a FormatException, and
        /// text beyond the int range throws an OverflowException.
        /// </summary>
        public static int StringToInt32(string val, int defaultVal = 0)
        {
            if (string.IsNullOrEmpty(val))
                return defaultVal;
            else
                return Convert.ToInt32(val);
        }

        public static uint StringToUInt32(string val, uint defaultVal = 0)
        {
            if (string.IsNullOrEmpty(val))
                return defaultVal;
            else
                return Convert.ToUInt32(val);
        }

        /// <summary>
        /// Text with a decimal point reads the same on every device locale; other text, such as a
        /// number cell written out in the device locale, goes to Convert.ToSingle.
        /// </summary>
        public static float StringToSingle(string val, float defaultVal = 0.0f)
        {
            float result;
            if (string.IsNullOrEmpty(val))
                return defaultVal;
            else if (float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return result;
            else
                return Convert.ToSingle(val);
        }

        public static string StringToString(string val, string defaultVal = "")
        {
            if (string.IsNullOrEmpty(val))
                return defaultVal;
            else
                return Convert.ToString(val);
        }

        /// <summary>
        /// Accepts only "True" or "False" in any letter case; text such as "1" or "yes" throws a
        /// FormatException.
        /// </summary>
        public static bool StringToBoolean(string val, bool defaultVal = false)
        {
            if (string.IsNullOrEmpty(val))
                return defaultVal;
            else
                return Convert.ToBoolean(val);
        }

        /// <summary>
        /// Parsing ignores case and accepts names, numbers or comma-separated flag names. Text that
        /// names no member throws an ArgumentException, while a number with no name is accepted as
        /// it is.
        /// </summary>
        public static T StringToEnum<T>(string val, T defaultVal = default(T))
        {
            if (string.IsNullOrEmpty(val))
                return defaultVal;
            else
                return (T)Enum.Parse(typeof(T), val, true);
        }

        /// <summary>
        /// Picks a converter by comparing typeof(T) against five supported types. It boxes
        /// defaultVal to pass it as that concrete type, then unboxes the result back to T;
        /// StringToGeneral&lt;int&gt;("", 5) returns 5. Any other T, enums included, throws a
        /// NotSupportedException.
        /// </summary>
        public static T StringToGeneral<T>(string val, T defaultVal = default(T))
        {
            object defVal = defaultVal;
            object result = null;
            Type type = typeof(T);
            if (type == typeof(int))
            {
                result = StringToInt32(val, (int)defVal);
            }
            else if (type == typeof(uint))
            {
                result = StringToUInt32(val, (uint)defVal);
            }
            else if( type == typeof(float))
            {
                result = StringToSingle(val, (float)defVal);
            }
            else if( type == typeof(bool) )
            {
                result = StringToBoolean(val, (bool)defVal);
            }
            else if (type == typeof(string))
            {
                result = StringToString(val, (string)defVal);
            }
            else
            {
                throw new NotSupportedException(string.Format("Not Support Type: {0} Convert!", type.Name));
            }
            return (T)result;
        }
    }

}
