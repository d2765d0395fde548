/*
 * Builds a text ID from a row by joining the report column value and the observation column value
 * with a hyphen.
 */
using System.Data;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnOperations
{
    public class ImportIdColumnOperation : IColumnOperation
    {
        private readonly string _observationIdColumn;
        private readonly string _reportIDColumn;
        public ImportIdColumnOperation(string reportIDColumn, string observationIdColumn)
        {
            _reportIDColumn = reportIDColumn;
            _observationIdColumn = observationIdColumn;
        }
        public object ApplyOperation(object rowToUse)
        {
            var reportId = System.Convert.ToString(((DataRow) rowToUse)[_reportIDColumn]);
            // When the row's table has no observation column, "0" is used, so report 12 gives
            // "12-0". A DBNull cell converts to an empty string, which gives "12-".
            var observationId = ((DataRow) rowToUse).Table.Columns.Contains(_observationIdColumn)
                                    ? System.Convert.ToString(((DataRow) rowToUse)[_observationIdColumn])
                                    : "0";

            return reportId + "-" + observationId;
        }
    }
}
