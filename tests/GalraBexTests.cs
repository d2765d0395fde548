/*
 * Tests for the reporting pipeline, run against an in-memory database that ReportingExample fills
 * with sample views. DataAccess reads those views, and VwReportingAllDefCreator joins them into a
 * reporting table keyed by import_id. The tests check that joined table and its expansion into one
 * row per direct cause. They also check incremental insert, update and delete through SQLMachine,
 * the single column operations and the multi-value string helpers. The last test covers how
 * repeated questions are counted per ship and per report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Example;
using GalraBex.Core;
using GalraBex.Core.ColumnDefinitions;
using GalraBex.Core.ColumnOperations;
using GalraBex.Core.Helper;
using GalraBex.Core.ViewCreators;
using Stubs;
using Xunit;

namespace Tests
{
    public class GalraBexTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own database, and rows
        /// added by one test never reach another.
        /// </summary>
        private readonly DataAccess _dataAccess;
        private readonly VwReportingAllDefCreator _creator;

        public GalraBexTests()
        {
            var database = new InMemoryDatabase();
            ReportingExample.FillViews(database);
            _dataAccess = new DataAccess(database);
            // The same creator serves both BuildReporting and the InflateMultiValues test, so they
            // share one set of column definitions.
            _creator = new VwReportingAllDefCreator(new ColumnDefinitions(), new CounterAndRepetitionHelper(new ObjectUtility()));
        }

        private DataTable View(string name)
        {
            return _dataAccess.GetView(name);
        }

        private DataTable BuildReporting()
        {
            // The five views go in the order the creator expects, and the last two arguments are
            // left null.
            return _creator.CreateOrUpdateReportingAllDef(View("vw_all_observations"), View("vw_reports"), View("vw_ships"),
                View("vw_questions"), View("vw_direct_causes"), null, null);
        }

        private static string[] ImportIds(DataTable table)
        {
            // The cast to string throws InvalidCastException if a row holds DBNull in import_id,
            // so every row must carry an id. The array keeps the table's row order, which the
            // assertions compare exactly.
            return table.Rows.Cast<DataRow>().Select(row => (string)row["import_id"]).ToArray();
        }

        [Fact]
        public void TheReportingTableJoinsFindingsWithTheirReportShipAndQuestion()
        {
            var reporting = BuildReporting();

            // Ids read report id, then observation id. The "3-0" row stands for report 3, which
            // has no finding, so it carries the report and ship columns but no question.
            Assert.Equal(new[] { "1-11", "1-12", "2-21", "3-0" }, ImportIds(reporting));
            // Rows.Find needs a primary key on the table, so these lookups also prove that
            // import_id is set as the key.
            var hull = reporting.Rows.Find("1-11");
            Assert.Equal("Tanker", hull["SHIP_TYPE"]);
            Assert.Equal("SIRE", hull["Report_Type"]);
            Assert.Equal("4", hull["Chapter_No"]);
            Assert.Equal(401, hull["Question_ID"]);
            // Assert.Equal on boxed values compares with Equals, so the column type must match
            // exactly. 40100d only passes for a double column, as 3L below does for a long one.
            // Question 4.1 yields 40100 here, and 5.2 yields 50200 in the update test.
            Assert.Equal(40100d, hull["Order_No"]);
            Assert.Equal(1, hull["non_closed_fup"]);
            // A finding without open follow-ups gets DBNull, not zero.
            Assert.Equal(DBNull.Value, reporting.Rows.Find("2-21")["non_closed_fup"]);

            // question 4.1 of ship 9123456 stands in reports 1 and 2; 5.2 only once
            Assert.Equal(2, hull["qu_repetitions"]);
            Assert.Equal(2, reporting.Rows.Find("2-21")["qu_repetitions_reports"]);
            // A question that stands only once in a ship's reports gets DBNull rather than a count
            // of 1.
            Assert.Equal(DBNull.Value, reporting.Rows.Find("1-12")["qu_repetitions"]);

            Assert.StartsWith("System Message:", (string)reporting.Rows.Find("2-21")["Inspector_comment"]);

            var placeholder = reporting.Rows.Find("3-0");
            Assert.Equal(3L, placeholder["REPORT_ID"]);
            Assert.Equal("Bulker", placeholder["SHIP_TYPE"]);
            Assert.Equal("Baltic Trader", placeholder["Ship_Name"]);
            Assert.Equal(DBNull.Value, placeholder["Question_No"]);
        }

        [Fact]
        public void InflateMultiValuesGivesOneRowPerDirectCause()
        {
            // Finding 1-11 has two direct causes, so it splits into 1-11-0 and 1-11-1, each with
            // one cause. Rows with one cause or none keep their id unchanged.
            var inflated = _creator.InflateMultiValues(BuildReporting(), View("vw_direct_causes"));

            Assert.Equal(new[] { "1-11-0", "1-11-1", "1-12", "2-21", "3-0" }, ImportIds(inflated));
            // Split rows keep a single id, wrapped in the separator on both sides.
            Assert.Equal(";1;", inflated.Rows.Find("1-11-0")["direct_causes_ids"]);
            Assert.Equal("Lack of training", inflated.Rows.Find("1-11-0")["direct_causes"]);
            Assert.Equal("Procedure not followed", inflated.Rows.Find("1-11-1")["direct_causes"]);
            Assert.Equal("Equipment failure", inflated.Rows.Find("1-12")["direct_causes"]);
            // A finding without direct causes gets an empty string, not DBNull.
            Assert.Equal(string.Empty, inflated.Rows.Find("2-21")["direct_causes"]);
        }

        [Fact]
        public void UpdateDataTableInsertsUpdatesAndDeletesOneFinding()
        {
            var reporting = BuildReporting();
            var observations = View("vw_all_observations");
            // One dictionary serves as both repetition maps, so the update path starts with no
            // counts at all.
            var repetitions = new Dictionary<string, int>();
            var operations = new ColumnDefinitions().GetColumnOperationsForVwReportingAllDef(View("vw_reports"), View("vw_ships"),
                View("vw_questions"), View("vw_direct_causes"), repetitions, repetitions);
            var machine = new SQLMachine();

            var finding = ReportingExample.AddRow(observations, "REPORT_ID", 3L, "observation_id", 31L, "LRN", "9234567", "template_id", 3, "Question_no", "5.2");
            // The table is passed by ref, so the call may replace the table instance. Later
            // lookups go through the same variable for that reason.
            machine.UpdateDataTable(ref reporting, finding, operations);
            Assert.Equal(new[] { "1-11", "1-12", "2-21", "3-31" }, ImportIds(reporting));
            Assert.Equal("Bulker", reporting.Rows.Find("3-31")["SHIP_TYPE"]);
            Assert.Equal(50200d, reporting.Rows.Find("3-31")["Order_No"]);

            // Changing the question and calling again updates the existing row 3-31 in place; the
            // row count stays at 4.
            finding["Question_no"] = "4.1";
            machine.UpdateDataTable(ref reporting, finding, operations);
            Assert.Equal(4, reporting.Rows.Count);
            Assert.Equal("4.1", reporting.Rows.Find("3-31")["Question_No"]);

            // Once deletedate holds a value, the same call removes the row instead of updating it.
            finding["deletedate"] = 20260101d;
            machine.UpdateDataTable(ref reporting, finding, operations);
            Assert.Null(reporting.Rows.Find("3-31"));
            Assert.Equal(3, reporting.Rows.Count);
        }

        [Fact]
        public void ColumnOperationsLookUpReadAndFallBack()
        {
            var lookup = new DataTable();
            lookup.Columns.Add("id", typeof(long));
            lookup.Columns.Add("name", typeof(string));
            lookup.Columns.Add("template", typeof(int));
            lookup.Columns.Add("count", typeof(int));
            // Row 2 stores a null name, and row 4 stores a name padded with spaces and a null
            // count. These are the edge cases the operations below are checked against.
            lookup.Rows.Add(1L, "one", 7, 0);
            lookup.Rows.Add(2L, DBNull.Value, 7, 3);
            lookup.Rows.Add(4L, " four ", 8, DBNull.Value);
            var source = new DataTable();
            source.Columns.Add("id", typeof(long));
            source.Columns.Add("name", typeof(string));
            source.Columns.Add("template", typeof(int));
            source.Columns.Add("question", typeof(string));
            var found = ReportingExample.AddRow(source, "id", 1L, "name", "one", "template", 7, "question", "99999");
            var storedNull = ReportingExample.AddRow(source, "id", 2L, "name", "four", "template", 8, "question", DBNull.Value);
            var missing = ReportingExample.AddRow(source, "id", 3L, "name", "one", "template", 8, "question", "4.1");

            // Source row id 1 finds "one", and id 2 finds a stored null. Id 3 finds no row at all.
            // With a default given, both the null and the miss return "none"; without one, the
            // miss returns DBNull.
            var plain = new ColumnOperation(lookup, "id", "name", null, "none");
            Assert.Equal("one", plain.ApplyOperation(found));
            Assert.Equal("none", plain.ApplyOperation(storedNull));
            Assert.Equal("none", plain.ApplyOperation(missing));
            Assert.Equal(DBNull.Value, new ColumnOperation(lookup, "id", "name").ApplyOperation(missing));

            // The operation matches on name and template and returns the id. The source value
            // "four" with template 8 still finds the lookup row " four ", so the test expects
            // surrounding spaces to be ignored. No match returns the -1L default.
            var twoKeys = new TwoFilterColumnOperation(lookup, "name", "id", "template", -1L);
            Assert.Equal(1L, twoKeys.ApplyOperation(found));
            Assert.Equal(4L, twoKeys.ApplyOperation(storedNull));
            Assert.Equal(-1L, twoKeys.ApplyOperation(missing));

            // The question column is read first. The name is used only when the question is
            // DBNull, as in the second source row.
            var coalesce = new CoalescColumnOperation(new ReadColumnOperation("question"), new ReadColumnOperation("name"));
            Assert.Equal("99999", coalesce.ApplyOperation(found));
            Assert.Equal("four", coalesce.ApplyOperation(storedNull));

            var openFollowUps = new NonClosedFupConversionColumnOperation(lookup, "id", "count");
            // A count of 0 gives DBNull, a count of 3 is returned as is, and an id with no lookup
            // row gives null rather than DBNull.
            Assert.Equal(DBNull.Value, openFollowUps.ApplyOperation(found));
            Assert.Equal(3, openFollowUps.ApplyOperation(storedNull));
            Assert.Null(openFollowUps.ApplyOperation(missing));

            // The question "99999" and a DBNull question both map to null, and any other question
            // passes through.
            var questionNo = new QuestionNoForPscColumnOperation("question", "99999");
            Assert.Null(questionNo.ApplyOperation(found));
            Assert.Null(questionNo.ApplyOperation(storedNull));
            Assert.Equal("4.1", questionNo.ApplyOperation(missing));

            // The id joins with the second column's value. Source rows have no observation_id
            // column, so the second call falls back to 0 and gives "3-0".
            Assert.Equal("3-8", new ImportIdColumnOperation("id", "template").ApplyOperation(missing));
            Assert.Equal("3-0", new ImportIdColumnOperation("id", "observation_id").ApplyOperation(missing));
        }

        [Fact]
        public void DirectCauseIdsBecomeSortedNames()
        {
            var operation = new MultiParameterColumnOperation(View("vw_direct_causes"), "ids");
            var rows = new DataTable();
            rows.Columns.Add("ids", typeof(string));

            // Three ids give only two names, so an id without a match in the direct-cause view is
            // left out rather than left empty.
            Assert.Equal("Lack of training;Equipment failure", operation.ApplyOperation(ReportingExample.AddRow(rows, "ids", "3;9;1")));
            // An id string holding only whitespace gives an empty string.
            Assert.Equal(string.Empty, operation.ApplyOperation(ReportingExample.AddRow(rows, "ids", " ")));
        }

        [Fact]
        public void MultiValueHelpersSplitSortAndJoin()
        {
            // Empty entries between separators are dropped, yet a null string yields an array
            // holding one null. Integer parsing keeps input order and duplicates.
            Assert.Equal(new[] { "1", "2" }, "1;;2".ConvertFromMultiValueStringToStringArray());
            Assert.Equal(new string[] { null }, ((string)null).ConvertFromMultiValueStringToStringArray());
            Assert.Equal(new[] { 1, 3, 3 }, "3;1;3".ConvertFromStringToIntegerCollection());
            Assert.Empty(DBNull.Value.ConvertFromStringToIntegerCollection());
            // Integer collections come back sorted and wrapped in separators. An empty collection
            // yields the given replacement text instead.
            Assert.Equal(";1;3;", new System.Collections.ObjectModel.Collection<int> { 3, 1 }.ConvertFromIntegerCollectionToString());
            Assert.Equal("DELETE", new System.Collections.ObjectModel.Collection<int>().ConvertFromIntegerCollectionToString(';', "DELETE"));
            Assert.Equal(";5;", 5.ConvertFromIntegerToMultiValueString());
            // A null integer yields an empty string even when a replacement is passed.
            Assert.Equal(string.Empty, ((int?)null).ConvertFromIntegerToMultiValueString(';', "DELETE"));
        }

        [Fact]
        public void RepetitionsCountOnlyQuestionsRepeatedAcrossReports()
        {
            var observations = View("vw_all_observations");
            // The trailing space in "5.2 " still counts under Q5.2, so the test expects question
            // numbers to be trimmed before keys are built.
            ReportingExample.AddRow(observations, "REPORT_ID", 2L, "observation_id", 22L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456", "Question_no", "5.2 ");
            ReportingExample.AddRow(observations, "REPORT_ID", 2L, "observation_id", 23L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456", "Question_no", "5.2");
            // This row is deleted and the next is not visible in reporting. Neither is counted, so
            // 4.1 keeps 2, and 6.1 falls to one finding and gets no key.
            ReportingExample.AddRow(observations, "REPORT_ID", 3L, "observation_id", 31L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456", "Question_no", "4.1", "deletedate", 1d);
            ReportingExample.AddRow(observations, "REPORT_ID", 4L, "observation_id", 41L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456", "Question_no", "6.1", "reporting_visible", false);
            ReportingExample.AddRow(observations, "REPORT_ID", 5L, "observation_id", 51L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456", "Question_no", "6.1");
            ReportingExample.AddRow(observations, "REPORT_ID", 6L, "observation_id", 61L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456", "Question_no", "8.1");
            ReportingExample.AddRow(observations, "REPORT_ID", 6L, "observation_id", 62L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456", "Question_no", "8.1");
            // This finding has no REPORT_ID. It still counts toward 8.1, and it counts as a report
            // of its own for the per-report map.
            ReportingExample.AddRow(observations, "observation_id", 63L, "Report_Type_ID", 1, "template_id", 3, "LRN", "9123456", "Question_no", "8.1");
            Dictionary<string, int> repetitions, reportRepetitions;

            new CounterAndRepetitionHelper(new ObjectUtility()).CreateRepetitionCounterDictionary(observations, out repetitions, out reportRepetitions);

            Assert.Equal("R1/L9123456/T3/Q4.1", CounterAndRepetitionHelper.CreateIdentifier(observations.Rows[0]));
            // Keys read R, report type, L, ship, T, template, Q, question. 5.2 has findings 1-12,
            // 2-22 and 2-23, so it counts 3 findings in 2 reports. 8.1 counts 61, 62 and 63, but
            // they span only report 6 and the row without a report. Keys seen once are left out.
            Assert.Equal(new Dictionary<string, int> { { "R1/L9123456/T3/Q4.1", 2 }, { "R1/L9123456/T3/Q5.2", 3 }, { "R1/L9123456/T3/Q8.1", 3 } }, repetitions);
            Assert.Equal(new Dictionary<string, int> { { "R1/L9123456/T3/Q4.1", 2 }, { "R1/L9123456/T3/Q5.2", 2 }, { "R1/L9123456/T3/Q8.1", 2 } }, reportRepetitions);
        }
    }
}
