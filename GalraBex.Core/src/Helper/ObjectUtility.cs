/*
 * Converts cell values between DBNull, null, empty text and display forms.
 */
namespace GalraBex.Core.Helper
{
    public class ObjectUtility
    {
        public bool Bit(object item)
        {
            // DBNull is false. Anything else goes through Convert.ToBoolean, so 1 and "True" are
            // true.
            return item != System.DBNull.Value && System.Convert.ToBoolean(item);
        }
        public object DBNullToEmptyStringAndDateTimeToShortDateStringConverter(object item)
        {
            if (item == System.DBNull.Value)
                return "";
            // Only DateTime values match this type-name test, and they become a short date string
            // in the current culture.
            if (item.GetType().ToString().ToLower() == "system.datetime")
                return System.Convert.ToDateTime(item).ToShortDateString();
            return item;
        }
        public object DBNullToNullConverter(object item)
        {
            if (item == System.DBNull.Value)
                return null;
            return item;
        }
        public object NullAndStringUnknownToDBNullConverter(object item)
        {
            if (item == null)
                return System.DBNull.Value;
            if (item.ToString() == "<unknown>")
                return System.DBNull.Value;
            // Null, the text "<unknown>" and empty text all become DBNull, and other values pass
            // through.
            if (string.IsNullOrEmpty(item.ToString())) return System.DBNull.Value;
            return item;
        }
    }
}
