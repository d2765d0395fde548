/*
 * Finds the first row of an internal table that matches the incoming row on two columns. It turns
 * that row's three numeric columns, read as year, month and day, into one number. A missing input,
 * no matching row or a value that is not a double each give DBNull.
 */
using System;
using System.Data;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnOperations
{
    public class OrderNumberColumnOperation : IColumnOperation
    {
        readonly DataTable _internalTable;
        readonly string _sourceColumn;
        readonly string _secondSourceColumn;
        readonly string _sourceColumn1;
        readonly string _sourceColumn2;
        readonly string _sourceColumn3;

        public OrderNumberColumnOperation(DataTable internalTable,string sourceColumn,string secondSourceColumn, string sourceColumn1,
            string sourceColumn2, string sourceColumn3)
        {
            _internalTable = internalTable;
            _sourceColumn = sourceColumn;
            _secondSourceColumn = secondSourceColumn;
            _sourceColumn1 = sourceColumn1;
            _sourceColumn2 = sourceColumn2;
            _sourceColumn3 = sourceColumn3;
        }
        public object ApplyOperation(object rowToUse)
        {
            var key = Convert.ToString(((DataRow)rowToUse)[_sourceColumn]);
            var key2 = ((DataRow)rowToUse)[_secondSourceColumn];
            if (string.IsNullOrEmpty(key) || key2 == DBNull.Value)
                return DBNull.Value;
            // Apostrophes in the first key become backticks because that key sits inside a quoted
            // literal of the Select filter. The second key is inserted as it is.
            var expression = _sourceColumn + "='" + key.Replace("'","`") + "' AND "+_secondSourceColumn+"=" +key2;
            var rows = _internalTable.Select(expression);
            if (rows.Length < 1)
                return DBNull.Value;
            var row = rows[0];
            object year = row[_sourceColumn1];
            object month = row[_sourceColumn2];
            object day = row[_sourceColumn3];
            double y;
            double m;
            double d;
            try
            {
                   // The unboxing casts succeed only for boxed doubles; an Int32 or DBNull cell
                   // throws, and the catch returns DBNull.
                   y = (double)year;
                   m = (double)month;
                   d = (double)day;
            }
            catch (Exception)
            {
                
                return DBNull.Value;
            }


            // Year 7, month 12, day 31 gives 70000 + 1200 + 31 = 71231.
            return y*10000 + m*100 + d;
        }
    }
}
