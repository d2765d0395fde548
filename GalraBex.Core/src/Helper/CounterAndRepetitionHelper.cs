/*
 * Counts how often the same combination of report type, LRN, template and question recurs across
 * reports. The input is filtered and sorted so that rows with equal values sit next to each other.
 * One pass then compares each row with its predecessor and writes the counts of each finished
 * group into two dictionaries keyed by CreateIdentifier. The constructor stores the ObjectUtility
 * in a static field that every method, including the static CreateIdentifier, depends on, so an
 * instance must be constructed before any of them run.
 */
namespace GalraBex.Core.Helper
{
    public class CounterAndRepetitionHelper
    {
        /// <summary>
        /// The field is static and overwritten by every construction, so all callers share the last
        /// utility passed in.
        /// </summary>
        private static ObjectUtility _objUtility;
        public CounterAndRepetitionHelper(ObjectUtility objectUtility)
        {
            _objUtility = objectUtility;
        }
        /// <summary>
        /// The first dictionary receives the total row count of each group that spans more than one
        /// report. The second receives 1 plus the number of report changes inside that group.
        /// Groups within a single report appear in neither. Example: Report_IDs 10, 10, 11 in one
        /// group give 3 and 2, while 10, 10 give nothing.
        /// </summary>
        public void CreateRepetitionCounterDictionary(System.Data.DataTable inputTable,
            out System.Collections.Generic.Dictionary<string, int> deficiencyRepetitionCounterDictionary,
            out System.Collections.Generic.Dictionary<string, int> deficiencyReportRepetitionCounterDictionary)
        {
            var sortedTable = SortAllObservationsForRepetitionCounter(inputTable);
            deficiencyRepetitionCounterDictionary = new System.Collections.Generic.Dictionary<string, int>();
            deficiencyReportRepetitionCounterDictionary = new System.Collections.Generic.Dictionary<string, int>();

            System.Data.DataRow rowBefore = null;
            var isDeficiencyRepetition = false;
            var repCount = 1;
            var repCountReport = 1;
            string oldIdentifier = null;

            foreach (System.Data.DataRow actualRow in sortedTable.Rows)
            {
                var identifier = CreateIdentifier(actualRow);

                //--Prüfung, ob der aktuelle Datensatz das Duplikat vom Vorgänger ist
                if (IsDataRowSameAsBefore(rowBefore, actualRow))
                {
                    repCount++;
                    // Rows inside a group are sorted by Report_ID, so a Report_ID that differs
                    // from the previous row's marks a change of report.
                    if (!IsSameReportAsBefore(rowBefore, actualRow))
                    {
                        isDeficiencyRepetition = true;
                        repCountReport++;
                    }
                }

                else
                {
                    //--Einfügen, sobald ein anderer Datensatz erreicht wurde
                    AddToDictionary(deficiencyRepetitionCounterDictionary, oldIdentifier, isDeficiencyRepetition, repCount);
                    // repCountReport exceeds 1 exactly when isDeficiencyRepetition is set, so both
                    // dictionaries get entries for the same groups.
                    if (repCountReport > 1) AddToDictionary(deficiencyReportRepetitionCounterDictionary, oldIdentifier, true, repCountReport);
                    isDeficiencyRepetition = false;
                    repCount = 1;
                    repCountReport = 1;
                }
                rowBefore = actualRow;
                oldIdentifier = identifier;
            }

            //--letzter Datensatz wegen Abbruchbedingung
            AddToDictionary(deficiencyRepetitionCounterDictionary, oldIdentifier, isDeficiencyRepetition, repCount);
            if (repCountReport > 1) AddToDictionary(deficiencyReportRepetitionCounterDictionary, oldIdentifier, true, repCountReport);
        }

        private static void AddToDictionary(System.Collections.Generic.Dictionary<string, int> dictionary, string oldIdentifier, bool atLeastOneOtherReport, int repetitions)
        {
            // The identifier is null only on the first row, when no group has been finished yet.
            if (oldIdentifier != null & atLeastOneOtherReport)
                dictionary[oldIdentifier] = repetitions;

        }

