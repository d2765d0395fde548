namespace TaskPlaner.UserControls
{
	public partial class TaskInfoUserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Task_IsDone_CheckBox = new System.Windows.Forms.CheckBox();
			this.Task_Description_TextBox = new System.Windows.Forms.TextBox();
			this.Task_Responsible_TextBox = new System.Windows.Forms.TextBox();
			this.Task_Description_Label = new System.Windows.Forms.Label();
			this.Task_Responsible_Label = new System.Windows.Forms.Label();
			this.Task_TargetDate_DTPicker = new System.Windows.Forms.DateTimePicker();
			this.Task_TargetDate_Label = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.saveButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.editButton = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Task_IsDone_CheckBox
			// 
			this.Task_IsDone_CheckBox.Location = new System.Drawing.Point(482, 17);
			this.Task_IsDone_CheckBox.Name = "Task_IsDone_CheckBox";
			this.Task_IsDone_CheckBox.Size = new System.Drawing.Size(15, 14);
			this.Task_IsDone_CheckBox.TabIndex = 3;
			this.Task_IsDone_CheckBox.UseVisualStyleBackColor = true;
			this.Task_IsDone_CheckBox.CheckedChanged += new System.EventHandler(this.Task_IsDone_CheckBox_CheckedChanged);
			// 
			// Task_Description_TextBox
			// 
			this.Task_Description_TextBox.Location = new System.Drawing.Point(12, 3);
			this.Task_Description_TextBox.MaximumSize = new System.Drawing.Size(200, 40);
			this.Task_Description_TextBox.Multiline = true;
			this.Task_Description_TextBox.Name = "Task_Description_TextBox";
			this.Task_Description_TextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.Task_Description_TextBox.Size = new System.Drawing.Size(200, 40);
			this.Task_Description_TextBox.TabIndex = 4;
			// 
			// Task_Responsible_TextBox
			// 
			this.Task_Responsible_TextBox.Location = new System.Drawing.Point(221, 13);
			this.Task_Responsible_TextBox.Name = "Task_Responsible_TextBox";
			this.Task_Responsible_TextBox.Size = new System.Drawing.Size(120, 20);
			this.Task_Responsible_TextBox.TabIndex = 5;
			// 
			// Task_Description_Label
			// 
			this.Task_Description_Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.Task_Description_Label.Location = new System.Drawing.Point(9, 9);
			this.Task_Description_Label.Name = "Task_Description_Label";
			this.Task_Description_Label.Size = new System.Drawing.Size(197, 38);
			this.Task_Description_Label.TabIndex = 7;
			this.Task_Description_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Task_Responsible_Label
			// 
			this.Task_Responsible_Label.AutoSize = true;
			this.Task_Responsible_Label.Location = new System.Drawing.Point(221, 16);
			this.Task_Responsible_Label.Name = "Task_Responsible_Label";
			this.Task_Responsible_Label.Size = new System.Drawing.Size(0, 13);
			this.Task_Responsible_Label.TabIndex = 8;
			// 
			// Task_TargetDate_DTPicker
			// 
			this.Task_TargetDate_DTPicker.CustomFormat = "dd-MM-yyyy";
			this.Task_TargetDate_DTPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.Task_TargetDate_DTPicker.Location = new System.Drawing.Point(351, 13);
			this.Task_TargetDate_DTPicker.Name = "Task_TargetDate_DTPicker";
			this.Task_TargetDate_DTPicker.Size = new System.Drawing.Size(120, 20);
			this.Task_TargetDate_DTPicker.TabIndex = 9;
			// 
			// Task_TargetDate_Label
			// 
			this.Task_TargetDate_Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.Task_TargetDate_Label.AutoSize = true;
			this.Task_TargetDate_Label.Location = new System.Drawing.Point(350, 16);
			this.Task_TargetDate_Label.Name = "Task_TargetDate_Label";
			this.Task_TargetDate_Label.Size = new System.Drawing.Size(0, 13);
			this.Task_TargetDate_Label.TabIndex = 13;
			// 
			// saveButton
			// 
			this.saveButton.Image = global::TaskPlaner.Properties.Resources.save;
			this.saveButton.Location = new System.Drawing.Point(530, 11);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(26, 26);
			this.saveButton.TabIndex = 12;
			this.toolTip1.SetToolTip(this.saveButton, "save task");
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.deleteButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.deleteButton.FlatAppearance.BorderSize = 0;
			this.deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.deleteButton.Image = global::TaskPlaner.Properties.Resources.trash;
			this.deleteButton.Location = new System.Drawing.Point(558, 13);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(20, 20);
			this.deleteButton.TabIndex = 11;
			this.toolTip1.SetToolTip(this.deleteButton, "delete task");
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// editButton
			// 
			this.editButton.Image = global::TaskPlaner.Properties.Resources.edit;
			this.editButton.Location = new System.Drawing.Point(530, 11);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(26, 26);
			this.editButton.TabIndex = 10;
			this.toolTip1.SetToolTip(this.editButton, "edit task");
			this.editButton.UseVisualStyleBackColor = true;
			this.editButton.Click += new System.EventHandler(this.EditButton_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Task_Description_Label);
			this.groupBox1.Location = new System.Drawing.Point(3, -5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(579, 50);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			// 
			// TaskInfoUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Task_TargetDate_Label);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.Task_TargetDate_DTPicker);
			this.Controls.Add(this.Task_Responsible_Label);
			this.Controls.Add(this.Task_Responsible_TextBox);
			this.Controls.Add(this.Task_Description_TextBox);
			this.Controls.Add(this.Task_IsDone_CheckBox);
			this.Controls.Add(this.groupBox1);
			this.Name = "TaskInfoUserControl";
			this.Size = new System.Drawing.Size(590, 48);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox Task_IsDone_CheckBox;
		private System.Windows.Forms.TextBox Task_Description_TextBox;
		private System.Windows.Forms.TextBox Task_Responsible_TextBox;
		private System.Windows.Forms.Label Task_Description_Label;
		private System.Windows.Forms.Label Task_Responsible_Label;
		private System.Windows.Forms.DateTimePicker Task_TargetDate_DTPicker;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Label Task_TargetDate_Label;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox groupBox1;
	}
}
