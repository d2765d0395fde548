/*
 * Passes a row's source-column value through, except that DBNull and the configured question
 * number are both replaced by the default value, which is null when none is given.
 */
using System.Data;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnOperations
{
    public class QuestionNoForPscColumnOperation:IColumnOperation
    {
        private readonly string _sourceColumn;
        private readonly string _pscQuestionNo;
        private readonly object _defaultValue;

        public QuestionNoForPscColumnOperation(string sourceColumn, string pscQuestionNo,object defaultValue = null)
        {
            _sourceColumn = sourceColumn;
            _pscQuestionNo = pscQuestionNo;
            _defaultValue = defaultValue;
        }
        public object ApplyOperation(object rowToUse)
        {
            var value = ((DataRow) rowToUse)[_sourceColumn];
            if (value == System.DBNull.Value)
                return _defaultValue;
            // Non-DBNull values must be strings for this cast. With "X" configured, a cell "X"
            // yields the default and a cell "Y" is returned unchanged.
            return (string)value == _pscQuestionNo ? _defaultValue : value;
        }
    }
}
