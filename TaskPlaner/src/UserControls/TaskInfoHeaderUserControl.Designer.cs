namespace TaskPlaner.UserControls
{
	public partial class TaskInfoHeaderUserControl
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
			this.Task_Header_Label = new System.Windows.Forms.Label();
			this.Responsible_Header_Label = new System.Windows.Forms.Label();
			this.TargetDate_Header_Label = new System.Windows.Forms.Label();
			this.Done_Header_Label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Task_Header_Label
			// 
			this.Task_Header_Label.AutoSize = true;
			this.Task_Header_Label.Location = new System.Drawing.Point(12, 6);
			this.Task_Header_Label.Name = "Task_Header_Label";
			this.Task_Header_Label.Size = new System.Drawing.Size(31, 13);
			this.Task_Header_Label.TabIndex = 0;
			this.Task_Header_Label.Text = "Task";
			// 
			// Responsible_Header_Label
			// 
			this.Responsible_Header_Label.AutoSize = true;
			this.Responsible_Header_Label.Location = new System.Drawing.Point(221, 6);
			this.Responsible_Header_Label.Name = "Responsible_Header_Label";
			this.Responsible_Header_Label.Size = new System.Drawing.Size(65, 13);
			this.Responsible_Header_Label.TabIndex = 1;
			this.Responsible_Header_Label.Text = "Responsible";
			// 
			// TargetDate_Header_Label
			// 
			this.TargetDate_Header_Label.AutoSize = true;
			this.TargetDate_Header_Label.Location = new System.Drawing.Point(351, 6);
			this.TargetDate_Header_Label.Name = "TargetDate_Header_Label";
			this.TargetDate_Header_Label.Size = new System.Drawing.Size(64, 13);
			this.TargetDate_Header_Label.TabIndex = 2;
			this.TargetDate_Header_Label.Text = "Target Date";
			// 
			// Done_Header_Label
			// 
			this.Done_Header_Label.AutoSize = true;
			this.Done_Header_Label.Location = new System.Drawing.Point(474, 6);
			this.Done_Header_Label.Name = "Done_Header_Label";
			this.Done_Header_Label.Size = new System.Drawing.Size(33, 13);
			this.Done_Header_Label.TabIndex = 3;
			this.Done_Header_Label.Text = "Done";
			// 
			// TaskInfoHeaderUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Task_Header_Label);
			this.Controls.Add(this.Responsible_Header_Label);
			this.Controls.Add(this.TargetDate_Header_Label);
			this.Controls.Add(this.Done_Header_Label);
			this.Name = "TaskInfoHeaderUserControl";
			this.Size = new System.Drawing.Size(599, 26);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label Task_Header_Label;
		private System.Windows.Forms.Label Responsible_Header_Label;
		private System.Windows.Forms.Label TargetDate_Header_Label;
		private System.Windows.Forms.Label Done_Header_Label;
	}
}
