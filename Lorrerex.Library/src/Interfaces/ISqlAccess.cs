/*
 * Declares stored-procedure execution driven by a DataSet, one variant returning a nullable Int64,
 * and command-string queries.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Lorrerex.Library.Interfaces
{
  public interface ISqlAccess
  {
    bool ExecuteStoredProcedure(ref DataSet dataset);
    Int64? ExecuteStoredProcedureAndReceiveId(DataSet dataset);
    DataSet MakeWebSql(string command);
  }
}
