/*
 * Tests drive TaskController and the task popup against a CountingDatabase that serves as both the
 * cache and the SQL access, filled by TasksExample.FillViews. xUnit builds a new instance for
 * every test, so each one starts from the same seeded views. Those hold four tasks, Task_ID 1 to
 * 4: tasks 1 to 3 belong to observation 7, and task 4 stays open and outside observation 7. The
 * first insert is therefore expected to get Task_ID 5. Results are checked by reading rows
 * straight out of vw_tasks, and the Refreshes count shows when the cache was updated.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Example;
using Stubs;
using TaskPlaner.Code;
using TaskPlaner.Enums;
using TaskPlaner.PopUps;
using TaskPlaner.UserControls;
using TaskPlanerLib.Controller;
using TaskPlanerLib.DAL.Interfaces;
using TaskPlanerLib.Model;
using Xunit;

namespace Tests
{
    public class TaskPlanerTests
    {
        private readonly CountingDatabase _database = new CountingDatabase();
        private readonly TaskController _controller;

        public TaskPlanerTests()
        {
            TasksExample.FillViews(_database);
            _controller = new TaskController(_database, _database);
        }

        /// <summary>
        /// The search is recursive and goes by control Name; Single throws if the name is missing
        /// or appears twice.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Returns null once the task row is gone, which is how deletions are checked.
        /// </summary>
        private DataRow Stored(long taskId)
        {
            return _database.Views.Tables["vw_tasks"].Select("Task_ID = " + taskId).SingleOrDefault();
        }

        [Fact]
        public void ThePopupListsAddsTicksAndDeletesTheTasksOfAnObservation()
        {
            using (var popup = new TaskPopup(7, _controller))
            {
                popup.Show();
                var list = Find<FlowLayoutPanel>(popup, "TaskContainer_FlowPanel");
                Assert.Equal(new[] { "Renew hull coating", "Order spare mooring line", "Train crew on mooring" },
                    list.Controls.Cast<TaskInfoUserControl>().Select(control => control.TaskDescription));

                // Adding appends an editable row after the three loaded tasks, at index 3.
                Find<Button>(popup, "Task_AddNew_Button").PerformClick();
                var added = (TaskInfoUserControl)list.Controls[3];
                Assert.Equal(DisplayMode.Writable, added.DisplayMode);
                Find<TextBox>(added, "Task_Description_TextBox").Text = "Check anchor chain";
                Find<TextBox>(added, "Task_Responsible_TextBox").Text = "Bosun";
                // Called directly because it is public; saving switches the row back to read-only.
                added.SaveButton_Click(added, EventArgs.Empty);
                Assert.Equal(DisplayMode.NotWritable, added.DisplayMode);
                var saved = _controller.GetAllTasksByObservationID(7).Last();
                Assert.Equal(5L, saved.TaskID);
                Assert.Equal("Check anchor chain", saved.Description);
                Assert.Equal("Bosun", saved.Responsible);
                // No target date was entered, so the saved task gets today's date.
                Assert.Equal(DateTime.Today, saved.TargetDate.Date);
                Assert.False(saved.IsDone);

                // Ticking the first row's box writes IsDone for task 1 at once, with no save
                // click.
                Find<CheckBox>(list.Controls[0], "Task_IsDone_CheckBox").Checked = true;
                Assert.True((bool)Stored(1)["IsDone"]);

                // Deleting the third row removes task 3 from the store and from the list, leaving
                // 3 rows.
                Find<Button>(list.Controls[2], "deleteButton").PerformClick();
                Assert.Null(Stored(3));
                Assert.Equal(3, list.Controls.Count);

                // Edits inside the popup cause no refresh; closing it causes exactly one.
                Assert.Equal(0, _database.Refreshes);
                popup.Close();
                Assert.Equal(1, _database.Refreshes);
            }
        }

        [Fact]
        public void AddTaskInsertsANewTaskThenUpdatesIt()
        {
            ITask task = new Task { ObjectReferenceID = 8, Description = "Inspect liferaft", Responsible = "Master" };
            // A task with a null TaskID is marked as new.
            _controller.SetTaskInsertOrUpdateMode(ref task);
            Assert.True(task.IsNew);

            Assert.True(_controller.AddTask(task));
            // The insert writes the assigned id back to the task and clears IsNew, so the next
            // save updates it.
            Assert.Equal(5L, task.TaskID);
            Assert.False(task.IsNew);

            task.Description = "Inspect both liferafts";
            _controller.SetTaskInsertOrUpdateMode(ref task);
            Assert.True(_controller.AddTask(task));
            Assert.Equal("Inspect both liferafts", Stored(5)["Description"]);
            // The update changed the row in place and added none.
            Assert.Equal(5, _database.Views.Tables["vw_tasks"].Rows.Count);

            ITask unknown = new Task { TaskID = 99, Description = "gone" };
            _controller.SetTaskInsertOrUpdateMode(ref unknown);
            // Task 99 does not exist, so the update fails and AddTask reports false.
            Assert.False(_controller.AddTask(unknown));

            // Deleting a task that was never saved removes nothing; the count of 4 afterwards
            // shows only task 5 went.
            _controller.DeleteTask(new Task { Description = "never saved" });
            _controller.DeleteTask(task);
            Assert.Null(Stored(5));
            Assert.Equal(4, _database.Views.Tables["vw_tasks"].Rows.Count);
        }

        [Fact]
        public void AnUnsetTargetDateBecomesToday()
        {
            // default(DateTime) counts as unset and becomes today; any other date is kept.
            Assert.Equal(DateTime.Today, _controller.SetDefaultTargetDateIfNeccessary(default(DateTime)));
            Assert.Equal(new DateTime(2027, 5, 1), _controller.SetDefaultTargetDateIfNeccessary(new DateTime(2027, 5, 1)));
        }

        [Fact]
        public void OpenTasksAreUnknownWithoutATable()
        {
            Assert.True(_controller.ObservationHasOpenTasks(7));
            Assert.False(_controller.ObservationHasOpenTasks(9));
            // With no vw_tasks table, the answer is null rather than false.
            Assert.Null(new TaskController(new InMemoryDatabase(), new InMemoryDatabase()).ObservationHasOpenTasks(7));
        }

        [Fact]
        public void MassCloseOutClosesEveryOpenTaskOfTheObservation()
        {
            // Closes tasks 1 to 3 of observation 7, leaves task 4 open, and refreshes once.
            _controller.MassCloseOutTasks(7);

            Assert.All(new long[] { 1, 2, 3 }, taskId => Assert.True((bool)Stored(taskId)["IsDone"]));
            Assert.False((bool)Stored(4)["IsDone"]);
            Assert.False(_controller.ObservationHasOpenTasks(7));
            Assert.Equal(1, _database.Refreshes);

            // Returns true when nothing is left open, and also against an empty InMemoryDatabase.
            Assert.True(MassCloseOutManager.ManageAndCloseOpenTasks(7, _database, _database));
            Assert.True(MassCloseOutManager.ManageAndCloseOpenTasks(7, new InMemoryDatabase(), new InMemoryDatabase()));
        }
    }
}
