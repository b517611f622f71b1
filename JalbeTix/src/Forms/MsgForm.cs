/*
 * Shows a dialog whose only control, a label filling the client area, displays the text passed to
 * the constructor, centred.
 */
using System.Windows.Forms;

namespace JalbeTix.Forms
{
    /// <summary>
    /// Окно сообщения на время долгой операции
    /// </summary>
    public class MsgForm : Form
    {
        public delegate void ShowIt();

        private Label msgLabel;

        public MsgForm(string msg)
        {
            InitializeComponent();
            msgLabel.Text = msg;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.msgLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // msgLabel
            // 
            this.msgLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MsgForm
            // 
            this.ClientSize = new System.Drawing.Size(300, 80);
            this.Controls.Add(this.msgLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MsgForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Сообщение";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
