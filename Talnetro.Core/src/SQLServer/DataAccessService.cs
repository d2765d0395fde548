/*
 * Runs SQL Server commands with the connection string from SqlServerCredentials.Login and opens a
 * new connection for each call. ExecuteSqlReader runs the SQL text as given and returns an open
 * reader that owns its connection. ExecuteNoneQuery runs the text as the name of a stored
 * procedure and returns its row count.
 */
using System.Data;
using System.Data.SqlClient;

namespace Talnetro.Core.SQLServer
{
    public interface IDataAccessService
    {
        SqlDataReader ExecuteSqlReader(
            string sql,
            SqlParameter[] parameters
            );

        int ExecuteNoneQuery(
            string sql,
            SqlParameter[] parameters
            );
    }

    public class DataAccessService : IDataAccessService
    {
        private readonly SqlServerCredentials _sqlServerInfo;

        public DataAccessService(SqlServerCredentials sqlServerInfo)
        {
            _sqlServerInfo = sqlServerInfo;
        }

        public SqlDataReader ExecuteSqlReader(
            string sql,
            SqlParameter[] parameters
            )
        {
            var conn = new SqlConnection(_sqlServerInfo.Login);
            conn.Open();

            // CommandTimeout is in seconds, so this allows 960 seconds.
            var cmd = new SqlCommand(sql, conn) {CommandTimeout = 960};
            if (parameters != null)
            {
                cmd.Parameters.AddRange(parameters);
            }
            try
            {
                // CommandBehavior.CloseConnection ties the connection's lifetime to the reader.
                // The caller must dispose the reader to release the connection.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // When execution fails, no reader owns the connection, so it is disposed here
                // before the exception is rethrown.
                conn.Dispose();
                throw;
            }
        }

        public int ExecuteNoneQuery(
            string sql,
            SqlParameter[] parameters
            )
        {
            using (var conn = new SqlConnection(_sqlServerInfo.Login))
            {
                conn.Open();

                // CommandType.StoredProcedure means that sql must be a procedure name, not free
                // SQL statements.
                var sqlCommand = new SqlCommand
                                     {
                                         CommandTimeout = 360,
                                         CommandType = CommandType.StoredProcedure,
                                         Connection = conn,
                                         CommandText = sql
                                     };

                if (parameters != null)
                {
                    sqlCommand.Parameters.AddRange(parameters);
                }

                // Returns the number of rows affected, or -1 when the procedure sets NOCOUNT ON.
                var result = sqlCommand.ExecuteNonQuery();
                conn.Close();
                return result;
            }
        }
    }
}
