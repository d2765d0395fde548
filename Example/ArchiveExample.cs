/*
 * Runs the archive workflow against an in-memory database filled with three views. It prints the
 * group, then fetches the unarchived inspections once. Each of those goes through the close-out
 * manager for its open observations and is marked archived. The first one's archive parameters are
 * printed. After Commit the group is printed again. CloseOutManager shares the same database, so
 * any follow-up it closes shows up in the view the controller reads.
 */
using System;
using System.Data;
using System.Linq;
using InspectionArchiveManagerLib.Controller;
using Lorrerex.Library.Interfaces;
using Stubs;

namespace Example
{
    /// <summary>
    /// archive: archives the inspections of one group (ship 9123456, template 3, report type 1),
    /// closing their open observations first, and shows the archive procedure's parameter table.
    /// </summary>
    public static class ArchiveExample
    {
        public static int Run()
        {
            var database = new InMemoryDatabase();
            FillViews(database);
            var controller = new InspectionArchiveController(database, database, 3, 9123456, 102, "SIRE", 1);

            Console.WriteLine("report type SIRE has an archive: {0}", controller.InspectionReportTypeHasArchive(1));
            PrintGroup(controller);

            var closeOutManager = new CloseOutManager(database);
            // ToList fixes the set of inspections before the loop marks them archived, and keeps
            // it available for indexing below.
            var notArchived = controller.GetAllNotArchivedInspectionsByGroup().ToList();
            foreach (var inspection in notArchived)
            {
                // If the controller hands report 102 to StartWorkflow, only observation 1021 is
                // changed. Observation 1022 is not a follow-up, and 1031 of report 103 already has
                // a close-out date.
                Console.WriteLine("inspection {0}: open observations closed: {1}", inspection.InspectionId,
                    controller.ManageOpenObservations(inspection, closeOutManager));
                controller.SetIsArchived(inspection);
            }

            // Indexing the first element throws ArgumentOutOfRangeException when no unarchived
            // inspection was found. The loop below prints each column's name, its Direction and
            // DbDataType extended properties, and its value in the first row.
            var parameters = notArchived[0].ConvertToDataSet().Tables[0];
            Console.WriteLine("procedure {0}", parameters.TableName);
            foreach (DataColumn column in parameters.Columns)
                Console.WriteLine("  {0} {1} {2} = {3}", column.ColumnName, column.ExtendedProperties["Direction"],
                    column.ExtendedProperties["DbDataType"], parameters.Rows[0][column]);

            Console.WriteLine("commit: {0}", controller.Commit());
            // Printing again after Commit shows the archive flags and open counts as they stand
            // once the changes are committed.
            PrintGroup(controller);
            Console.WriteLine("all archived: {0}", controller.AreAllClosed());
            return 0;
        }

