/*
 * Fills vw_tasks and opens the task popup for the observation given on the command line.
 * Application.Run blocks until the popup closes. After that, MassCloseOutManager gets the same
 * database, and the observation's tasks are printed by Task_ID, so the printout shows any change
 * made in the popup or by the close-out.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Stubs;
using TaskPlaner.Code;
using TaskPlaner.PopUps;
using TaskPlanerLib.Controller;

namespace Example
{
    /// <summary>
    /// tasks OBSERVATION_ID: opens the task popup of the observation; when it closes, offers to close
    /// its open tasks and prints its tasks as stored.
    /// </summary>
    public static class TasksExample
    {
        public static int Run(string[] args)
        {
            long observationId;
            // Exactly one argument is accepted, and it must parse as a long.
            if (args.Length != 1 || !long.TryParse(args[0], out observationId))
            {
                Console.WriteLine("usage: Example.exe tasks OBSERVATION_ID");
                return 1;
            }

            var database = new InMemoryDatabase();
            FillViews(database);
            // The same database object is passed for both constructor parameters.
            Application.Run(new TaskPopup(observationId, new TaskController(database, database)));
            MassCloseOutManager.ManageAndCloseOpenTasks(observationId, database, database);

            // The second argument to Select sorts the rows by Task_ID. An id with no tasks, such
            // as 9, prints nothing.
            foreach (DataRow task in database.Views.Tables["vw_tasks"].Select("ObjectReference_ID = " + observationId, "Task_ID"))
                Console.WriteLine("{0} {1,-30} {2,-12} {3:yyyy-MM-dd} done {4}", task["Task_ID"], task["Description"],
                    task["Responsible"], task["TargetDate"], task["IsDone"]);
            return 0;
        }

        /// <summary>
        /// Three tasks of observation 7, one of them done, and one of observation 8.
        /// </summary>
        public static void FillViews(InMemoryDatabase database)
        {
            // Observation 7 has tasks 1 to 3, with task 2 already done; task 4 belongs to
            // observation 8.
            var tasks = new DataTable("vw_tasks");
            tasks.Columns.Add("Task_ID", typeof(long));
            tasks.Columns.Add("ObjectReference_ID", typeof(long));
            tasks.Columns.Add("Description", typeof(string));
            tasks.Columns.Add("Responsible", typeof(string));
            tasks.Columns.Add("TargetDate", typeof(DateTime));
            tasks.Columns.Add("IsDone", typeof(bool));
            tasks.Rows.Add(1L, 7L, "Renew hull coating", "Chief Officer", new DateTime(2027, 1, 15), false);
            tasks.Rows.Add(2L, 7L, "Order spare mooring line", "Superintendent", new DateTime(2027, 2, 1), true);
            tasks.Rows.Add(3L, 7L, "Train crew on mooring", "Master", new DateTime(2027, 3, 1), false);
            tasks.Rows.Add(4L, 8L, "Replace fire hose", "Second Officer", new DateTime(2027, 1, 20), false);
            database.Views.Tables.Add(tasks);
        }
    }
}
