/*
 * Extension methods that turn loosely typed values, such as fields read from a database, into CLR
 * types. Every method treats null and DBNull.Value in the same way and maps them to a default, to
 * null, to an empty string or to -1, depending on the method. The parsing methods go through
 * ToString and TryParse and fall back to the default on bad text. ConvertToLong and the direct
 * casts for dates and booleans throw instead.
 */
using System;

namespace Talnetro.Core.Converters
{
    public static class ConvertHelper
    {
        /// <summary>
        /// Turns null, and any value whose text is empty or whitespace, into DBNull.Value. For
        /// example, " " becomes DBNull while 0 stays 0.
        /// </summary>
        private static object ConvertToDb(this object value)
        {
            if (value == null)
                return System.DBNull.Value;

            return string.IsNullOrWhiteSpace(value.ToString()) ? System.DBNull.Value : value;
        }

        public static int ConvertToInteger(this object objectToConvert, int defaultValue = 0)
        {
            if (objectToConvert == null) return defaultValue;
            if (objectToConvert == System.DBNull.Value) return defaultValue;

            int intValue;
            // Parses with the current culture. "12" gives 12, while "12.5" or "abc" gives
            // defaultValue.
            if (int.TryParse(objectToConvert.ToString(), out intValue))
            {
                return intValue;
            }
            return defaultValue;
        }

        public static double ConvertToDouble(this object objectToConvert, double defaultValue = 0)
        {
            if (objectToConvert == null) return defaultValue;
            if (objectToConvert == System.DBNull.Value) return defaultValue;

            double doubleValue;
            // ToString and TryParse both use the current culture, so a boxed double goes through
            // them and comes back unchanged.
            if (double.TryParse(objectToConvert.ToString(), out doubleValue))
            {
                return doubleValue;
            }

            return defaultValue;
        }

        public static long ConvertToLong(this object objectToConvert)
        {
            if (objectToConvert == null) return 0;
            if (objectToConvert == System.DBNull.Value) return 0;
            // This method has no fallback: text that is not an integer throws FormatException, and
            // text outside the long range throws OverflowException.
            return long.Parse(objectToConvert.ToString());
        }

        public static int? ConvertToNullableInteger(this object objectToConvert)
        {
            if (objectToConvert == null) return null;
            if (objectToConvert == System.DBNull.Value) return null;

            int intValue;
            if (int.TryParse(objectToConvert.ToString(), out intValue))
            {
                return intValue;
            }
            return null;
        }

        public static DateTime? ConvertToDate(this object objectToConvert)
        {
            if (objectToConvert == null) return null;
            if (objectToConvert == System.DBNull.Value) return null;

            // This is a direct unboxing cast, so any value that is not a DateTime throws
            // InvalidCastException. ConvertToNullableDate parses text instead.
            return (DateTime) objectToConvert;
        }

        public static DateTime? ConvertToNullableDate(this object objectToConvert)
        {
            if (objectToConvert == null) return null;
            if (objectToConvert == System.DBNull.Value) return null;
            // DateTime values are returned as they are. Any other value is parsed from its text,
            // and text that cannot be parsed gives null.
            if (objectToConvert is DateTime) return (DateTime) objectToConvert;
            DateTime dateTime;
            if (DateTime.TryParse(objectToConvert.ToString(), out dateTime))
            {
                return dateTime;
            }
            return null;
        }

        public static string ConvertToNullableString(this object objectToConvert)
        {
            if (objectToConvert == null) return null;
            if (objectToConvert == System.DBNull.Value) return null;
            return objectToConvert.ToString();
        }

        public static string ConvertToString(this object objectToConvert)
        {
            if (objectToConvert == null)
                return string.Empty;

            if (objectToConvert == System.DBNull.Value)
                return string.Empty;

            return objectToConvert.ToString();
        }

        public static bool ConvertToBoolean(this object objectToConvert, bool defaultValue = false)
        {
            if (objectToConvert == null) return defaultValue;
            if (objectToConvert == System.DBNull.Value) return defaultValue;
            // Unboxing cast: only a boxed bool works, and a value such as 1 or "true" throws
            // InvalidCastException.
            return (bool) objectToConvert;
        }

        public static int ConvertNullableBooleanToInteger(this object objectToConvert)
        {
            // Three-state result: -1 when the value is missing, 1 for true and 0 for false.
            if (objectToConvert == null) return -1;
            if (objectToConvert == System.DBNull.Value) return -1;
            return (bool) objectToConvert ? 1 : 0;
        }
    }
}
