/*
 * Maps a row's source-column value to a destination value through a lookup that is built once from
 * a table. The constructor indexes every table row by the alias column, or by the source column
 * when no alias is given. ApplyOperation then looks up the incoming row's source-column value and
 * returns the default, or DBNull, when nothing usable is found.
 */
using System.Collections.Generic;
using System.Data;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnOperations
{
    public class ColumnOperation :IColumnOperation
    {
        readonly string _aliasSourceColumn;
        private readonly object _defaultNullValue;
        readonly Dictionary<object, object> _fastIndex;
        readonly string _sourceColumn;
        public ColumnOperation(DataTable internalTable, string sourceColumn, string destinationColumn, string aliasSourceColumn = null,object defaultNullValue=null)
        {
            _sourceColumn = sourceColumn;
            _aliasSourceColumn = aliasSourceColumn;
            _defaultNullValue = defaultNullValue;
            _fastIndex = CreateDictionaryWithLongIndex(internalTable, aliasSourceColumn ?? _sourceColumn, destinationColumn);

        }

        private Dictionary<object, object> CreateDictionaryWithLongIndex(DataTable sourceTable, string key, string value)
        {
            var dictionary = new Dictionary<object, object>();
            foreach (DataRow row in sourceTable.Rows)
            {
                // Duplicate keys overwrite, so the last row with a given key wins.
                dictionary[row[key]] = row[value];
            }
            return dictionary;
        }

        public virtual object ApplyOperation(object rowToUse)
        {
            if( _sourceColumn == null)
                return System.DBNull.Value;
            var key = ((DataRow) rowToUse)[_sourceColumn];
            if (key == null) return System.DBNull.Value;
            object value  = null;
            // Keys match by Equals on the boxed values, so an Int32 5 and an Int64 5 are different
            // keys.
            if (_fastIndex.ContainsKey(key))
            {
                value = _fastIndex[key];
            }
            if (value == null)
            {
                return _defaultNullValue ?? System.DBNull.Value;
            }
            if (value == System.DBNull.Value)
            {
                return _defaultNullValue ?? System.DBNull.Value;
            }



            return value;
        }
    }
}
