/*
 * Fills an in-memory database with reports, observations, ships, questions and direct causes, and
 * reads them back through DataAccess. It builds the reporting table with VwReportingAllDefCreator
 * and prints it after InflateMultiValues. The repetition counters and column operations are then
 * computed from the observations. A new finding is added to the observations view and merged into
 * the same reporting table by SQLMachine. One CounterAndRepetitionHelper is shared by the creator
 * and the counter step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GalraBex.Core;
using GalraBex.Core.ColumnDefinitions;
using GalraBex.Core.Helper;
using GalraBex.Core.ViewCreators;
using Stubs;

namespace Example
{
    /// <summary>
    /// reporting: builds vw_reporting_all_def from a few views held by the stand-in, splits it by
    /// direct cause, then adds the first finding of the report that had none.
    /// </summary>
    public static class ReportingExample
    {
        public static int Run()
        {
            var database = new InMemoryDatabase();
            FillViews(database);
            var dataAccess = new DataAccess(database);
            var observations = dataAccess.GetView("vw_all_observations");
            var reports = dataAccess.GetView("vw_reports");
            var ships = dataAccess.GetView("vw_ships");
            var questions = dataAccess.GetView("vw_questions");
            var directCauses = dataAccess.GetView("vw_direct_causes");

            // This helper goes to the creator and is used again below for the repetition
            // dictionaries.
            var repetitionHelper = new CounterAndRepetitionHelper(new ObjectUtility());
            var creator = new VwReportingAllDefCreator(new ColumnDefinitions(), repetitionHelper);
            var reporting = creator.CreateOrUpdateReportingAllDef(observations, reports, ships, questions, directCauses, null, null);
            Print(creator.InflateMultiValues(reporting, directCauses));

            Dictionary<string, int> repetitions, reportRepetitions;
            // The dictionaries are built from the three observations that exist at this point; the
            // finding added below is not yet in the table.
            repetitionHelper.CreateRepetitionCounterDictionary(observations, out repetitions, out reportRepetitions);
            var columnOperations = new ColumnDefinitions().GetColumnOperationsForVwReportingAllDef(reports, ships, questions, directCauses, repetitions, reportRepetitions);
            // AddRow puts the finding into the observations view itself and also returns it, so it
            // becomes the input for UpdateDataTable. It is report 3's first finding.
            var newFinding = AddRow(observations, "REPORT_ID", 3L, "observation_id", 31L, "Report_Type_ID", 1, "template_id", 3,
                "LRN", "9234567", "Question_no", "5.2", "Question_Text", "Mooring lines", "reporting_visible", true);
            // reporting is passed by ref, so the method may hand back a different table; the Print
            // below reads whatever it holds afterwards.
            new SQLMachine().UpdateDataTable(ref reporting, newFinding, columnOperations);
            Console.WriteLine("after finding 31 of report 3:");
            Print(creator.InflateMultiValues(reporting, directCauses));
            return 0;
        }

        /// <summary>
        /// Two reports of ship 9123456 that share question 4.1, a report of ship 9234567 without
        /// findings, and a finding with two direct causes.
        /// </summary>
        public static void FillViews(InMemoryDatabase database)
        {
            // AddRow sets values by column name, so every name used here must exist in the schema
            // this creator returns. Otherwise the DataRow indexer throws.
            var reports = SchemaCreator.CreateVwReportsSchemaDataTable();
            AddRow(reports, "REPORT_ID", 1L, "LRN", "9123456", "Ship_Name", "Nordic Star", "Report_Type_ID", 1, "Report_Type", "SIRE", "template_id", 3, "non_closed_fup", 1);
            AddRow(reports, "REPORT_ID", 2L, "LRN", "9123456", "Ship_Name", "Nordic Star", "Report_Type_ID", 1, "Report_Type", "SIRE", "template_id", 3, "non_closed_fup", 0);
            AddRow(reports, "REPORT_ID", 3L, "LRN", "9234567", "Ship_Name", "Baltic Trader", "Report_Type_ID", 1, "Report_Type", "SIRE", "template_id", 3, "non_closed_fup", 0);

            var observations = SchemaCreator.CreateVwAllObservationSchemaDataTable();
            // The ids and names run in the same order. Id 2 is "Procedure not followed" and id 1
            // is "Lack of training", matching the vw_direct_causes rows below. A trailing
            // semicolon ends the id list.
            AddRow(observations, "REPORT_ID", 1L, "observation_id", 11L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456",
                "Question_no", "4.1", "Question_Text", "Hull", "direct_causes_ids", "2;1;", "direct_causes_text", "Procedure not followed;Lack of training");
            AddRow(observations, "REPORT_ID", 1L, "observation_id", 12L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456",
                "Question_no", "5.2", "Question_Text", "Mooring lines", "direct_causes_ids", "3;", "direct_causes_text", "Equipment failure");
            // Observation 21 repeats question 4.1 of report 1, on the same ship, in report 2.
            AddRow(observations, "REPORT_ID", 2L, "observation_id", 21L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456",
                "Question_no", "4.1", "Question_Text", "Hull", "Inspector_comment", "Stored local.");

            var ships = new DataTable("vw_ships");
            ships.Columns.Add("LRN", typeof(string));
            ships.Columns.Add("SHIP_TYPE", typeof(string));
            ships.Columns.Add("SHIP_MANAGER", typeof(string));
            ships.Columns.Add("Ship_Type_Code", typeof(string));
            ships.Columns.Add("Active", typeof(bool));
            ships.Columns.Add("Delivery", typeof(DateTime));
            ships.Rows.Add("9123456", "Tanker", "North Ship Management", "T", true, new DateTime(2009, 5, 1));
            ships.Rows.Add("9234567", "Bulker", "Baltic Management", "B", true, new DateTime(2012, 8, 1));

            var questions = new DataTable("vw_questions");
            questions.Columns.Add("Question_No", typeof(string));
            questions.Columns.Add("template_id", typeof(int));
            questions.Columns.Add("Question_ID", typeof(int));
            questions.Columns.Add("Chapter", typeof(string));
            questions.Columns.Add("ChapterText", typeof(string));
            questions.Columns.Add("pos1", typeof(double));
            questions.Columns.Add("pos2", typeof(double));
            questions.Columns.Add("pos3", typeof(double));
            questions.Columns.Add("Gen_Ref_Text", typeof(string));
            questions.Columns.Add("Gen_Ref_ID", typeof(long));
            questions.Columns.Add("Type", typeof(string));
            questions.Columns.Add("unit", typeof(string));
            questions.Rows.Add("4.1", 3, 401, "4", "Structure", 4d, 1d, 0d, "Hull condition", 40L, "Q", "");
            questions.Rows.Add("5.2", 3, 502, "5", "Mooring", 5d, 2d, 0d, "Mooring equipment", 50L, "Q", "");

            var directCauses = new DataTable("vw_direct_causes");
            directCauses.Columns.Add("id", typeof(int));
            directCauses.Columns.Add("directcausename", typeof(string));
            directCauses.Rows.Add(1, "Lack of training");
            directCauses.Rows.Add(2, "Procedure not followed");
            directCauses.Rows.Add(3, "Equipment failure");

            // The views are looked up by these table names through DataAccess.GetView above.
            database.Views.Tables.AddRange(new[] { reports, observations, ships, questions, directCauses });
        }

        /// <summary>
        /// Adds a row with the given column names and values.
        /// </summary>
        public static DataRow AddRow(DataTable table, params object[] namesAndValues)
        {
            // NewRow gives every column its default, so columns not named stay at that default.
            // The row is added only after all values are set.
            var row = table.NewRow();
            // Reads names and values in pairs. For example, ("A", 1, "B", 2) sets A at i = 0 and B
            // at i = 2. An odd count makes the last index go out of range, and a name that is not
            // a string makes the cast throw.
            for (var i = 0; i < namesAndValues.Length; i += 2)
                row[(string)namesAndValues[i]] = namesAndValues[i + 1];
            table.Rows.Add(row);
            return row;
        }

        private static void Print(DataTable reporting)
        {
            // Each column named here must exist in the table, or the DataRow indexer throws
            // ArgumentException.
            foreach (DataRow row in reporting.Rows)
                Console.WriteLine("{0,-8} question {1,-4} {2,-7} repetitions {3,-2} order {4,-6} causes {5}",
                    row["import_id"], row["Question_No"], row["SHIP_TYPE"], row["qu_repetitions"], row["Order_No"], row["direct_causes"]);
        }
    }
}
