/*
 * Shows one task in a row that switches between read-only labels and editable fields, and saves or
 * deletes the task through the supplied TaskController. The getters of the Task* properties read
 * the on-screen controls, while their setters write straight into the held task. SwitchDisplayMode
 * copies control values into the task before refilling either the text boxes or the labels, so
 * edits survive each switch. Saving, deleting and failed saves are passed to the owner through the
 * DeleteTaskFromControlsList and RefreshListOnErrors events.
 */
using System;
using System.Windows.Forms;
using TaskPlaner.Enums;
using TaskPlaner.Properties;
using TaskPlanerLib.Controller;
using TaskPlanerLib.DAL.Interfaces;

namespace TaskPlaner.UserControls
{
    public partial class TaskInfoUserControl : UserControl
    {
        private readonly TaskController _taskController;
        /// <summary>
        /// Not readonly because SetTaskInsertOrUpdateMode takes it by ref and may replace the
        /// instance.
        /// </summary>
        private ITask _task;

        private DisplayMode _displayMode;

        /// <summary>
        /// The task is stored before InitializeComponent and the fill, because FillTaskIntoControls
        /// reads it. Until SwitchDisplayMode is called, which controls are visible comes only from
        /// the designer layout.
        /// </summary>
        public TaskInfoUserControl(ITask task, TaskController taskController, bool isOnlyViewNoFunctionality = false)
        {
            _task = task;
            _taskController = taskController;

            InitializeComponent();

            FillTaskIntoControls();
            HideFunctionalityControls(isOnlyViewNoFunctionality);
        }

        /// <summary>
        /// A false argument changes nothing, so all controls keep their designer Enabled state.
        /// </summary>
        private void HideFunctionalityControls(bool isOnlyViewNoFunctionality)
        {
            if (isOnlyViewNoFunctionality)
            {
                saveButton.Enabled = false;
                editButton.Enabled = false;
                deleteButton.Enabled = false;
                Task_IsDone_CheckBox.Enabled = false;
            }
        }

        public DisplayMode DisplayMode
        {
            get { return _displayMode; }
            set { _displayMode = value; }
        }

        /// <summary>
        /// A value set here reaches the text box only on the next FillTextBoxes call.
        /// </summary>
        public string TaskDescription
        {
            get { return Task_Description_TextBox.Text; }
            set { _task.Description = value; }
        }

        public string TaskResponsible
        {
            get { return Task_Responsible_TextBox.Text; }
            set { _task.Responsible = value; }
        }

        public DateTime TaskTargetDate
        {
            get { return Task_TargetDate_DTPicker.Value; }
            set { _task.TargetDate = value; }
        }

        public long TaskId { get; set; }

        public bool TaskIsDone
        {
            get { return Task_IsDone_CheckBox.Checked; }
            set { _task.IsDone = value; }
        }

        /// <summary>
        /// Both branches first copy the current control values into the task, so the refilled text
        /// boxes or labels show the latest edits.
        /// </summary>
        public void SwitchDisplayMode(DisplayMode mode)
        {
            DisplayMode = mode;
            switch (mode)
            {
                case DisplayMode.Writable:
                    FillControlsIntoTask();
                    // The picker value goes through SetDefaultTargetDateIfNeccessary, so the date
                    // shown can differ from the stored one.
                    FillTextBoxes();
                    SetVisibilityOfControls(true);
                    break;

                case DisplayMode.NotWritable:
                    FillControlsIntoTask();
                    FillLabels();
                    SetVisibilityOfControls(false);
                    break;
            }
        }

        private void FillTaskIntoControls()
        {
            // Only this fill has a null guard; FillTextBoxes and FillLabels read _task without
            // one.
            if (_task == null) { return; }

            FillTextBoxes();
            FillLabels();
            Task_IsDone_CheckBox.Checked = _task.IsDone;
        }

        private void FillControlsIntoTask()
        {
            if (_task == null) { return; }

            _task.Description = Task_Description_TextBox.Text;
            _task.Responsible = Task_Responsible_TextBox.Text;
            _task.TargetDate = Task_TargetDate_DTPicker.Value;
            _task.IsDone = Task_IsDone_CheckBox.Checked;
        }

        private void FillTextBoxes()
        {
            Task_Description_TextBox.Text = _task.Description;
            Task_Responsible_TextBox.Text = _task.Responsible;
            Task_TargetDate_DTPicker.Value = _taskController.SetDefaultTargetDateIfNeccessary(_task.TargetDate);
        }

        private void FillLabels()
        {
            Task_Responsible_Label.Text = _task.Responsible;
            Task_Description_Label.Text = _task.Description;
            // The label uses month-first order while the picker's custom format is day-first.
            Task_TargetDate_Label.Text = _task.TargetDate.ToString("MM-dd-yyyy");
        }

        /// <summary>
        /// Exactly one of each label or text box pair is visible; save and edit share a location,
        /// so only one of them shows.
        /// </summary>
        private void SetVisibilityOfControls(bool isInWritableMode)
        {
            Task_Description_Label.Visible = !isInWritableMode;
            Task_Responsible_Label.Visible = !isInWritableMode;
            Task_TargetDate_Label.Visible = !isInWritableMode;
            editButton.Visible = !isInWritableMode;

            Task_Description_TextBox.Visible = isInWritableMode;
            Task_Responsible_TextBox.Visible = isInWritableMode;
            Task_TargetDate_DTPicker.Visible = isInWritableMode;
            saveButton.Visible = isInWritableMode;
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            SwitchDisplayMode(DisplayMode.Writable);
        }

        public void SaveButton_Click(object sender, EventArgs e)
        {
            // Validation runs before the mode switch, so an empty description keeps the row
            // editable.
            if (!IsTaskValid(this))
            {
                return;
            }

            SwitchDisplayMode(DisplayMode.NotWritable);

            // Passed by ref, so the controller may swap _task before AddTask receives it.
            _taskController.SetTaskInsertOrUpdateMode(ref _task);
            if (!_taskController.AddTask(_task))
            {
                // A false result from AddTask asks the owner to refresh its list.
                OnRefreshListOnErrors(e);
            }
        }

        private static bool IsTaskValid(TaskInfoUserControl taskControl)
        {
            // Only an exactly empty description fails; text of spaces passes.
            if (taskControl.Task_Description_TextBox.Text == String.Empty)
            {
                MessageBox.Show(Resources.TaskInfoUserControl_IsTaskValid_Please_complete_Task_,
                                Resources.TaskInfoUserControl_IsTaskValid_Open_Task_Warning, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private void Task_IsDone_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // While editing, the box is only read on the next FillControlsIntoTask; in read-only
            // mode each toggle is saved at once.
            if (DisplayMode != DisplayMode.NotWritable) return;

            _task.IsDone = Task_IsDone_CheckBox.Checked;

            _taskController.SetTaskInsertOrUpdateMode(ref _task);
            if (!_taskController.AddTask(_task))
            {
                OnRefreshListOnErrors(e);
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // The task is deleted through the controller before the owner is told to remove this
            // control.
            _taskController.DeleteTask(_task);
            OnDeleteTaskFromControlsList(e);
        }

        public event EventHandler DeleteTaskFromControlsList;
        public event EventHandler RefreshListOnErrors;

        public void OnRefreshListOnErrors(EventArgs e)
        {
            // With no subscribers, nothing is raised.
            if (RefreshListOnErrors != null) RefreshListOnErrors(this, e);
        }


        public void OnDeleteTaskFromControlsList(EventArgs e)
        {
            if (DeleteTaskFromControlsList != null) DeleteTaskFromControlsList(this, e);
        }
    }
}
