/*
 * Opens an empty 300 by 120 window titled «Доступ»; it adds no controls and no handlers of its
 * own.
 */
using System.Windows.Forms;

namespace JalbeTix.Forms
{
    /// <summary>
    /// Окно доступа
    /// </summary>
    public class AccessForm : Form
    {
        public AccessForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AccessForm
            // 
            this.ClientSize = new System.Drawing.Size(300, 120);
            this.Name = "AccessForm";
            this.Text = "Доступ";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
