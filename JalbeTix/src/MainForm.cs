 /*
  * The main MDI window of an infrared adapter tool. On Load it starts a worker thread that builds
  * a Connector, subscribes StartGadjetsSearch to the static OnAdapterConnected event and runs
  * Init. The event hands each adapter to StartGadjetsSearch, which loads every installed module
  * assembly by reflection, lets its device type Search the adapter and, unless an identical device
  * already has a window, creates that device's child form on the UI thread. Worker threads reach
  * the status lamp and the delta-driven progress bar only through the Status and ChangeProgres
  * delegates passed to Invoke. Toolbar and menu items rerun the adapter or device search and open
  * the modules, settings, help and about windows.
  */
 using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.IO;


using JalbeTix.Forms;
using JalbeTix.Modules;
using JalbeTix.Connector;

namespace JalbeTix
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		public AccessForm Permission = new AccessForm();
		private System.ComponentModel.IContainer components;

		private StatusStrip    mainStatusStrip;
		private ToolStrip      mainToolStrip;
		private MenuStrip      mainMenuStrip;

		private ToolStripButton mainToolAdapterSearch;
		private ToolStripButton mainToolDeviceSearch;

		private ArrayList devicesThreads = new ArrayList();
		private ToolStripProgressBar mainToolProgress;
		private ToolStripStatusLabel mainToolMsgImg;
		private ToolStripStatusLabel mainToolMsgTxt;
		private ToolStripMenuItem файлToolStripMenuItem;
		private ToolStripMenuItem выходToolStripMenuItem;
		private ToolStripMenuItem адаптерToolStripMenuItem;
		private ToolStripMenuItem поискАдаптераToolStripMenuItem;
		private ToolStripMenuItem поискПрибораToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem справкаToolStripMenuItem;
		private ToolStripMenuItem справкаПоItTeToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem оПрограммеToolStripMenuItem;
		private ToolStripMenuItem сервисToolStripMenuItem;
		private ToolStripMenuItem modulesToolStripMenuItem;
		private ToolStripMenuItem settingsToolStripMenuItem;

		/// <summary>
		/// Replaced by a new Connector on every adapter search. The device button reads its Count
		/// and Adapters, and the adapter button closes it before a new search starts.
		/// </summary>
		public Connector.Connector connector;
		public delegate void ChangeStatusDelegate(StatusType img,String text);
		/// <summary>
		/// Set in MainForm_Load before the search thread starts. Worker code passes it to Invoke so
		/// that ChangeStatus runs on the UI thread.
		/// </summary>
		public ChangeStatusDelegate Status;
		public delegate void ChangeProgresBarDelegate(int val);
		public ChangeProgresBarDelegate ChangeProgres;
		/// <summary>
		/// Matches the signature of the device's Init, which AddGadjets queues with BeginInvoke and
		/// this form as owner.
		/// </summary>
		public delegate void AddNewFormDelegate(Form owner);
		
		/// <summary>
		/// Connection (2) and Closed have no lamp of their own and fall through to the green default.
		/// </summary>
		public enum StatusType {Error=0, Cauting, Connection, Message=3, Closed}

		/// <summary>
		/// ModulesManager.ApplyChanges runs before InitializeComponent, so it happens before any
		/// control exists. An ObjectDisposedException from either call is only shown, and
		/// construction still completes.
		/// </summary>
		public MainForm()
		{
			try
			{
				// A missing chart library only produces a warning, and startup continues.
				Assembly.LoadFrom(Application.StartupPath + @"\UltraWinChart.dll");
			}
			catch(FileNotFoundException fne)
			{
				MessageBox.Show(this, "Отсутсвует необходимый файл. Некоторые функции будут не достпны.\n\r"+fne.FileName, "Ошибка",MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			try
			{
				ModulesManager.ApplyChanges();
				InitializeComponent();
			}
			catch(ObjectDisposedException ode)
			{
					MessageBox.Show(ode.Message);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// MDI children are closed before the components are disposed, from the last one,
			// since each Close takes a child out of MdiChildren.
			for(int i=this.MdiChildren.Length-1;i>=0;i--)
			{
				this.MdiChildren[i].Close();
			}

			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
			this.mainToolMsgImg = new System.Windows.Forms.ToolStripStatusLabel();
			this.mainToolMsgTxt = new System.Windows.Forms.ToolStripStatusLabel();
			this.mainToolProgress = new System.Windows.Forms.ToolStripProgressBar();
			this.mainToolStrip = new System.Windows.Forms.ToolStrip();
			this.mainToolAdapterSearch = new System.Windows.Forms.ToolStripButton();
			this.mainToolDeviceSearch = new System.Windows.Forms.ToolStripButton();
			this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.файлToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.выходToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.адаптерToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.поискАдаптераToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.поискПрибораToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.сервисToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.modulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.справкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.справкаПоItTeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.оПрограммеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mainStatusStrip.SuspendLayout();
			this.mainToolStrip.SuspendLayout();
			this.mainMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainStatusStrip
			// 
			this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainToolMsgImg,
            this.mainToolMsgTxt,
            this.mainToolProgress});
			this.mainStatusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.mainStatusStrip.Location = new System.Drawing.Point(0, 485);
			this.mainStatusStrip.Name = "mainStatusStrip";
			this.mainStatusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.mainStatusStrip.Size = new System.Drawing.Size(744, 22);
			this.mainStatusStrip.SizingGrip = false;
			this.mainStatusStrip.TabIndex = 0;
			this.mainStatusStrip.Text = "statusStrip1";
			// 
			// mainToolMsgImg
			// 
			this.mainToolMsgImg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mainToolMsgImg.Image = global::JalbeTix.Properties.Resources.lamp1G_21x21;
			this.mainToolMsgImg.Name = "mainToolMsgImg";
			this.mainToolMsgImg.Size = new System.Drawing.Size(16, 17);
			// 
			// mainToolMsgTxt
			// 
			this.mainToolMsgTxt.Name = "mainToolMsgTxt";
			this.mainToolMsgTxt.Size = new System.Drawing.Size(22, 17);
			this.mainToolMsgTxt.Text = "ОК";
			// 
			// mainToolProgress
			// 
			this.mainToolProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.mainToolProgress.Maximum = 10000;
			this.mainToolProgress.Name = "mainToolProgress";
			this.mainToolProgress.Size = new System.Drawing.Size(100, 16);
			this.mainToolProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// mainToolStrip
			// 
			this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(25, 25);
			this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainToolAdapterSearch,
            this.mainToolDeviceSearch});
			this.mainToolStrip.Location = new System.Drawing.Point(0, 24);
			this.mainToolStrip.Name = "mainToolStrip";
			this.mainToolStrip.Size = new System.Drawing.Size(744, 32);
			this.mainToolStrip.TabIndex = 2;
			// 
			// mainToolAdapterSearch
			// 
			this.mainToolAdapterSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mainToolAdapterSearch.Image = ((System.Drawing.Image)(resources.GetObject("mainToolAdapterSearch.Image")));
			this.mainToolAdapterSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mainToolAdapterSearch.Name = "mainToolAdapterSearch";
			this.mainToolAdapterSearch.Size = new System.Drawing.Size(29, 29);
			this.mainToolAdapterSearch.Text = "Поиск адаптера";
			this.mainToolAdapterSearch.Click += new System.EventHandler(this.mainToolAdapterSearch_Click);
			// 
			// mainToolDeviceSearch
			// 
			this.mainToolDeviceSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mainToolDeviceSearch.Image = ((System.Drawing.Image)(resources.GetObject("mainToolDeviceSearch.Image")));
			this.mainToolDeviceSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mainToolDeviceSearch.Name = "mainToolDeviceSearch";
			this.mainToolDeviceSearch.Size = new System.Drawing.Size(29, 29);
			this.mainToolDeviceSearch.Text = "Поиск устройств";
			this.mainToolDeviceSearch.Click += new System.EventHandler(this.mainToolDeviceSearch_Click);
			// 
			// mainMenuStrip
			// 
			this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.файлToolStripMenuItem,
            this.адаптерToolStripMenuItem,
            this.сервисToolStripMenuItem,
            this.справкаToolStripMenuItem});
			this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.mainMenuStrip.Name = "mainMenuStrip";
			this.mainMenuStrip.Size = new System.Drawing.Size(744, 24);
			this.mainMenuStrip.TabIndex = 3;
			this.mainMenuStrip.Text = "menuStrip1";
			// 
			// файлToolStripMenuItem
			// 
			this.файлToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.выходToolStripMenuItem});
			this.файлToolStripMenuItem.Name = "файлToolStripMenuItem";
			this.файлToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
			this.файлToolStripMenuItem.Text = "Файл";
			// 
			// выходToolStripMenuItem
			// 
			this.выходToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("выходToolStripMenuItem.Image")));
			this.выходToolStripMenuItem.Name = "выходToolStripMenuItem";
			this.выходToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
			this.выходToolStripMenuItem.Text = "Выход";
			this.выходToolStripMenuItem.Click += new System.EventHandler(this.выходToolStripMenuItem_Click);
			// 
			// адаптерToolStripMenuItem
			// 
			this.адаптерToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.поискАдаптераToolStripMenuItem,
            this.поискПрибораToolStripMenuItem,
            this.toolStripSeparator1});
			this.адаптерToolStripMenuItem.Name = "адаптерToolStripMenuItem";
			this.адаптерToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
			this.адаптерToolStripMenuItem.Text = "Адаптер";
			// 
			// поискАдаптераToolStripMenuItem
			// 
			this.поискАдаптераToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("поискАдаптераToolStripMenuItem.Image")));
			this.поискАдаптераToolStripMenuItem.Name = "поискАдаптераToolStripMenuItem";
			this.поискАдаптераToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
			this.поискАдаптераToolStripMenuItem.Text = "Поиск адаптера";
			this.поискАдаптераToolStripMenuItem.Click += new System.EventHandler(this.mainToolAdapterSearch_Click);
			// 
			// поискПрибораToolStripMenuItem
			// 
			this.поискПрибораToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("поискПрибораToolStripMenuItem.Image")));
			this.поискПрибораToolStripMenuItem.Name = "поискПрибораToolStripMenuItem";
			this.поискПрибораToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
			this.поискПрибораToolStripMenuItem.Text = "Поиск прибора";
			this.поискПрибораToolStripMenuItem.Click += new System.EventHandler(this.mainToolDeviceSearch_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(164, 6);
			// 
			// сервисToolStripMenuItem
			// 
			this.сервисToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modulesToolStripMenuItem,
            this.settingsToolStripMenuItem});
			this.сервисToolStripMenuItem.Name = "сервисToolStripMenuItem";
			this.сервисToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
			this.сервисToolStripMenuItem.Text = "Сервис";
			// 
			// modulesToolStripMenuItem
			// 
			this.modulesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("modulesToolStripMenuItem.Image")));
			this.modulesToolStripMenuItem.Name = "modulesToolStripMenuItem";
			this.modulesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.modulesToolStripMenuItem.Text = "Модули";
			this.modulesToolStripMenuItem.Click += new System.EventHandler(this.modulesToolStripMenuItem_Click);
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("settingsToolStripMenuItem.Image")));
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			this.settingsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.settingsToolStripMenuItem.Text = "Настройка";
			this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
			// 
			// справкаToolStripMenuItem
			// 
			this.справкаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.справкаПоItTeToolStripMenuItem,
            this.toolStripSeparator2,
            this.оПрограммеToolStripMenuItem});
			this.справкаToolStripMenuItem.Name = "справкаToolStripMenuItem";
			this.справкаToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
			this.справкаToolStripMenuItem.Text = "Справка";
			// 
			// справкаПоItTeToolStripMenuItem
			// 
			this.справкаПоItTeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("справкаПоItTeToolStripMenuItem.Image")));
			this.справкаПоItTeToolStripMenuItem.Name = "справкаПоItTeToolStripMenuItem";
			this.справкаПоItTeToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.справкаПоItTeToolStripMenuItem.Text = "Справка по ItTecAd";
			this.справкаПоItTeToolStripMenuItem.Click += new System.EventHandler(this.справкаПоItTeToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(181, 6);
			// 
			// оПрограммеToolStripMenuItem
			// 
			this.оПрограммеToolStripMenuItem.Name = "оПрограммеToolStripMenuItem";
			this.оПрограммеToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.оПрограммеToolStripMenuItem.Text = "О программе";
			this.оПрограммеToolStripMenuItem.Click += new System.EventHandler(this.оПрограммеToolStripMenuItem_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.ClientSize = new System.Drawing.Size(744, 507);
			this.Controls.Add(this.mainToolStrip);
			this.Controls.Add(this.mainStatusStrip);
			this.Controls.Add(this.mainMenuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.mainMenuStrip;
			this.Name = "MainForm";
			this.Text = "Ифракрасный Адаптер";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.mainStatusStrip.ResumeLayout(false);
			this.mainStatusStrip.PerformLayout();
			this.mainToolStrip.ResumeLayout(false);
			this.mainToolStrip.PerformLayout();
			this.mainMenuStrip.ResumeLayout(false);
			this.mainMenuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Sets the text first and then picks the lamp image from the enum. A
		/// NullReferenceException during either step aborts the thread that is running this call.
		/// </summary>
		public void ChangeStatus(StatusType img,String text)
		{

			try
			{
				mainToolMsgTxt.Text = text;

				switch(img)
				{
					case StatusType.Error:
						mainToolMsgImg.Image = JalbeTix.Properties.Resources.lamp1R_21x21;
						break;

					case StatusType.Cauting:
						mainToolMsgImg.Image = JalbeTix.Properties.Resources.lamp1Y_21x21;
						break;

					case StatusType.Message:
						{
							mainToolMsgImg.Image = JalbeTix.Properties.Resources.lamp1G_21x21;
							break;
						}
					default:
						mainToolMsgImg.Image = JalbeTix.Properties.Resources.lamp1G_21x21;
						break;
				}
			}
			catch(NullReferenceException)
			{
				 Thread.CurrentThread.Abort();
			}
		}

		/// <summary>
		/// Takes a change to the current value, not an absolute value, which is why callers reset
		/// the bar by passing its negated value.
		/// </summary>
		public void ChangeProgresBar(int val)
		{
			try
			{
				// Each delta is added to the current value and clamped to Minimum..Maximum
				// (Maximum is 10000). For example, 9000 plus 2000 stops at 10000 instead of
				// throwing.
				if(mainToolProgress.Value + val > mainToolProgress.Maximum)
				{
					mainToolProgress.Value = mainToolProgress.Maximum;
					return;
				}

				if(mainToolProgress.Value + val < mainToolProgress.Minimum)
				{
					mainToolProgress.Value = mainToolProgress.Minimum;
					return;
				}

				mainToolProgress.Value += val;
			}
			catch(NullReferenceException)
			{
				Thread.CurrentThread.Abort();
			}
		}

		/// <summary>
		/// Runs on its own thread, not the UI thread. It adds 3000 to the bar, adds 1500 more if
		/// adapters were found, then returns the bar to zero and unsubscribes from the event.
		/// </summary>
		private void StartAdapterSearch()
		{

			
			try
			{

				// The previous connector is not closed here. The adapter button closes it before
				// starting this method again.
				connector = new JalbeTix.Connector.Connector();
				// Subscribed before Init() so that any OnAdapterConnected raised while Init runs
				// reaches StartGadjetsSearch for that adapter.
				Connector.Connector.OnAdapterConnected += new Connector.Connector.EventHandler(StartGadjetsSearch);

				// This runs on a worker thread from Load or the adapter button, so control updates
				// go through Invoke.
				if(this.InvokeRequired)
				{					
					// Invoke waits for the UI thread, so the bar and the status text have already
					// changed before Init runs.
					this.Invoke(ChangeProgres,new object[]{3000});
					this.Invoke(Status,new object[]{StatusType.Cauting,"Поиск адаптеров"});
				}
				else
				{
					ChangeProgresBar(3000);
					ChangeStatus(StatusType.Cauting,"Поиск адаптеров");
				}

				// A positive result counts as adapters found. Zero or less reports none found and
				// adds no progress.
				if(connector.Init() > 0)
				{
					if(this.InvokeRequired)
					{
						
						this.Invoke(ChangeProgres,new object[]{1500});
						this.Invoke(Status,new object[]{StatusType.Message,"Адаптер(ы) найден(ы)"});
					}
					else
					{
						ChangeProgresBar(1500);
						ChangeStatus(StatusType.Message,"Адаптер(ы) найден(ы)");
					}
				}
				else
				{
					if(this.InvokeRequired)
						this.Invoke(Status,new object[]{StatusType.Error,"Адаптер(ы) не найден(ы)"});
					else
						ChangeStatus(StatusType.Error,"Адаптер(ы) не найден(ы)");
				}

				// The bar only takes deltas, so passing minus the current value brings it back to
				// zero. For example, after 3000 and 1500 the value is 4500, and adding -4500
				// leaves 0.
				if(this.InvokeRequired)
					this.Invoke(ChangeProgres,new object[]{mainToolProgress.Value * -1});
				else
					ChangeProgresBar(mainToolProgress.Value * -1);

				// Removing a fresh delegate works because delegates compare equal by target and
				// method. The event is static, so skipping this, here or in the catch below, would
				// fire device searches for every later connector.
				Connector.Connector.OnAdapterConnected -= new Connector.Connector.EventHandler(StartGadjetsSearch);
				// The thread ends by aborting itself. The ThreadAbortException this raises is not
				// caught by the ObjectDisposedException handler below.
				Thread.CurrentThread.Abort();
			}
			catch(ObjectDisposedException)
			{
				// This path also unsubscribes, but it does not reset the bar.
				Connector.Connector.OnAdapterConnected -= new Connector.Connector.EventHandler(StartGadjetsSearch);
				if(this.InvokeRequired)
					this.Invoke(Status,new object[]{StatusType.Error,"Внутреняя ошибка"});
				else
					ChangeStatus(StatusType.Error,"Внутреняя ошибка");
			}
		}

		/// <summary>
		/// ShowDialog blocks the calling thread until the wait message is closed.
		/// </summary>
		private void ShowMsgForm()
		{
			MsgForm mf = new MsgForm("Подождите, идет поиск устройств");
			mf.ShowDialog(this);
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			
			// Both delegates must be set before the thread starts, because the worker invokes
			// them.
			Status = new ChangeStatusDelegate(ChangeStatus);
			ChangeProgres = new ChangeProgresBarDelegate(ChangeProgresBar);
			Thread newThread = new Thread(new ThreadStart(StartAdapterSearch));
			newThread.Start();
			// The collect, wait and collect sequence also frees objects whose finalizers ran
			// during the first pass.
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
		}

		/// <summary>
		/// Called once per installed module. A missing file or a missing type shows an error and
		/// skips that module. Other load failures, or a type that is not an aGadjets, throw to
		/// StartGadjetsSearch.
		/// </summary>
		private void AddGadjets(aIrdaAdapter adapter,String libPath,String name)
		{
			Assembly asm;
			Type gType;

			try
			{
				asm = Assembly.LoadFrom(libPath);
				// Because throwOnError is true, a name that is not in the assembly raises
				// TypeLoadException instead of returning null.
				gType = asm.GetType(name, true);
			}
			catch(FileNotFoundException)
			{
				MessageBox.Show("Не могу загрузить модуль устройства","Ошибка",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			catch(TypeLoadException)
			{
				MessageBox.Show("Модуль устройства не отвечает требованиям или испорчен","Ошибка",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// The module type is created with its parameterless constructor and must derive from
			// aGadjets.
			Gadjets.aGadjets device = (Gadjets.aGadjets)Activator.CreateInstance(gType);

			// Invoke is called without checking InvokeRequired. When the device button calls this
			// on the UI thread, Invoke simply runs the delegate directly.
			this.Invoke(ChangeProgres,new object[]{2000});
			// On a false result the 2000 stays on the bar. StartGadjetsSearch later takes 2000 off
			// once per adapter, so one module with no answer nets to zero.
			if(device.Search(adapter))
			{
				// An open child with the same Name, IDH and IDL means the device already has a
				// window. Every MDI child is cast to BaseForm, so other form types here would
				// throw.
				for(int i=0;i<this.MdiChildren.Length;i++)
				{
					Gadjets.BaseForm bf = (Gadjets.BaseForm)this.MdiChildren[i];
					if(bf.DeviceControl.Name == device.Name
						&& bf.DeviceControl.IDH == device.IDH
						&& bf.DeviceControl.IDL == device.IDL)
					{
						// Undoes the 2000 added above, because no window is created for this
						// device.
						this.Invoke(ChangeProgres,new object[]{-2000});
						return;
					}
				}
					// создае и запускаем вкладку для добавленого устройства
				AddNewFormDelegate addNewForm = new AddNewFormDelegate(device.Init);
				// BeginInvoke makes device.Init build its form on the UI thread without making the
				// search wait for it.
				this.BeginInvoke(addNewForm,new object[]{this});
				if(this.InvokeRequired)
					this.Invoke(Status,new object[]{StatusType.Message,"Найдены устройства"});
				else
					ChangeStatus(StatusType.Message,"Найдены устройства");
				// Forces a collection after each device window is queued.
				GC.Collect();
			}
		}

		/// <summary>
		/// Reached in two ways: from the Connector's event when an adapter connects, and directly
		/// on the UI thread from the device button. The list of installed modules is read fresh on
		/// every call.
		/// </summary>
		private void StartGadjetsSearch(aIrdaAdapter adapter)
		{
			try
			{
				// Обработка каждого подулчюенного модуля
				ModulesManager mm = new ModulesManager();
				mm.GetInstalledModules();

				// Each entry supplies an assembly path and a type name, and the modules are tried
				// in the order the list gives them.
				for(int i=0;i<mm.Installed.Length;i++)
				{
					AddGadjets(adapter,
						mm.Installed[i].FullPath,
						mm.Installed[i].TypeName);
				}
			}
			
			catch(System.InvalidOperationException)
			{
			}
			finally
			{
				// Runs whether the loop finished or stopped early, and removes 2000 from the bar.
				// Clamping keeps the bar at 0 or above, so 1500 minus 2000 becomes 0.
				if(this.InvokeRequired)
					this.Invoke(ChangeProgres,new object[]{-2000});
				else
					ChangeProgresBar(-2000);
			}
		}

		private void mainToolAdapterSearch_Click(object sender, System.EventArgs e)
		{
			// Old device windows are closed first, from the last one, so the duplicate check starts
			// empty for the new connector.
			for(int i=this.MdiChildren.Length-1;i>=0;i--)
			{
				this.MdiChildren[i].Close();
			}

			// Closing the old connector before the new search thread starts keeps two connectors
			// from being open at once.
			this.connector.Close();
			// Passing true makes GetTotalMemory attempt a full collection before it returns.
			System.GC.GetTotalMemory(true);
			System.GC.Collect();
			// The search runs on a fresh thread so the window keeps responding while Init runs.
			Thread newThread = new Thread(new ThreadStart(StartAdapterSearch));
			newThread.Start();
		}

		private void mainToolDeviceSearch_Click(object sender, System.EventArgs e)
		{
			// This runs on the UI thread. The Invoke calls inside run directly, and the window
			// stays busy until every adapter has been searched.
			for(int i=0;i<connector.Count;i++)
			{
				// Each adapter in turn gets the full pass over every installed module.
				StartGadjetsSearch(connector.Adapters[i]);
			}
			GC.Collect();
			System.GC.WaitForPendingFinalizers();
			GC.Collect();
		}

		private void modulesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// The form receives this window and is not stored, so anything it shows depends on its
			// own constructor.
			new ModulesForm(this);
		}

		private void settingsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			new GlobaSettingsForm(this);
		}

		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
		}

		private void выходToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void справкаПоItTeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// The file is checked first so the user gets a clear message instead of a help error.
			if(!File.Exists(Application.StartupPath + @"\Help\JalbeTix.chm"))
			{
				MessageBox.Show(this,"Файл справки не найден.","Ошибка",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// The file was just confirmed to exist, so it is opened as a compiled help file with
			// this form as parent.
			Help.ShowHelp(this,Application.StartupPath + @"\Help\JalbeTix.chm");
		}

		private void оПрограммеToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			AboutForm af = new AboutForm();
			// ShowDialog keeps the main window blocked until the about box is closed.
			af.ShowDialog(this);
		}
	}
}
