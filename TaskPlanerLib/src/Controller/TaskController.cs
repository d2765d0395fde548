/*
 * Loads the follow-up tasks of one observation from the vw_tasks view through the ISpeedCache, and
 * saves tasks by calling the prz_insert_task, prz_update_task and prz_delete_task procedures
 * through ISqlAccess. Each save packs the task into a one-row DataSet built by ConvertToDataSet.
 * Whether a save inserts or updates depends on IsNew, which SetTaskInsertOrUpdateMode sets from a
 * null TaskID and AddTask clears after an insert. MassCloseOutTasks loads, marks and saves the
 * tasks, then calls Commit so the cache picks up the changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrerex.Library.DataCacheUtility;
using Lorrerex.Library.Interfaces;
using TaskPlanerLib.DAL.Interfaces;
using TaskPlanerLib.Model;

namespace TaskPlanerLib.Controller
{
    /// <summary>
    /// Reads the tasks of an observation from vw_tasks through the cache and saves them through the
    /// task procedures.
    /// </summary>
    public class TaskController
    {
        private readonly ISqlAccess _sqlAccess;
        private readonly ISpeedCache _cache;

        public TaskController(ISqlAccess sqlaccess, ISpeedCache cache)
        {
            _sqlAccess = sqlaccess;
            _cache = cache;
        }

        public IEnumerable<ITask> GetAllTasksByObservationID(long observationId)
        {
            var tasks = new List<ITask>();
            // The filter is built from the number, so observation 42 reads as "ObjectReference_ID
            // = 42", with rows sorted by Task_ID.
            var table = _cache.read(this, "vw_tasks", "Task_ID", "ObjectReference_ID = " + observationId);
            // A missing view gives an empty list, not null.
            if (table == null)
                return tasks;

            foreach (DataRow row in table.Rows)
            {
                // A null TargetDate becomes default(DateTime), which
                // SetDefaultTargetDateIfNeccessary later turns into today, and a null IsDone reads
                // as not done.
                tasks.Add(new Task
                {
                    TaskID = (long)row["Task_ID"],
                    ObjectReferenceID = (long)row["ObjectReference_ID"],
                    Description = row["Description"] as string,
                    Responsible = row["Responsible"] as string,
                    TargetDate = row["TargetDate"] as DateTime? ?? default(DateTime),
                    IsDone = row["IsDone"] as bool? ?? false
                });
            }
            return tasks;
        }

        /// <summary>
        /// Null when the cache gives no table.
        /// </summary>
        public bool? ObservationHasOpenTasks(long observationId)
        {
            // Open means IsDone is 0 or null, the same rows that GetAllTasksByObservationID reads
            // as not done; no sort is needed for a count.
            var table = _cache.read(this, "vw_tasks", "", "ObjectReference_ID = " + observationId + " AND (IsDone = 0 OR IsDone IS NULL)");
            if (table == null)
                return null;
            return table.Rows.Count > 0;
        }

        /// <summary>
        /// An unset date, which a DateTimePicker cannot show, becomes today.
        /// </summary>
        public DateTime SetDefaultTargetDateIfNeccessary(DateTime targetDate)
        {
            return targetDate == default(DateTime) ? DateTime.Today : targetDate;
        }

        public void SetTaskInsertOrUpdateMode(ref ITask task)
        {
            // A task read from the view always has a TaskID, so it is marked for update; only an
            // unsaved one is inserted.
            task.IsNew = task.TaskID == null;
        }

        /// <summary>
        /// Inserts a new task and takes over its id, so its next save updates it; updates any other.
        /// </summary>
        public bool AddTask(ITask task)
        {
            if (!task.IsNew)
            {
                var parameters = ConvertToDataSet(task, "prz_update_task", true);
                return _sqlAccess.ExecuteStoredProcedure(ref parameters);
            }

            var taskId = _sqlAccess.ExecuteStoredProcedureAndReceiveId(ConvertToDataSet(task, "prz_insert_task", true));
            // When no id comes back, the task keeps a null TaskID and stays new, so a later save
            // tries the insert again.
            if (taskId == null)
                return false;
            task.TaskID = taskId;
            task.IsNew = false;
            return true;
        }

        /// <summary>
        /// A task that was never saved has nothing to delete.
        /// </summary>
        public void DeleteTask(ITask task)
        {
            if (task.TaskID == null)
                return;
            var parameters = ConvertToDataSet(task, "prz_delete_task", false);
            _sqlAccess.ExecuteStoredProcedure(ref parameters);
        }

        public void MassCloseOutTasks(long observationId)
        {
            foreach (var task in GetAllTasksByObservationID(observationId))
            {
                if (task.IsDone)
                    continue;
                var openTask = task;
                openTask.IsDone = true;
                // Each loaded task carries its TaskID, so this sets IsNew to false and AddTask
                // updates the task rather than inserting a copy.
                SetTaskInsertOrUpdateMode(ref openTask);
                AddTask(openTask);
            }
            Commit();
        }

        public bool Commit()
        {
            return _cache.DoDataEntryUpdate(false, false, true);
        }

        /// <summary>
        /// One table named after the procedure, whose columns are its parameters and whose single
        /// row holds their values; the id comes back through Task_ID on an insert.
        /// </summary>
        private static DataSet ConvertToDataSet(ITask task, string storedProcedure, bool withTaskData)
        {
            var generator = new DataColumnGenerator();
            var table = new DataTable { TableName = storedProcedure };
            // On an insert, Task_ID is an output parameter that the procedure fills with the new
            // id; otherwise it is an input naming the row to change.
            table.Columns.Add(generator.CreateColumn(new SqlParameter("Task_ID", SqlDbType.BigInt),
                task.IsNew ? ParameterDirection.Output : ParameterDirection.Input));
            if (!withTaskData)
            {
                // A delete passes only the id, in a one-column row.
                table.Rows.Add(task.TaskID);
            }
            else
            {
                table.Columns.Add(generator.CreateColumn(new SqlParameter("ObjectReference_ID", SqlDbType.BigInt)));
                table.Columns.Add(generator.CreateColumn(new SqlParameter("Description", SqlDbType.NVarChar)));
                table.Columns.Add(generator.CreateColumn(new SqlParameter("Responsible", SqlDbType.NVarChar)));
                table.Columns.Add(generator.CreateColumn(new SqlParameter("TargetDate", SqlDbType.DateTime)));
                table.Columns.Add(generator.CreateColumn(new SqlParameter("IsDone", SqlDbType.Bit)));
                // The values follow the column order above, so a new column needs its value at the
                // same position here.
                table.Rows.Add(task.TaskID, task.ObjectReferenceID, task.Description, task.Responsible, task.TargetDate, task.IsDone);
            }
            return new DataSet("ParameterList") { Tables = { table } };
        }
    }
}