        /// <summary>
        /// Three inspections of one group, 101 already archived, 102 with one open follow-up, and
        /// the report types SIRE (with an archive) and PSC (without).
        /// </summary>
        public static void FillViews(InMemoryDatabase database)
        {
            // Report type 1 has an archive and type 2 has none. The controller above is built with
            // type 1.
            var reportTypes = new DataTable("vw_report_types");
            reportTypes.Columns.Add("Type_ID", typeof(int));
            reportTypes.Columns.Add("HasArchive", typeof(bool));
            reportTypes.Rows.Add(1, true);
            reportTypes.Rows.Add(2, false);

            var reports = new DataTable("vw_reports");
            reports.Columns.Add("REPORT_ID", typeof(long));
            reports.Columns.Add("Report_Type_ID", typeof(int));
            reports.Columns.Add("Report_Type", typeof(string));
            reports.Columns.Add("LRN", typeof(long));
            reports.Columns.Add("Ship_Name", typeof(string));
            reports.Columns.Add("template_id", typeof(int));
            reports.Columns.Add("TEMPLATE", typeof(string));
            reports.Columns.Add("INSPECTION_DATE", typeof(DateTime));
            reports.Columns.Add("INSPECTION_PORT", typeof(string));
            reports.Columns.Add("non_closed_fup", typeof(bool));
            reports.Columns.Add("isArchived", typeof(bool));
            reports.Columns.Add("deletedate", typeof(double));
            // Rows.Add fills columns in order, and each row gives eleven values for twelve
            // columns. So deletedate, the last column, stays DBNull in every report.
            reports.Rows.Add(101L, 1, "SIRE", 9123456L, "Nordic Star", 3, "SIRE VIQ 7", new DateTime(2025, 3, 1), "Rotterdam", false, true);
            reports.Rows.Add(102L, 1, "SIRE", 9123456L, "Nordic Star", 3, "SIRE VIQ 7", new DateTime(2025, 9, 1), "Hamburg", true, false);
            reports.Rows.Add(103L, 1, "SIRE", 9123456L, "Nordic Star", 3, "SIRE VIQ 7", new DateTime(2026, 3, 1), "Antwerp", false, false);

            var observations = new DataTable("vw_all_observations");
            observations.Columns.Add("REPORT_ID", typeof(long));
            observations.Columns.Add("observation_id", typeof(long));
            observations.Columns.Add("fup", typeof(bool));
            observations.Columns.Add("Close_out_date", typeof(DateTime));
            // Only three of four values are given, so Close_out_date stays DBNull. This is what
            // the IS NULL test in CloseOutManager matches. Observation 1031 gets a date and never
            // matches.
            observations.Rows.Add(102L, 1021L, true);
            observations.Rows.Add(102L, 1022L, false);
            observations.Rows.Add(103L, 1031L, true, new DateTime(2026, 3, 10));

            // The tables are found by these names later, for example vw_all_observations in
            // CloseOutManager.
            database.Views.Tables.AddRange(new[] { reportTypes, reports, observations });
        }

        private static void PrintGroup(InspectionArchiveController controller)
        {
            // In the format, {2,-10} pads the port to ten characters, left-aligned, so the archive
            // columns line up.
            foreach (var inspection in controller.GetAllInspectionsByGroup())
                Console.WriteLine("  {0} {1:yyyy-MM-dd} {2,-10} archived {3,-5} open observations {4}", inspection.InspectionId,
                    inspection.InspectionDate, inspection.Port, inspection.IsArchived, inspection.OpenObservations);
        }

        /// <summary>
        /// The host's close-out workflow, which the host hands in: closes the report's open
        /// follow-ups in the stand-in.
        /// </summary>
        public class CloseOutManager : IMassCloseOutManager
        {
            /// <summary>
            /// This is the same database the controller reads, so closing rows here changes what it
            /// sees.
            /// </summary>
            private readonly InMemoryDatabase _database;
            /// <summary>
            /// Set by StartWorkflow and read by AllObservationsClosed. Before any workflow it is 0;
            /// no observation has REPORT_ID 0, so AllObservationsClosed then returns true.
            /// </summary>
            private int _reportId;

            public CloseOutManager(InMemoryDatabase database)
            {
                _database = database;
            }

            public void StartWorkflow(int reportId, bool showMessageBox, bool doCacheRefresh, int numberOfOpenObservations)
            {
                _reportId = reportId;
                foreach (var observation in OpenFollowUps())
                    observation["Close_out_date"] = DateTime.Today;
            }

            public bool AllObservationsClosed()
            {
                return OpenFollowUps().Length == 0;
            }

            private DataRow[] OpenFollowUps()
            {
                // The report id is concatenated as an int. fup is a bool column, so it stands
                // alone as a condition. Select returns a new array, so setting Close_out_date
                // while looping over it does not disturb the loop, even though those rows stop
                // matching.
                return _database.Views.Tables["vw_all_observations"].Select("REPORT_ID = " + _reportId + " AND fup AND Close_out_date IS NULL");
            }
        }
    }
}
