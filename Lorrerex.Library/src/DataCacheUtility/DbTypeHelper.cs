/*
 * Translates ADO.NET DbType values into the CLR types used for a DataColumn's DataType, and
 * converts between null and DBNull.Value in both directions. GetSystemType is one switch that
 * folds several numeric kinds onto fewer types. The two converters are independent of it and hold
 * no state, so a new instance can be created for each call.
 */
using System;
using System.Data;

namespace Lorrerex.Library.DataCacheUtility
{
  public class DbTypeHelper
  {
    public Type GetSystemType(DbType dbtype)
    {
      // Starts as Object, so any value the switch does not match, such as an integer cast to
      // DbType, yields Object.
      var type = typeof (Object);
      switch (dbtype)
      {
        case DbType.AnsiString :
          type = typeof (String);
          break;
        case DbType.AnsiStringFixedLength :
          type = typeof(String); 
          break;
        case DbType.Binary:
          type = typeof (Byte[]);
          break;
        case DbType.Byte :
          type = typeof (Byte);
          break;
        case DbType.Boolean :
          type = typeof (Boolean);
          break;
        case DbType.Currency :
          type = typeof (Double);
          break ;
        case DbType.Date :
          type = typeof (DateTime);
          break;
        case DbType.DateTime :
          type = typeof (DateTime);
          break;
        case DbType.Decimal :
          type = typeof (Double); //orig decimal
          break;
        case DbType.Double :
          type = typeof (Double);
          break;
        case DbType.Guid :
          type = typeof (Guid);
          break;
        // Int16, UInt16, UInt32 and UInt64 all map to Int32 here, while Currency, Decimal and
        // VarNumeric map to Double.
        case DbType.Int16 :
          type = typeof (Int32); //orig short
          break;
        case DbType.Int32 :
          type = typeof (Int32);
          break;
        case DbType.Int64 :
          type = typeof (Int64);
          break;
        case DbType.Object :
          type = typeof (Object);
          break;
        case DbType.SByte :
          type = typeof (SByte);
          break;
        case DbType.Single :
          type = typeof (Single);
          break;
        case DbType.String :
          type = typeof (String);
          break;
        case DbType.StringFixedLength :
          type = typeof(String);
          break;  
        case DbType.Time :
          type = typeof (DateTime);
          break;
        case DbType.UInt16 :
          type = typeof (Int32);  //orig uint16
          break;
        case DbType.UInt32 :
          type = typeof (Int32);  //orig uint32
          break;
        case DbType.UInt64 :
          type = typeof (Int32);  //orig u_int64
          break;
        case DbType.VarNumeric :
          type = typeof (Double);
          break;
        case DbType.Xml :
          type = typeof(String);
          break;
        case DbType.DateTime2 :
          type = typeof(DateTime);
          break;
         // DateTimeOffset maps to DateTime, as Date, Time and DateTime2 do.
         case DbType.DateTimeOffset :
          type = typeof(DateTime);
          break; 
      }
      return type;
    }

    public object ConvertNullToDBNull(object item)
    {
      if (item == null)
      {
        return DBNull.Value;
      }
      // Besides null, an item whose ToString is empty or exactly "<unknown>" becomes DBNull.Value;
      // for example "" and "<unknown>" do, while 0 stays 0 because its text is "0".
      if (item.ToString() == "<unknown>" || String.IsNullOrEmpty(item.ToString()))
      {
        return DBNull.Value;
      }
      return item;
    }

    public object ConvertDBNullToNull(object item)
    {
      // Only DBNull.Value becomes null; every other item, including null itself, comes back
      // unchanged.
      if (item == DBNull.Value)
      {
        return null;
      }
      return item;
    }
  }
}
