using System.Windows.Forms;

namespace JalbeTix.Forms
{
    /// <summary>
    /// Окно доступа
    /// </summary>
    public class AcssecForm : Form
    {
        public AcssecForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AcssecForm
            // 
            this.ClientSize = new System.Drawing.Size(300, 120);
            this.Name = "AcssecForm";
            this.Text = "Доступ";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
