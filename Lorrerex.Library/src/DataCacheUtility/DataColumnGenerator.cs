using System.Data;
using System.Data.SqlClient;

namespace Lorrerex.Library.DataCacheUtility
{
    public class DataColumnGenerator
  {
    /// <summary>
    /// ExtendedProperties contains additional informations about the column.
    /// ExtendProperties = "Direction" => Useful when doing stored procedures, because here it 
    /// must be known if it is a Input, or Output or Parameter.
    /// DbDataType => we define the Internal Datatype of the column. Otherwise we cannot 
    /// distinguish between varchar2 for example and nvarchar and clob..
    /// </summary>
    public DataColumn CreateColumn(SqlParameter sqlparam, ParameterDirection direction = ParameterDirection.Input)
    {
      // The column takes the parameter name, so each parameter in one table needs a distinct name.
      var datacolumn = new DataColumn(sqlparam.ParameterName);
      // Callers read these property strings back, so the spelling "OutPut" and the other values
      // must stay as they are.
      datacolumn.ExtendedProperties.Add("Direction",
                                         ParameterDirectionToString(direction));
      datacolumn.ExtendedProperties.Add("DbDataType", sqlparam.DbType);
      // The column type comes from DbTypeHelper, so the mapping there (for example Decimal to
      // Double) also holds for these columns.
      datacolumn.DataType = new DbTypeHelper().GetSystemType(sqlparam.DbType);
      return datacolumn;
    }

    private string ParameterDirectionToString(ParameterDirection direction)
    {
      switch (direction)
      {
        case ParameterDirection.Output:
          return "OutPut";
        case ParameterDirection.ReturnValue:
          return "ReturnValue";
        // Input and InputOutput both map to "NormalValue", so the two cannot be told apart later.
        default:
          return "NormalValue";
      }
    }
  }
}