        private bool IsDataRowSameAsBefore(System.Data.DataRow rowBefore, System.Data.DataRow actualRow)
        {
            // A DBNull in any key column of the previous row makes it incomparable, so the current
            // row starts a new group.
            if (rowBefore == null) return false;
            if (rowBefore["Report_Type_ID"] == System.DBNull.Value) return false;
            if (rowBefore["LRN"] == System.DBNull.Value) return false;
            if (rowBefore["template_id"] == System.DBNull.Value) return false;
            if (rowBefore["Question_No"] == System.DBNull.Value) return false;
            // The unboxing casts require Report_Type_ID and template_id to hold Int32, and LRN and
            // Question_No to hold strings. A DBNull in the current row compares as 0 or as an
            // empty string.
            var reportTypeRowBefore = (int)(_objUtility.DBNullToNullConverter(rowBefore["Report_Type_ID"]) ?? 0); 
            var reportTypeActual = (int)(_objUtility.DBNullToNullConverter(actualRow["Report_Type_ID"]) ?? 0);
            var lrnRowBefore = (string)(_objUtility.DBNullToNullConverter(rowBefore["LRN"]) ?? "");
            var lrnActual = (string)(_objUtility.DBNullToNullConverter(actualRow["LRN"]) ?? "");
            var templateIdBefore = (int)(_objUtility.DBNullToNullConverter(rowBefore["template_id"]) ?? 0);
            var templateIdActual = (int)(_objUtility.DBNullToNullConverter(actualRow["template_id"]) ?? 0);
            var questionNoBefore = (string)(_objUtility.DBNullToNullConverter(rowBefore["Question_No"]) ?? "");
            var questionNoActual = (string)(_objUtility.DBNullToNullConverter(actualRow["Question_No"]) ?? "");

            var isSameReportType = reportTypeRowBefore == reportTypeActual;
            // Trimming here matches how CreateIdentifier builds its key.
            var isSameLrn = lrnRowBefore.Trim() == lrnActual.Trim();
            var isSameTemplate = templateIdBefore == templateIdActual;
            var isSameQuestion = questionNoBefore.Trim() == questionNoActual.Trim();
            return isSameReportType && isSameLrn && isSameTemplate && isSameQuestion;
        }

        public static string CreateIdentifier(System.Data.DataRow actualRow)
        {
            var reportTypeActual = (int)(_objUtility.DBNullToNullConverter(actualRow["Report_Type_ID"]) ?? 0);
            var lrnActual = ((string)(_objUtility.DBNullToNullConverter(actualRow["LRN"]) ?? "")).Trim();
            var templateIdActual = (int)(_objUtility.DBNullToNullConverter(actualRow["template_id"]) ?? 0);
            var questionNoActual = ((string)(_objUtility.DBNullToNullConverter(actualRow["Question_No"]) ?? "")).Trim();
            // Type 3, LRN " AB ", template 7 and question "4.1 " give "R3/LAB/T7/Q4.1". The
            // integers use the invariant culture, so the key does not depend on locale.
            var identifier = "R" + reportTypeActual.ToString(
                System.Globalization.CultureInfo.InvariantCulture)
                             + "/L" +
                             lrnActual + "/T" +
                             templateIdActual.ToString(System.Globalization.CultureInfo.InvariantCulture)
                             + "/Q" +
                             questionNoActual;
            return identifier;
        }

        private bool IsSameReportAsBefore(System.Data.DataRow rowBefore, System.Data.DataRow actualRow)
        {
            if (rowBefore == null) return false;
            // Report_ID must hold Int64 for the unboxing cast, and DBNull counts as 0.
            var reportActual = (long)(_objUtility.DBNullToNullConverter(actualRow["Report_ID"]) ?? 0L);
            var reportBefore= (long)(_objUtility.DBNullToNullConverter(rowBefore["Report_ID"]) ?? 0L);
            return reportBefore == reportActual;
            
        }

        static System.Data.DataTable SortAllObservationsForRepetitionCounter(
            System.Data.DataTable allObservations)
        {
            // This configures the input table's own DefaultView, so its filter and sort stay set
            // afterwards. ToTable copies the visible rows into a new table.
            var dataView = allObservations.DefaultView;
            dataView.RowFilter = "deletedate is null and (reporting_visible=1 or reporting_visible is null)";
            // Sorting on all four identity columns makes rows with equal values adjacent, which
            // the single-pass comparison depends on. Report_ID comes next so that report changes
            // inside a group are ordered.
            dataView.Sort = "LRN,template_id,Question_no,Report_Type_ID,Report_ID,observation_id";
            dataView.RowStateFilter = System.Data.DataViewRowState.CurrentRows;
            return dataView.ToTable();
        }

    }
}
