using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TaskPlaner.UserControls;

namespace TaskPlaner.PopUps
{
    partial class TaskPopup
    {
        private IContainer components;
        internal Panel Panel1;
        internal TaskInfoHeaderUserControl TaskInfoHeaderUserControl1;
        internal FlowLayoutPanel TaskContainer_FlowPanel;
        private Button Task_AddNew_Button;
        private Label ClosedObservationInfoLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Panel1 = new Panel();
            this.TaskInfoHeaderUserControl1 = new TaskInfoHeaderUserControl();
            this.TaskContainer_FlowPanel = new FlowLayoutPanel();
            this.Task_AddNew_Button = new Button();
            this.ClosedObservationInfoLabel = new Label();
            this.Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel1
            // 
            this.Panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Panel1.AutoScroll = true;
            this.Panel1.BackColor = SystemColors.Control;
            this.Panel1.Controls.Add(this.TaskInfoHeaderUserControl1);
            this.Panel1.Controls.Add(this.TaskContainer_FlowPanel);
            this.Panel1.Location = new Point(7, 7);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new Size(623, 198);
            this.Panel1.TabIndex = 6;
            // 
            // TaskInfoHeaderUserControl1
            // 
            this.TaskInfoHeaderUserControl1.Location = new Point(4, 0);
            this.TaskInfoHeaderUserControl1.Name = "TaskInfoHeaderUserControl1";
            this.TaskInfoHeaderUserControl1.Size = new Size(599, 26);
            this.TaskInfoHeaderUserControl1.TabIndex = 3;
            // 
            // TaskContainer_FlowPanel
            // 
            this.TaskContainer_FlowPanel.AutoSize = true;
            this.TaskContainer_FlowPanel.BackColor = SystemColors.Control;
            this.TaskContainer_FlowPanel.FlowDirection = FlowDirection.TopDown;
            this.TaskContainer_FlowPanel.Location = new Point(0, 22);
            this.TaskContainer_FlowPanel.MinimumSize = new Size(623, 100);
            this.TaskContainer_FlowPanel.Name = "TaskContainer_FlowPanel";
            this.TaskContainer_FlowPanel.Size = new Size(623, 173);
            this.TaskContainer_FlowPanel.TabIndex = 2;
            // 
            // Task_AddNew_Button
            // 
            this.Task_AddNew_Button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.Task_AddNew_Button.Image = TaskPlaner.Properties.Resources.edit_add;
            this.Task_AddNew_Button.ImageAlign = ContentAlignment.MiddleLeft;
            this.Task_AddNew_Button.Location = new Point(482, 211);
            this.Task_AddNew_Button.Name = "Task_AddNew_Button";
            this.Task_AddNew_Button.Size = new Size(128, 36);
            this.Task_AddNew_Button.TabIndex = 0;
            this.Task_AddNew_Button.Text = "Add New Task";
            this.Task_AddNew_Button.UseVisualStyleBackColor = true;
            this.Task_AddNew_Button.Click += new System.EventHandler(this.Task_AddNew_Button_Clicked);
            // 
            // ClosedObservationInfoLabel
            // 
            this.ClosedObservationInfoLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ClosedObservationInfoLabel.AutoSize = true;
            this.ClosedObservationInfoLabel.Location = new Point(310, 223);
            this.ClosedObservationInfoLabel.Name = "ClosedObservationInfoLabel";
            this.ClosedObservationInfoLabel.Size = new Size(300, 13);
            this.ClosedObservationInfoLabel.TabIndex = 7;
            this.ClosedObservationInfoLabel.Text = "Observation already closed. Adding new tasks is not possible. ";
            // 
            // TaskPopup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(632, 260);
            this.Controls.Add(this.Task_AddNew_Button);
            this.Controls.Add(this.ClosedObservationInfoLabel);
            this.Controls.Add(this.Panel1);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new Size(648, 1200);
            this.MinimumSize = new Size(648, 226);
            this.Name = "TaskPopup";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Task Popup";
            this.TopMost = true;
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
