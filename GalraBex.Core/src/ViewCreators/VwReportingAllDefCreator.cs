/*
 * Builds the reporting table of all deficiencies from the observation, report, ship, question and
 * direct-cause views. A full build filters and sorts the observations, counts question repetitions
 * from them, fills one row per observation through column operations, and then adds a placeholder
 * row for each report that has no observation rows. An incremental path merges changed source rows
 * into an existing table, rebuilds the placeholders and recounts repetitions on every row.
 * InflateMultiValues is a separate step that splits rows carrying several direct-cause ids.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Talnetro.Core.Converters;
using GalraBex.Core.ColumnDefinitions;
using GalraBex.Core.ColumnOperations;
using GalraBex.Core.Helper;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ViewCreators
{
    public class VwReportingAllDefCreator
    {
        private readonly ColumnDefinitions.ColumnDefinitions _columndef;
        private readonly CounterAndRepetitionHelper _repetitionHelper;
        private readonly SQLMachine _sqlMachine;

        public VwReportingAllDefCreator(ColumnDefinitions.ColumnDefinitions columndef,
            CounterAndRepetitionHelper repetitionHelper)
        {
            _columndef = columndef;
            _repetitionHelper = repetitionHelper;
            // The SQLMachine is created here rather than passed in, so each creator has its own.
            _sqlMachine = new SQLMachine();
        }

        /// <summary>
        /// Gets its result by creating a new creator with new ColumnDefinitions,
        /// CounterAndRepetitionHelper and ObjectUtility instances and running the full build on the
        /// source views, so each call returns a newly built table.
        /// </summary>
        public DataTable CreateOrUpdateReportingAllDef(DataTable viewAllObservations, DataTable viewReports,
            DataTable vwShips, DataTable vwQuestions,
            DataTable vwDirectCauses, DataTable vwReportingAllDeficiency, IEnumerable<DataRow> updatedDataRows)
        {
            VwReportingAllDefCreator vwReportingAllDefCreator = new VwReportingAllDefCreator(new ColumnDefinitions.ColumnDefinitions(), new CounterAndRepetitionHelper(new Helper.ObjectUtility()));

            return vwReportingAllDefCreator.CreateReportingAllDef(viewAllObservations, viewReports, vwShips, vwQuestions, vwDirectCauses);
        }

        /// <summary>
        /// Repetition counts are recomputed from the whole observation view, not just the changed
        /// rows, because one change can alter the counts shown on other rows.
        /// </summary>
        private DataTable UpdateReportingAllDef(DataTable viewAllObservations, DataTable viewReports, DataTable vwShips,
            DataTable vwQuestions, DataTable vwDirectCauses, DataTable vwReportingAllDeficiency, IEnumerable<DataRow> updatedDataRows)
        {
            //Observations per Report Counting
            Dictionary<string, int> deficiencyRepetitionCounterDictionary;
            Dictionary<string, int> deficiencyReportRepetitionCounterDictionary;

            var sortedObservations = SortAndFilterTable(viewAllObservations);
            _repetitionHelper.CreateRepetitionCounterDictionary(sortedObservations, out deficiencyRepetitionCounterDictionary, out deficiencyReportRepetitionCounterDictionary);

            var columnOperations =
                _columndef.GetColumnOperationsForVwReportingAllDef(viewReports, vwShips, vwQuestions,
                    vwDirectCauses, deficiencyRepetitionCounterDictionary, deficiencyReportRepetitionCounterDictionary, false);

            // Each changed row first drops its report's "-0" placeholder and is then merged,
            // replaced or removed by its import id.
            foreach (var updatedDataRow in updatedDataRows)
            {
                _sqlMachine.UpdateDataTable(ref vwReportingAllDeficiency, updatedDataRow, columnOperations);
            }

            // Placeholders are rebuilt before the recount so that the recount also reaches the
            // newly added placeholder rows.
            FillVwReportingAllDefWithEmptyInspections(ref vwReportingAllDeficiency, viewReports, vwShips, vwQuestions);
            RecalculateAllRepetitions(ref vwReportingAllDeficiency, deficiencyRepetitionCounterDictionary, deficiencyReportRepetitionCounterDictionary);

            return vwReportingAllDeficiency;
        }

        /// <summary>
        /// Two steps: one row per filtered observation, then placeholders for reports without any.
        /// </summary>
        private DataTable CreateReportingAllDef(DataTable viewAllObservations, DataTable viewReports,
            DataTable vwShips, DataTable vwQuestions,
            DataTable vwDirectCauses)
        {
            var generatedReportingAllDef = CreateReportingAllDefWithoutSireAndEmptyInspections(viewAllObservations,
                viewReports, vwShips, vwQuestions, vwDirectCauses);

            FillVwReportingAllDefWithEmptyInspections(ref generatedReportingAllDef, viewReports, vwShips, vwQuestions);

            return generatedReportingAllDef;
        }

        /// <summary>
        /// Returns a new table with the same schema. A row whose direct_causes_ids holds more than
        /// one id becomes one row per id, each with its direct_causes rebuilt from vwDirectCauses
        /// and its import_id suffixed with the index: import_id "A" with ids "3;8" gives "A-0" for
        /// id 3 and "A-1" for id 8. Other rows are copied, with a blank or null direct_causes
        /// turned into an empty string.
        /// </summary>
        public DataTable InflateMultiValues(DataTable vwReportingAllDef, DataTable vwDirectCauses)
        {
            var returnTable = vwReportingAllDef.Clone();

            foreach (DataRow vwReportingAllDefRow in vwReportingAllDef.Rows)
            {
                var causeIds = vwReportingAllDefRow["direct_causes_ids"].ConvertToNullableString()
                    .ConvertFromStringToIntegerCollection(';');

                if (causeIds.Count() > 1)
                {
                    for (int i = 0; i < causeIds.Count; i++)
                    {
                        var causeId = causeIds[i];

                        var newRow = returnTable.NewRow();
                        // Clone keeps the column order, so the source ItemArray maps one to one
                        // onto the new row.
                        newRow.ItemArray = (object[])vwReportingAllDefRow.ItemArray.Clone();

                        //direct cause ids
                        newRow["direct_causes_ids"] =
                            MultiValueHelpers.ConvertFromIntegerToMultiValueString(causeId, ';', null);

                        //direct causes
                        var causeOperation = new MultiParameterColumnOperation(vwDirectCauses, "direct_causes_ids");
                        newRow["direct_causes"] = causeOperation.ApplyOperation(newRow);

                        //import_id
                        var importIdString = newRow["import_id"].ConvertToString();
                        // Clone also copies the import_id primary key, so without this suffix the
                        // split rows would share a key and Rows.Add would throw.
                        importIdString = importIdString + '-' + i;
                        newRow["import_id"] = importIdString;

                        returnTable.Rows.Add(newRow);
                    }
                }
                else
                {
                    var newRow = returnTable.NewRow();
                    newRow.ItemArray = (object[])vwReportingAllDefRow.ItemArray.Clone();
                    if (string.IsNullOrWhiteSpace(newRow["direct_causes"].ConvertToNullableString()))
                    {
                        newRow["direct_causes"] = string.Empty;
                    }

                    returnTable.Rows.Add(newRow);
                }
            }

            return returnTable;
        }

        private DataTable CreateReportingAllDefWithoutSireAndEmptyInspections(DataTable allObservations,
            DataTable allInspections, DataTable vwShips,
            DataTable vwQuestions, DataTable vwDirectCauses)
        {
            Dictionary<string, int> deficiencyRepetitionCounterDictionary;
            Dictionary<string, int> deficiencyReportRepetitionCounterDictionary;

            //Observations per Report Counting
            var sortedObservations = SortAndFilterTable(allObservations);
            _repetitionHelper.CreateRepetitionCounterDictionary(sortedObservations, out deficiencyRepetitionCounterDictionary, out deficiencyReportRepetitionCounterDictionary);


            var columnOperations = _columndef.GetColumnOperationsForVwReportingAllDef(allInspections, vwShips,
                vwQuestions,
                vwDirectCauses, deficiencyRepetitionCounterDictionary, deficiencyReportRepetitionCounterDictionary, false);

            var vwReportingAllDef = SchemaCreator.CreateVwReportingAllDefSchemaDataTable();

            // Rows are added in the order of the filtered, sorted observations, so they come out
            // ordered by report id and then observation id.
            return _sqlMachine.CreateFullFeaturedDataTable(sortedObservations, vwReportingAllDef, columnOperations);
        }

        /// <summary>
        /// The DataColumn objects built here only carry names; each row is both source and target,
        /// so the operations read the same row they rewrite.
        /// </summary>
        private void RecalculateAllRepetitions(ref DataTable reportingAllDeficiency,
            Dictionary<string, int> deficiencyRepetitionCounterDictionary,
            Dictionary<string, int> deficiencyReportRepetitionCounterDictionary)
        {
            var repetitions = new Dictionary<string, IColumnOperation>();
            repetitions.Add("qu_repetitions", new QuestionRepetitionColumnOperation(deficiencyRepetitionCounterDictionary));
            repetitions.Add("qu_repetitions_reports", new QuestionRepetitionColumnOperation(deficiencyReportRepetitionCounterDictionary));

            var columnsWhichNeedToHaveNewRepetitions = new[] {new DataColumn("qu_repetitions"), new DataColumn("qu_repetitions_reports")};

            foreach (DataRow actualReportingAllDeficiencyRow in reportingAllDeficiency.Rows)
            {
                foreach (var columnWhichNeedToHaveNewRepetition in columnsWhichNeedToHaveNewRepetitions)
                {
                    _sqlMachine.ApplyColumOperationsToTable(repetitions, columnWhichNeedToHaveNewRepetition, actualReportingAllDeficiencyRow, actualReportingAllDeficiencyRow);
                }
            }

        }

        /// <summary>
        /// Sets the filter and sort on the passed table's DefaultView, where they stay set, and
        /// copies the visible rows with ToTable. Kept rows have a null deletedate and
        /// IsVisibleInReporting true or null, sorted by report_id and then observation_id;
        /// CurrentRows shows added and modified rows but not deleted ones.
        /// </summary>
        private static DataTable SortAndFilterTable(DataTable allObservations)
        {
            var vwObservationsDefaultView = allObservations.DefaultView;
            vwObservationsDefaultView.RowFilter = "deletedate IS NULL AND (IsVisibleInReporting =true or IsVisibleInReporting is null)";
            vwObservationsDefaultView.RowStateFilter = DataViewRowState.CurrentRows;
            vwObservationsDefaultView.Sort = "report_id ASC,observation_id ASC";

            return vwObservationsDefaultView.ToTable();
        }

        /// <summary>
        /// The placeholder-row operations are built from the report view with no direct-cause view
        /// and no repetition dictionaries, and their last argument is true, unlike the
        /// observation-row operations.
        /// </summary>
        private void FillVwReportingAllDefWithEmptyInspections(ref DataTable generatedReportingAllDef, DataTable vwReports,
            DataTable vwShips,
            DataTable vwQuestions)
        {

            var columnOperations =
                _columndef.GetColumnOperationsForVwReportingAllDef(vwReports, vwShips, vwQuestions,
                    null, null, null, true);

            _sqlMachine.CreateObservationEmptyEntries(vwReports, ref generatedReportingAllDef, columnOperations);   
        }
    }
}
