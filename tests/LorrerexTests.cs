/*
 * Checks that DataColumnGenerator turns SqlParameters into DataColumns named after the parameter,
 * with a CLR type and the "Direction" and "DbDataType" extended properties, and that DbTypeHelper
 * maps between null and DBNull.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrerex.Library.DataCacheUtility;
using Xunit;

namespace Tests
{
    public class LorrerexTests
    {
        [Fact]
        public void DataColumnGeneratorBuildsTypedParameterColumns()
        {
            var generator = new DataColumnGenerator();

            // With no direction given, a BigInt parameter becomes an Input column: "NormalValue",
            // DbType.Int64, long.
            var input = generator.CreateColumn(new SqlParameter("Inspection_ID", SqlDbType.BigInt));
            Assert.Equal("Inspection_ID", input.ColumnName);
            Assert.Equal("NormalValue", input.ExtendedProperties["Direction"]);
            Assert.Equal(DbType.Int64, input.ExtendedProperties["DbDataType"]);
            Assert.Equal(typeof(long), input.DataType);

            // Output is labelled "OutPut" with that exact casing, and Decimal maps to double.
            var output = generator.CreateColumn(new SqlParameter("Amount", SqlDbType.Decimal), ParameterDirection.Output);
            Assert.Equal("OutPut", output.ExtendedProperties["Direction"]);
            Assert.Equal(typeof(double), output.DataType);

            // SmallInt widens to int, not short.
            var returnValue = generator.CreateColumn(new SqlParameter("ReturnCodeValue", SqlDbType.SmallInt), ParameterDirection.ReturnValue);
            Assert.Equal("ReturnValue", returnValue.ExtendedProperties["Direction"]);
            Assert.Equal(typeof(int), returnValue.DataType);

            // InputOutput gets the same "NormalValue" label as Input.
            Assert.Equal("NormalValue", generator.CreateColumn(new SqlParameter("x", SqlDbType.NVarChar), ParameterDirection.InputOutput).ExtendedProperties["Direction"]);
        }

        [Fact]
        public void DbTypeHelperConvertsNullUnknownAndDbNull()
        {
            var helper = new DbTypeHelper();

            Assert.Equal(DBNull.Value, helper.ConvertNullToDBNull(null));
            // An empty string and the "<unknown>" marker both count as null.
            Assert.Equal(DBNull.Value, helper.ConvertNullToDBNull(""));
            Assert.Equal(DBNull.Value, helper.ConvertNullToDBNull("<unknown>"));
            Assert.Equal("text", helper.ConvertNullToDBNull("text"));
            Assert.Null(helper.ConvertDBNullToNull(DBNull.Value));
            // Zero stays zero; only DBNull turns into null.
            Assert.Equal(0, helper.ConvertDBNullToNull(0));
            // A DbType value outside the defined ones falls back to object.
            Assert.Equal(typeof(object), helper.GetSystemType(DbType.DateTimeOffset + 100));
        }
    }
}
