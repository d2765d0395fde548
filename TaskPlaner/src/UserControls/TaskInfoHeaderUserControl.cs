using System.Windows.Forms;

namespace TaskPlaner.UserControls
{
    /// <summary>
    /// The caption strip above the columns of TaskInfoUserControl.
    /// </summary>
    public partial class TaskInfoHeaderUserControl : UserControl
    {
        public TaskInfoHeaderUserControl()
        {
            InitializeComponent();
        }
    }
}
