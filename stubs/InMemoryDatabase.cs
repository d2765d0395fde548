// Stand-in for the host program's data cache (ISpeedCache) and the SQL Server database behind it
// (ISqlAccess), which the host hands in to these libraries. No SQL Server runs here: the views are
// DataTables held in memory, filled by the caller, and the stored procedures that this code calls
// are written in a few lines against them. Members that nothing calls throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Lorrerex.Library.Interfaces;

namespace Stubs
{
    public class InMemoryDatabase : ISpeedCache, ISqlAccess
    {
        private readonly Dictionary<string, Func<DataRow, long?>> _procedures;

        public InMemoryDatabase()
        {
            // Each procedure takes the row of its parameter table and returns null when it fails.
            _procedures = new Dictionary<string, Func<DataRow, long?>>
            {
                { "prz_update_inspection_archive", UpdateInspectionArchive },
                { "prz_insert_task", InsertTask },
                { "prz_update_task", UpdateTask },
                { "prz_delete_task", DeleteTask }
            };
        }

        /// <summary>
        /// The views, one table each, named as the view.
        /// </summary>
        public DataSet Views { get; } = new DataSet("Views");

        public DataTable read(object sender, string view, string sortby = "", string filter = "", bool sprog = true,
            int onlyNTopValues = 0, string[] columns = null, bool doNotMergeDisconnectedChanges = false)
        {
            var table = Views.Tables[view];
            return table == null ? null : new DataView(table, filter, sortby, DataViewRowState.CurrentRows).ToTable();
        }

        public DataSet MakeWebSql(string command)
        {
            var select = Regex.Match(command, @"^\s*SELECT \* FROM (\w+)(?: WHERE (.*))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!select.Success)
                throw new NotSupportedException(command);
            var result = new DataSet();
            result.Tables.Add(read(this, select.Groups[1].Value, "", select.Groups[2].Value));
            return result;
        }

        public bool ExecuteStoredProcedure(ref DataSet dataset)
        {
            long? id;
            return Execute(dataset, out id);
        }

        public long? ExecuteStoredProcedureAndReceiveId(DataSet dataset)
        {
            long? id;
            return Execute(dataset, out id) ? id : null;
        }

        /// <summary>
        /// Runs, for each table of the dataset, the procedure named by the table once per row; an
        /// unknown procedure or a failing call stops it.
        /// </summary>
        private bool Execute(DataSet dataset, out long? id)
        {
            id = null;
            foreach (DataTable table in dataset.Tables)
            {
                Func<DataRow, long?> procedure;
                if (!_procedures.TryGetValue(table.TableName, out procedure))
                    return false;
                foreach (DataRow parameters in table.Rows)
                {
                    id = procedure(parameters);
                    if (id == null)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Marks the report Inspection_ID as archived.
        /// </summary>
        private long? UpdateInspectionArchive(DataRow parameters)
        {
            var id = (long)parameters["Inspection_ID"];
            var report = FindRow("vw_reports", "REPORT_ID", id);
            if (report == null)
                return null;
            report["isArchived"] = true;
            return id;
        }

        /// <summary>
        /// Adds the task to vw_tasks under the next Task_ID and returns that id.
        /// </summary>
        private long? InsertTask(DataRow parameters)
        {
            var tasks = Views.Tables["vw_tasks"];
            var highestId = tasks.Compute("MAX(Task_ID)", "");
            var task = tasks.NewRow();
            task["Task_ID"] = (highestId == DBNull.Value ? 0 : (long)highestId) + 1;
            CopyTask(parameters, task);
            tasks.Rows.Add(task);
            return (long)task["Task_ID"];
        }

        private long? UpdateTask(DataRow parameters)
        {
            var task = FindTask(parameters);
            if (task == null)
                return null;
            CopyTask(parameters, task);
            return (long)task["Task_ID"];
        }

        private long? DeleteTask(DataRow parameters)
        {
            var task = FindTask(parameters);
            if (task == null)
                return null;
            var id = (long)task["Task_ID"];
            task.Table.Rows.Remove(task);
            return id;
        }

        private DataRow FindTask(DataRow parameters)
        {
            return FindRow("vw_tasks", "Task_ID", (long)parameters["Task_ID"]);
        }

        /// <summary>
        /// The row of the view whose id column holds id, or null.
        /// </summary>
        private DataRow FindRow(string view, string idColumn, long id)
        {
            var rows = Views.Tables[view].Select(idColumn + " = " + id);
            return rows.Length == 0 ? null : rows[0];
        }

        private static void CopyTask(DataRow parameters, DataRow task)
        {
            foreach (var column in new[] { "ObjectReference_ID", "Description", "Responsible", "TargetDate", "IsDone" })
                task[column] = parameters[column];
        }

        /// <summary>
        /// The views are always current, so there is nothing to refresh.
        /// </summary>
        public bool DoDataEntryUpdate(bool background = true, bool synchronizationMode = false, bool updateReportingAllDeficiency = true)
        {
            return true;
        }

        public bool DoOnlyOnceUpdates(bool asynchron = true)
        {
            throw new NotSupportedException();
        }

        public DataTable paginate(int startIndex, int pageSize, string view, string[] orderByColumns, string filterFromUserInput)
        {
            throw new NotSupportedException();
        }

        public DataTable ExecuteSql(string view, string selectStatement)
        {
            throw new NotSupportedException();
        }
    }
}
