/*
 * Turns cell values into typed values without throwing: null or an incompatible value yields a
 * fallback of "", -1, false or the default DateTime. Only the int and string versions actually
 * convert. The long, double, bool and DateTime versions unbox directly, so the boxed value must
 * already be exactly that type.
 */
using System;

namespace InspectionArchiveManagerLib.Helper
{
    internal static class SaveConverter
    {
        public static string ConvertObjectToString(object o)
        {
            string result;

            // DBNull is not null here, and its ToString gives an empty string.
            if (o != null)
            {
                try
                {
                    result = o.ToString();
                }
                catch (Exception)
                {
                    result = "";
                }
            }
            else
            {
                return "";
            }

            return result;
        }

        /// <summary>
        /// Returns -1 for null or for any value that cannot convert to an int.
        /// </summary>
        public static int ConvertObjectToInt(object o)
        {
            int result;

            if (o != null)
            {
                try
                {
                    result = Convert.ToInt32(o);
                }
                catch (Exception)
                {
                    result = -1;
                }
            }
            else
            {
                return -1;
            }

            return result;
        }

        /// <summary>
        /// Direct unboxing: a boxed int such as 5, or DBNull, fails the cast and gives -1.
        /// </summary>
        public static long ConvertObjectToInt64(object o)
        {
            long result;

            if (o != null)
            {
                try
                {
                    result = (long) o;
                }
                catch (Exception)
                {
                    result = -1;
                }
            }
            else
            {
                return -1;
            }

            return result;
        }

        /// <summary>
        /// Same unboxing rule as the long version: a boxed int or float fails and gives -1.
        /// </summary>
        public static double ConvertObjectToDouble(object o)
        {
            double result;

            if (o != null)
            {
                try
                {
                    result = (double) o;
                }
                catch (Exception)
                {
                    result = -1;
                }
            }
            else
            {
                return -1;
            }

            return result;
        }

        /// <summary>
        /// A boxed int such as 1, or DBNull, fails the cast and gives false.
        /// </summary>
        public static bool ConvertObjectToBool(object o)
        {
            bool result;
            
            if (o != null)
            {
                try
                {
                    result = (bool) o;
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            else
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Null or a non-DateTime value leaves DateTime.MinValue, the value of new DateTime().
        /// </summary>
        public static DateTime ConvertObjectToDateTime(object o)
        {
            var result = new DateTime();
            
            if (o != null)
            {
                try
                {
                    result = (DateTime) o;
                }
                catch
                {
                }
            }

            return result;
        }
    }
}
