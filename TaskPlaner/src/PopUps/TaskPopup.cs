/*
 * Dialog that lists every task of one observation as TaskInfoUserControl rows in a top-down flow
 * panel, with adding, editing, deleting and saving done through one shared TaskController. Rows
 * raise events back here to remove themselves or to force a full reload. Closing the form decides
 * whether pending edits are saved and committed. View-only mode hides the add button, shows the
 * closed-observation label and skips all saving on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TaskPlaner.Enums;
using TaskPlaner.UserControls;
using TaskPlanerLib.Controller;
using TaskPlanerLib.DAL.Interfaces;
using TaskPlanerLib.Model;

namespace TaskPlaner.PopUps
{
    public partial class TaskPopup : Form
    {
        /// <summary>
        /// Set once in the constructor; true means rows are built read-only and closing neither
        /// prompts nor commits.
        /// </summary>
        private readonly bool _isOnlyViewNoFunctionality;
        private readonly long _selectedObservationID;
        private readonly TaskController _taskController;

        public TaskPopup(long selectedObservationID, TaskController taskController,
            bool isOnlyViewNoFunctionality = false)
        {
            // Must run first, because the calls below touch the designer-created button, label and
            // flow panel.
            InitializeComponent();

            FormClosing += TaskPopup_Closing;

            _selectedObservationID = selectedObservationID;
            _taskController = taskController;

            _isOnlyViewNoFunctionality = isOnlyViewNoFunctionality;
            AdaptFunctionality();
            ShowAllTasksForObservation();
        }

        private void AdaptFunctionality()
        {
            Task_AddNew_Button.Visible = !_isOnlyViewNoFunctionality;
            ClosedObservationInfoLabel.Visible = _isOnlyViewNoFunctionality;
        }

        public void DeleteTaskFromControlsList(object sender, EventArgs e)
        {
            foreach (TaskInfoUserControl controlWithinPanel in TaskContainer_FlowPanel.Controls)
            {
                // Matches the exact row instance that raised the event; returning right after
                // Remove stops enumerating the collection that was just changed.
                if (sender.GetType() == controlWithinPanel.GetType() && controlWithinPanel == (TaskInfoUserControl) sender)
                {
                    TaskContainer_FlowPanel.Controls.Remove(controlWithinPanel);
                    controlWithinPanel.Dispose();
                    return;
                }
            }
        }

        public void RefreshControlsListAfterError(object sender, EventArgs e)
        {
            ShowAllTasksForObservation();
        }

        #region TaskPopup Closing

        private void TaskPopup_Closing(object sender, CancelEventArgs e)
        {
            if (_isOnlyViewNoFunctionality)
                return;

            DialogResult userChoiceResult = GetUserChoiceResultForClosing(e);

            switch (userChoiceResult)
            {
                case DialogResult.None:
                    _taskController.Commit();
                    break;

                case DialogResult.Yes:

                    SaveAllTasks();
                    _taskController.Commit();
                    break;

                // Cancel keeps the form open; No matches no case, so the form closes without
                // saving or committing.
                case DialogResult.Cancel:

                    e.Cancel = true;
                    break;
            }
        }

        private DialogResult GetUserChoiceResultForClosing(CancelEventArgs e)
        {
            DialogResult userChoiceResult = DialogResult.None;
            // Prompts only when at least one row is in Writable mode, such as a freshly added
            // task.
            if (AreThereUnsavedChanges())
                userChoiceResult = MessageBox.Show("You have unsaved tasks. Save all changes?",
                    @"Unsaved Task Warning", MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Exclamation);
            return userChoiceResult;
        }

        private bool AreThereUnsavedChanges()
        {
            var atLeastOneUnsavedTask = false;
            foreach (TaskInfoUserControl ctrl in TaskContainer_FlowPanel.Controls)
                if (ctrl.DisplayMode == DisplayMode.Writable)
                {
                    atLeastOneUnsavedTask = true;
                    break;
                }
            return atLeastOneUnsavedTask;
        }

        #endregion

        #region DisplayExistingTasks

        private void ShowAllTasksForObservation()
        {
            // Copies the rows to a list before Clear so they can still be disposed afterwards,
            // since Clear only detaches them.
            var oldControls = TaskContainer_FlowPanel.Controls.Cast<Control>().ToList();
            TaskContainer_FlowPanel.Controls.Clear();
            oldControls.ForEach(control => control.Dispose());
            foreach (ITask task in _taskController.GetAllTasksByObservationID(_selectedObservationID))
            {
                // Each loaded task is stamped with this observation's ID before its row is built.
                task.ObjectReferenceID = _selectedObservationID;
                AddTaskControl(task);
            }
        }

        private void AddTaskControl(ITask task)
        {
            var taskInfoUserControl = new TaskInfoUserControl(task, _taskController, _isOnlyViewNoFunctionality);
            taskInfoUserControl.DeleteTaskFromControlsList += DeleteTaskFromControlsList;
            taskInfoUserControl.RefreshListOnErrors += RefreshControlsListAfterError;
            TaskContainer_FlowPanel.Controls.Add(taskInfoUserControl);
            // Loaded rows start read-only, so they do not count as unsaved changes when the form
            // closes.
            taskInfoUserControl.SwitchDisplayMode(DisplayMode.NotWritable);
        }

        #endregion

        #region user actions

        private void Task_AddNew_Button_Clicked(object sender, EventArgs e)
        {
            AddNewTaskControl();
        }

        private void AddNewTaskControl()
        {
            var newTask = new Task {ObjectReferenceID = _selectedObservationID};
            var taskInfoUserControl = new TaskInfoUserControl(newTask, _taskController);
            taskInfoUserControl.DeleteTaskFromControlsList += DeleteTaskFromControlsList;
            taskInfoUserControl.RefreshListOnErrors += RefreshControlsListAfterError;
            TaskContainer_FlowPanel.Controls.Add(taskInfoUserControl);
            // Offset comes from the row count after adding; for example, the third row gets 3 * 39
            // + 2 = 119.
            taskInfoUserControl.Top = TaskContainer_FlowPanel.Controls.Count * 39 + 2;

            // Starting Writable makes the closing prompt appear while this row stays in that mode.
            taskInfoUserControl.SwitchDisplayMode(DisplayMode.Writable);
        }

        private void SaveAllTasks()
        {
            // Invokes each row's own save handler with a placeholder sender and empty event
            // arguments, read-only rows included.
            foreach (TaskInfoUserControl ctrl in TaskContainer_FlowPanel.Controls)
                ctrl.SaveButton_Click(new object(), new EventArgs());
        }

        #endregion
    }
}
