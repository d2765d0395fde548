/*
 * Reads one column of a row and substitutes the default for DBNull when a default is given.
 */
using System.Data;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnOperations
{
    public class ReadColumnOperation : IColumnOperation
    {
        private readonly string _sourceColumn;
        private readonly object _defaultValue;
        public ReadColumnOperation(string sourceColumn, object defaultValue = null)
        {
            _sourceColumn = sourceColumn;
            this._defaultValue = defaultValue;
        }

        public object ApplyOperation(object rowToUse)
        {
            // With no default the raw cell is returned, so DBNull passes through unchanged.
            if (_defaultValue == null)
                return ((DataRow)rowToUse)[_sourceColumn];

            var value = ((DataRow) rowToUse)[_sourceColumn];
            return value != System.DBNull.Value ? value : _defaultValue;
        }
    }
}
