/*
 * Edits the stored repeat count, delay growth, default delay and update source. The constructor
 * copies Settings.Default into the controls and then blocks in ShowDialog. Only OK writes the
 * values back and saves them, and Cancel closes without touching them.
 */
using System;
using System.Windows.Forms;
using JalbeTix.Properties;

namespace JalbeTix.Forms
{
    /// <summary>
    /// Общие настройки программы. Окно открывается модально из конструктора; OK сохраняет
    /// настройки, Отмена оставляет их прежними.
    /// </summary>
    public class GlobaSettingsForm : Form
    {
        private Label repeatNumLabel;
        private Label delayUpLabel;
        private Label defaultDelayLabel;
        private Label updateUrlLabel;
        private NumericUpDown edtRepeatNum;
        private NumericUpDown edtDelayUp;
        private NumericUpDown edtDefaultDelay;
        private TextBox edtUpdateUrl;
        private Button okButton;
        private Button cancelButton;

        public GlobaSettingsForm(MainForm owner)
        {
            InitializeComponent();
            // Runs after InitializeComponent so the raised Maximum values apply; a stored value
            // outside 0–100 for RepeatNum or outside 0–10000 for the delays throws
            // ArgumentOutOfRangeException.
            edtRepeatNum.Value = Settings.Default.RepeatNum;
            edtDelayUp.Value = Settings.Default.DelayUp;
            edtDefaultDelay.Value = Settings.Default.DefaultDelay;
            edtUpdateUrl.Text = Settings.Default.UpdateUrl;
            ShowDialog(owner);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The controls show no decimals, so the int casts lose nothing.
            Settings.Default.RepeatNum = (int)edtRepeatNum.Value;
            Settings.Default.DelayUp = (int)edtDelayUp.Value;
            Settings.Default.DefaultDelay = (int)edtDefaultDelay.Value;
            Settings.Default.UpdateUrl = edtUpdateUrl.Text;
            Settings.Default.Save();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.repeatNumLabel = new System.Windows.Forms.Label();
            this.delayUpLabel = new System.Windows.Forms.Label();
            this.defaultDelayLabel = new System.Windows.Forms.Label();
            this.updateUrlLabel = new System.Windows.Forms.Label();
            this.edtRepeatNum = new System.Windows.Forms.NumericUpDown();
            this.edtDelayUp = new System.Windows.Forms.NumericUpDown();
            this.edtDefaultDelay = new System.Windows.Forms.NumericUpDown();
            this.edtUpdateUrl = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.edtRepeatNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDelayUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDefaultDelay)).BeginInit();
            this.SuspendLayout();
            // 
            // repeatNumLabel
            // 
            this.repeatNumLabel.Location = new System.Drawing.Point(12, 14);
            this.repeatNumLabel.Name = "repeatNumLabel";
            this.repeatNumLabel.Size = new System.Drawing.Size(180, 20);
            this.repeatNumLabel.Text = "Число повторов команды";
            // 
            // delayUpLabel
            // 
            this.delayUpLabel.Location = new System.Drawing.Point(12, 42);
            this.delayUpLabel.Name = "delayUpLabel";
            this.delayUpLabel.Size = new System.Drawing.Size(180, 20);
            this.delayUpLabel.Text = "Прирост задержки, %";
            // 
            // defaultDelayLabel
            // 
            this.defaultDelayLabel.Location = new System.Drawing.Point(12, 70);
            this.defaultDelayLabel.Name = "defaultDelayLabel";
            this.defaultDelayLabel.Size = new System.Drawing.Size(180, 20);
            this.defaultDelayLabel.Text = "Задержка по умолчанию, мс";
            // 
            // updateUrlLabel
            // 
            this.updateUrlLabel.Location = new System.Drawing.Point(12, 98);
            this.updateUrlLabel.Name = "updateUrlLabel";
            this.updateUrlLabel.Size = new System.Drawing.Size(180, 20);
            this.updateUrlLabel.Text = "Источник обновлений";
            // 
            // edtRepeatNum
            // 
            this.edtRepeatNum.Location = new System.Drawing.Point(200, 12);
            this.edtRepeatNum.Name = "edtRepeatNum";
            this.edtRepeatNum.Size = new System.Drawing.Size(172, 20);
            // 
            // edtDelayUp
            // 
            this.edtDelayUp.Location = new System.Drawing.Point(200, 40);
            this.edtDelayUp.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.edtDelayUp.Name = "edtDelayUp";
            this.edtDelayUp.Size = new System.Drawing.Size(172, 20);
            // 
            // edtDefaultDelay
            // 
            this.edtDefaultDelay.Location = new System.Drawing.Point(200, 68);
            this.edtDefaultDelay.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.edtDefaultDelay.Name = "edtDefaultDelay";
            this.edtDefaultDelay.Size = new System.Drawing.Size(172, 20);
            // 
            // edtUpdateUrl
            // 
            this.edtUpdateUrl.Location = new System.Drawing.Point(200, 96);
            this.edtUpdateUrl.Name = "edtUpdateUrl";
            this.edtUpdateUrl.Size = new System.Drawing.Size(172, 20);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(216, 132);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(297, 132);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Отмена";
            // 
            // GlobaSettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(384, 167);
            this.Controls.Add(this.repeatNumLabel);
            this.Controls.Add(this.delayUpLabel);
            this.Controls.Add(this.defaultDelayLabel);
            this.Controls.Add(this.updateUrlLabel);
            this.Controls.Add(this.edtRepeatNum);
            this.Controls.Add(this.edtDelayUp);
            this.Controls.Add(this.edtDefaultDelay);
            this.Controls.Add(this.edtUpdateUrl);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GlobaSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройка";
            ((System.ComponentModel.ISupportInitialize)(this.edtRepeatNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDelayUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDefaultDelay)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
