/*
 * Reads one column of a row. When a default is given, both DBNull and a column missing from the
 * row's table yield that default.
 */
using System.Data;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnOperations
{
    public class ReadWithEventualNullpointerColumnOperation: IColumnOperation
    {
        private readonly string _sourceColumn;
        private readonly object _defaultValue;
        public ReadWithEventualNullpointerColumnOperation(string sourceColumn, object defaultValue = null)
        {
            _sourceColumn = sourceColumn;
            this._defaultValue = defaultValue;
        }

        public object ApplyOperation(object rowToUse)
        {
            // The column-existence check is reached only when a default is set. Without a default
            // the indexer is used directly, and a missing column makes it throw.
            if (_defaultValue == null)
                return ((DataRow)rowToUse)[_sourceColumn];
            if(!((DataRow)rowToUse).Table.Columns.Contains(_sourceColumn))
                return _defaultValue;
            var value = ((DataRow) rowToUse)[_sourceColumn];
            return value != System.DBNull.Value ? value : _defaultValue;
        }
    }
}
