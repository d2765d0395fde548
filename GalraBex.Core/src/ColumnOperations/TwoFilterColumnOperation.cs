/*
 * Maps a pair of row values to a destination value through a dictionary built once from a table.
 * Each table row with non-DBNull values in both key columns is stored under a composite text key.
 * ApplyOperation builds the same kind of key from the incoming row to look it up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnOperations
{
    public class TwoFilterColumnOperation:IColumnOperation
    {
        readonly Dictionary<string, object> _dictionary;

        readonly string _sourceColumn;
        readonly string _secondSourceColumn;
        readonly object _defaultNullValue;

        public TwoFilterColumnOperation(DataTable internalTable, string sourceColumn, string destinationColumn, string secondSourceColumn, object defaultNullValue = null)
        {
            _sourceColumn = sourceColumn;
            _secondSourceColumn = secondSourceColumn;
            _defaultNullValue = defaultNullValue;
            _dictionary = new Dictionary<string, object>();
            foreach (DataRow row in internalTable.Rows)
            {
                var key1 = row[sourceColumn];
                var key2 = row[secondSourceColumn];
                if (key1 != DBNull.Value && key2 != DBNull.Value)
                {
                    var key = CreateUniqueKey(key1,key2);
                    // Only the first row for a key is kept; later duplicates are ignored.
                    if (!_dictionary.ContainsKey(key))
                    {
                        _dictionary[key] = row[destinationColumn];
                    }
                }
            }
        }

        private string CreateUniqueKey(object key, object key2)
        {
            // Only the first part is trimmed, so " A " and 5 give "vis1A/vis25".
            return "vis1" + Convert.ToString(key).Trim() + "/vis2" + Convert.ToString(key2);
        }

        public object ApplyOperation(object rowToUse)
        {
            if (_sourceColumn == null) return DBNull.Value;
            object key = ((DataRow) rowToUse)[_sourceColumn];
            object key2 = ((DataRow) rowToUse)[_secondSourceColumn];
            // Apostrophes in string keys are replaced with backticks before the lookup key is
            // built.
            if (key is string)
                key = ((string) key).Replace("'", "`");
            if (key2 is string)
                key2 = ((string) key2).Replace("'", "`");
            if (key == DBNull.Value || key2 == DBNull.Value) return DBNull.Value;
            var key3 = CreateUniqueKey(key, key2);
            if (_dictionary.ContainsKey(key3))
                return _dictionary[key3];
            // A missing key yields the default, or DBNull when no default was given.
            return _defaultNullValue ?? DBNull.Value;
        }
    }
}
