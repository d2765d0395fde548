/*
 * Looks up a row's repetition count by the identifier that
 * CounterAndRepetitionHelper.CreateIdentifier builds from the row. It returns DBNull for a null
 * row or for an identifier that is not in the dictionary.
 */
using System.Collections.Generic;
using System.Data;
using GalraBex.Core.Helper;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnOperations
{
    public class QuestionRepetitionColumnOperation:IColumnOperation
    {
        readonly Dictionary<string, int> _deficiencyRepetitions;
        public QuestionRepetitionColumnOperation(Dictionary<string, int> deficiencyRepetitions)
        {

            _deficiencyRepetitions = deficiencyRepetitions;
        }
        public object ApplyOperation(object rowToUse)
        {
            if (rowToUse != null)
            {
                // CreateIdentifier reads the static ObjectUtility set in the
                // CounterAndRepetitionHelper constructor, so a helper must be constructed before
                // this runs.
                var identifier = CounterAndRepetitionHelper.CreateIdentifier((DataRow)rowToUse);
                if(_deficiencyRepetitions.ContainsKey(identifier))
                    return _deficiencyRepetitions[identifier];
            }
            return System.DBNull.Value;

        }
    }
}
