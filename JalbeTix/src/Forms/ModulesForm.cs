/*
 * Lists installed and available modules from one ModulesManager in two single-select views; the
 * constructor fills them and then blocks in ShowDialog until the window closes. Install and remove
 * act on the Module kept in the selected row's Tag, and both lists are reloaded afterwards.
 */
using System;
using System.Windows.Forms;
using JalbeTix.Modules;

namespace JalbeTix.Forms
{
    /// <summary>
    /// Установленные и доступные модули приборов. Окно открывается модально из конструктора.
    /// </summary>
    public class ModulesForm : Form
    {
        private ModulesManager mm = new ModulesManager();
        private ListView installedList;
        private ListView avalibleList;
        private Label installedLabel;
        private Label avalibleLabel;
        private Button installButton;
        private Button removeButton;
        private Button closeButton;

        public ModulesForm(MainForm owner)
        {
            InitializeComponent();
            FillLists();
            ShowDialog(owner);
        }

        private void FillLists()
        {
            // Both Get calls refresh the manager's arrays and must run before Installed and
            // Avalible are read.
            mm.GetInstalledModules();
            mm.GetAvalibleModules();
            FillList(installedList, mm.Installed);
            FillList(avalibleList, mm.Avalible);
        }

        private static void FillList(ListView list, Module[] modules)
        {
            // Clearing first keeps a reload from doubling the rows; the three subitems follow the
            // Модуль, Версия, Описание columns.
            list.Items.Clear();
            foreach (Module m in modules)
            {
                ListViewItem item = new ListViewItem(new string[] { m.Name, m.Version, m.Description });
                item.Tag = m;
                list.Items.Add(item);
            }
        }

        private void installButton_Click(object sender, EventArgs e)
        {
            // With no row selected nothing happens; MultiSelect is off, so index 0 is the only
            // selection.
            if (avalibleList.SelectedItems.Count == 0)
                return;
            if (!mm.InstallModule((Module)avalibleList.SelectedItems[0].Tag))
            {
                MessageBox.Show(this, "Не удалось установить модуль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The lists are reloaded only when installation succeeded.
            MessageBox.Show(this, "Модуль будет установлен при следующем запуске программы", "Модули", MessageBoxButtons.OK, MessageBoxIcon.Information);
            FillLists();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            if (installedList.SelectedItems.Count == 0)
                return;
            mm.RemoveModule((Module)installedList.SelectedItems[0].Tag);
            FillLists();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.installedLabel = new System.Windows.Forms.Label();
            this.installedList = new System.Windows.Forms.ListView();
            this.avalibleLabel = new System.Windows.Forms.Label();
            this.avalibleList = new System.Windows.Forms.ListView();
            this.installButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // installedLabel
            // 
            this.installedLabel.Location = new System.Drawing.Point(12, 9);
            this.installedLabel.Name = "installedLabel";
            this.installedLabel.Size = new System.Drawing.Size(300, 16);
            this.installedLabel.Text = "Установленные модули";
            // 
            // installedList
            // 
            this.installedList.Columns.Add("Модуль", 160);
            this.installedList.Columns.Add("Версия", 70);
            this.installedList.Columns.Add("Описание", 200);
            this.installedList.FullRowSelect = true;
            this.installedList.HideSelection = false;
            this.installedList.Location = new System.Drawing.Point(12, 28);
            this.installedList.MultiSelect = false;
            this.installedList.Name = "installedList";
            this.installedList.Size = new System.Drawing.Size(460, 120);
            this.installedList.View = System.Windows.Forms.View.Details;
            // 
            // avalibleLabel
            // 
            this.avalibleLabel.Location = new System.Drawing.Point(12, 157);
            this.avalibleLabel.Name = "avalibleLabel";
            this.avalibleLabel.Size = new System.Drawing.Size(300, 16);
            this.avalibleLabel.Text = "Доступные модули";
            // 
            // avalibleList
            // 
            this.avalibleList.Columns.Add("Модуль", 160);
            this.avalibleList.Columns.Add("Версия", 70);
            this.avalibleList.Columns.Add("Описание", 200);
            this.avalibleList.FullRowSelect = true;
            this.avalibleList.HideSelection = false;
            this.avalibleList.Location = new System.Drawing.Point(12, 176);
            this.avalibleList.MultiSelect = false;
            this.avalibleList.Name = "avalibleList";
            this.avalibleList.Size = new System.Drawing.Size(460, 120);
            this.avalibleList.View = System.Windows.Forms.View.Details;
            // 
            // installButton
            // 
            this.installButton.Location = new System.Drawing.Point(12, 308);
            this.installButton.Name = "installButton";
            this.installButton.Size = new System.Drawing.Size(100, 23);
            this.installButton.Text = "Установить";
            this.installButton.Click += new System.EventHandler(this.installButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(118, 308);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(100, 23);
            this.removeButton.Text = "Удалить";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(372, 308);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(100, 23);
            this.closeButton.Text = "Закрыть";
            // 
            // ModulesForm
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(484, 343);
            this.Controls.Add(this.installedLabel);
            this.Controls.Add(this.installedList);
            this.Controls.Add(this.avalibleLabel);
            this.Controls.Add(this.avalibleList);
            this.Controls.Add(this.installButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModulesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Модули";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
