/*
 * Column operation that turns a ';'-separated list of ids in one row column into a ';'-joined list
 * of their names. The id-to-name table is a static field filled by the first constructor call from
 * its vwDirectCauses rows, using the id and directcausename columns. Later instances share that
 * table and ignore the DataTable they are given.
 */
using System.Collections.Generic;
using System.Data;
using GalraBex.Core.Interfaces;
using Talnetro.Core.Converters;
using Talnetro.Core.StringHelpers;

namespace GalraBex.Core.ColumnDefinitions
{
    public class MultiParameterColumnOperation : IColumnOperation
    {
        private readonly string _sourceColumn;
        private static Dictionary<int, string> _directCausesDictionary;

        public MultiParameterColumnOperation(DataTable vwDirectCauses, string sourceColumn)
        {
            _sourceColumn = sourceColumn;

            if (_directCausesDictionary == null)
            {
                _directCausesDictionary = new Dictionary<int, string>();
                foreach (DataRow row in vwDirectCauses.Rows)
                {
                    var id = ConvertHelper.ConvertToInteger(row["id"]);
                    var text = ConvertHelper.ConvertToString(row["directcausename"]);
                    // Indexer assignment lets a repeated id overwrite, so the last row wins.
                    _directCausesDictionary[id] = text;
                }
            }
        }

        public object ApplyOperation(object rowToUse)
        {
            var multiValueString = ConvertHelper.ConvertToNullableString(((DataRow)rowToUse)[_sourceColumn]);
            if (string.IsNullOrWhiteSpace(multiValueString))
            {
                return string.Empty;
            }

            // Ids come back sorted ascending, so "3;1" yields the name for 1 then 3; ids absent
            // from the table are skipped.
            var numberStrings = multiValueString.ConvertFromStringToIntegerCollection();
            string result = string.Empty;
            foreach (var number in numberStrings)
            {
                if (_directCausesDictionary.ContainsKey(number))
                {
                    result = StringHelper.AddWithSeperator(result, _directCausesDictionary[number], ";");
                }
            }

            return result;
        }
    }
}
