/*
 * Shows and controls one FP33 device in an MDI child window: status and diagnostics, toolbar
 * commands, gas choice, calibration values and archive reading. The device object must be given
 * through DeviceControl before the form loads, since Load advises an FP33FormEventsSink to it,
 * hooks FP33's static archive events and pings it. Replies come back through the sink to
 * OnCommandReceive, and connection failures go to Close(byte), marshalled onto the UI thread when
 * needed. FormClosed removes every subscription made in the constructor and in Load.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using static JalbeTix.MainForm;

namespace JalbeTix.Gadjets.FP33
{
    /// <summary>
    /// Окно ФП33: состояние и диагностика, команды, выбор газа, калибровка и чтение архива
    /// </summary>
    public class FP33Form : BaseForm
    {
        /// <summary>
        /// Matches Close(byte) so a failure reported on another thread can be invoked on the form's
        /// thread.
        /// </summary>
        private delegate void CloseFormDelegate(byte cmd);

        internal System.Windows.Forms.ToolStrip topMenu;
        private System.Windows.Forms.ToolStripButton refreshToolStripButton;
        private System.Windows.Forms.ToolStripButton pumpOnToolStripButton;
        private System.Windows.Forms.ToolStripButton pumpOffToolStripButton;
        private System.Windows.Forms.ToolStripButton sensorOnToolStripButton;
        private System.Windows.Forms.ToolStripButton sensorOffToolStripButton;
        private System.Windows.Forms.ToolStripButton signalsOnToolStripButton;
        private System.Windows.Forms.ToolStripButton signalsOffToolStripButton;
        private System.Windows.Forms.ToolStripButton soundTestToolStripButton;
        private System.Windows.Forms.ToolStripButton timeToolStripButton;
        private System.Windows.Forms.ToolStripButton powerOffToolStripButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lGas;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lPumpStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lSensorStatus;
        private System.Windows.Forms.ListBox listMessages;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cbGas;
        private System.Windows.Forms.Button bSetGas;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.NumericUpDown edtValue;
        private System.Windows.Forms.NumericUpDown edtOxyValue;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Button bReadArchive;
        private System.Windows.Forms.ListBox listArchive;
        private System.Windows.Forms.Label lArchiveStatus;
        private System.Windows.Forms.Button bSaveAlarm;
        private System.Windows.Forms.Button bSaveOver;
        private System.Windows.Forms.Button bSaveConc;
        private System.Windows.Forms.Button bSaveOxyConc;
        private System.Windows.Forms.Button bSaveAir;
        private System.Windows.Forms.Button bSaveGas;
        private System.Windows.Forms.Button bAcceptZero;
        /// <summary>
        /// Set through DeviceControl and null until then; Load, DeviceTitle and every button
        /// handler use it.
        /// </summary>
        private FP33 deviceControl;
        /// <summary>
        /// Kept so FormClosed unadvises the same sink instance that Load advised.
        /// </summary>
        private FP33Form.FP33FormEventsSink eventSink;

        #region Form

        /// <summary>
        /// EventImpel handlers are attached here and removed in FormClosed; the gas list starts on
        /// item 0 and the archive range on the last 24 hours.
        /// </summary>
        public FP33Form()
        {
            InitializeComponent();
            EventImpel.OnPumpOff += EventImpel_OnPumpOff;
            EventImpel.OnSysFlagsChOff += EventImpel_OnSysFlagsChOff;
            cbGas.SelectedIndex = 0;
            dtpFrom.Value = DateTime.Now.AddDays(-1);
            dtpTo.Value = DateTime.Now;
        }

        /// <summary>
        /// The setter casts, so any device object that is not an FP33 throws InvalidCastException.
        /// </summary>
        public override aGadjets DeviceControl
        {
            get { return this.deviceControl; }
            set { this.deviceControl = (FP33)value; }
        }

        private string DeviceTitle
        {
            // The number joins the two ID bytes high first: IDH 1 and IDL 44 give 1*256+44 = 300,
            // shown after the name as " # 300".
            get { return deviceControl.Name + " # " + Convert.ToString(deviceControl.IDH * 256 + deviceControl.IDL); }
        }

        /// <summary>
        /// The sink and static handlers are attached before Ping, so the reply to the first ping
        /// can reach this form.
        /// </summary>
        private void FP33Form_Load(object sender, EventArgs e)
        {
            eventSink = new FP33FormEventsSink(this);
            deviceControl.Advise(eventSink);
            // These events are static, so they reach every open FP33Form, not just the one reading
            // the archive.
            FP33.OnDataReceive += FP33_OnDataReceive;
            FP33.OnDataStorageFinish += FP33_OnDataStorageFinish;
            Text = DeviceTitle;
            deviceControl.Ping();
        }

        /// <summary>
        /// The static handlers are removed, so the device stops calling into a closed form.
        /// </summary>
        private void FP33Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            deviceControl.Unadvise(eventSink);
            FP33.OnDataReceive -= FP33_OnDataReceive;
            FP33.OnDataStorageFinish -= FP33_OnDataStorageFinish;
            EventImpel.OnPumpOff -= EventImpel_OnPumpOff;
            EventImpel.OnSysFlagsChOff -= EventImpel_OnSysFlagsChOff;
        }

        private void EventImpel_OnPumpOff()
        {
            lPumpStatus.Text = "Выключен";
            lPumpStatus.ForeColor = Color.Red;
        }

        private void EventImpel_OnSysFlagsChOff()
        {
            lSensorStatus.Text = "Выкл.";
            lSensorStatus.ForeColor = Color.Red;
        }

        /// <summary>
        /// Shows the gas and the diagnostics of one status reply of this device.
        /// </summary>
        public void OnCommandReceive(FP33PackedParser pack)
        {
            // Replies whose ID bytes 3 and 4 differ from this device's are ignored, leaving the
            // display unchanged.
            if (pack.Headline.Data[3] != deviceControl.IDH ||
                pack.Headline.Data[4] != deviceControl.IDL)
                return;

            MainFormControl.Status(StatusType.Connection, DeviceTitle);
            // A gas index past the end of the list falls back to item 0: with five items, index 7
            // shows «Не выбран».
            lGas.Text = "Газ: " + cbGas.Items[(int)pack.Gas < cbGas.Items.Count ? (int)pack.Gas : 0];
            // Both are shown as on; EventImpel turns them off from this packet's flags.
            lPumpStatus.Text = "Включен";
            lPumpStatus.ForeColor = Color.Green;
            lSensorStatus.Text = "Вкл.";
            lSensorStatus.ForeColor = Color.Green;

            // A fresh EventImpel is made per reply; the message list is replaced, not appended to.
            EventImpel data = new EventImpel();
            data.GetEvents(pack);
            listMessages.Items.Clear();
            listMessages.Items.AddRange(data.Messages.ToArray());
        }

        /// <summary>
        /// A zero cmd only updates the status text. Any other value asks the user, and the
        /// connection and form are closed only on Yes.
        /// </summary>
        public void Close(byte cmd)
        {
            // The status line changes on every call, including cmd 0.
            MainFormControl.Status(StatusType.Closed, "Потеряна связь с " + DeviceTitle);

            if ((cmd != 0 &&
                 MessageBox.Show(this, "Связь с устройством потеряна.\n\rЗакрыть?", "Ошибка",
                                 MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                // The parameterless Close is Form.Close, not a recursive call; it raises
                // FormClosed, which unhooks all handlers.
                deviceControl.CloseConnection();
                Close();
            }
        }

        #endregion

        #region archive

        /// <summary>
        /// ar mixes EventData items and Packed measurements, told apart by the as cast. With
        /// startTime 10:00:00, a measurement at index 4 shows 10:00:12, and a stored value of 2150
        /// shows as 21.50 %.
        /// </summary>
        private void FP33_OnDataReceive(ArrayList ar, DateTime startTime)
        {
            for (int i = 0; i < ar.Count; i++)
            {
                EventData ev = ar[i] as EventData;
                // An event whose TestTime is false shows "--" in place of its time.
                if (ev != null)
                    listArchive.Items.Add((ev.TestTime() ? ev.Time.ToString("dd.MM.yyyy HH:mm:ss") : "--") + " " + ev.Description);
                else
                {
                    // A measurement: the CH concentration in hundredths of a percent; each record
                    // before it in the block counts 3 s from startTime, as the session counts them.
                    Packed m = (Packed)ar[i];
                    listArchive.Items.Add(startTime.AddSeconds(3 * i).ToString("dd.MM.yyyy HH:mm:ss") + "  " +
                                          (PicFloat.ToInt16(m.Data[0], m.Data[1]) / 100.0).ToString("f2") + " %");
                }
            }
        }

        private void FP33_OnDataStorageFinish()
        {
            lArchiveStatus.Text = "Чтение архива завершено";
        }

        /// <summary>
        /// The list is cleared first, so each read shows only the new range; the progress bar is
        /// raised by 3000 and lowered by the same 3000, so the two calls must stay paired.
        /// </summary>
        private void bReadArchive_Click(object sender, EventArgs e)
        {
            listArchive.Items.Clear();
            lArchiveStatus.Text = "Идет чтение архива";
            base.ChangeProgresBar(3000);
            // Storage mode is switched on before the session and off once StartDataStorageSession
            // returns.
            deviceControl.DataStorageMode(true);
            deviceControl.StartDataStorageSession(dtpFrom.Value, dtpTo.Value);
            deviceControl.DataStorageMode(false);
            base.ChangeProgresBar(-3000);
        }

        #endregion

        #region toolstrip events

        private void refreshToolStripButton_Click(object sender, EventArgs e)
        {
            deviceControl.Ping();
        }

        private void pumpOnToolStripButton_Click(object sender, EventArgs e)
        {
            deviceControl.Pump(true);
        }

        private void pumpOffToolStripButton_Click(object sender, EventArgs e)
        {
            deviceControl.Pump(false);
        }

        private void sensorOnToolStripButton_Click(object sender, EventArgs e)
        {
            deviceControl.TermocatalicSensor(true);
        }

        private void sensorOffToolStripButton_Click(object sender, EventArgs e)
        {
            deviceControl.TermocatalicSensor(false);
        }

        private void signalsOnToolStripButton_Click(object sender, EventArgs e)
        {
            deviceControl.Signals(true);
        }

        private void signalsOffToolStripButton_Click(object sender, EventArgs e)
        {
            deviceControl.Signals(false);
        }

        private void soundTestToolStripButton_Click(object sender, EventArgs e)
        {
            deviceControl.Beep();
        }

        private void timeToolStripButton_Click(object sender, EventArgs e)
        {
            deviceControl.SynchronizeTime();
        }

        /// <summary>
        /// Off is sent while the connection is still open; only then are the connection and the
        /// form closed.
        /// </summary>
        private void powerOffToolStripButton_Click(object sender, EventArgs e)
        {
            deviceControl.Off();
            deviceControl.CloseConnection();
            Close();
        }

        #endregion

        #region calibration

        /// <summary>
        /// The combo index is cast straight to ID_Gas, so the item order in InitializeComponent
        /// must follow that enum; index 0 is «Не выбран».
        /// </summary>
        private void bSetGas_Click(object sender, EventArgs e)
        {
            deviceControl.SetGas((FP33PackedParser.ID_Gas)cbGas.SelectedIndex);
        }

        /// <summary>
        /// Thresholds and concentration all take edtValue, a whole number from 0 to 65535, since
        /// DecimalPlaces stays at its default of 0.
        /// </summary>
        private void bSaveAlarm_Click(object sender, EventArgs e)
        {
            deviceControl.SetThreshold1(Convert.ToDouble(edtValue.Value));
        }

        private void bSaveOver_Click(object sender, EventArgs e)
        {
            deviceControl.SetThreshold2(Convert.ToDouble(edtValue.Value));
        }

        private void bSaveConc_Click(object sender, EventArgs e)
        {
            deviceControl.SetConcetrat(Convert.ToDouble(edtValue.Value));
        }

        private void bSaveOxyConc_Click(object sender, EventArgs e)
        {
            // The O2 concentration sends both fields: edtValue first, edtOxyValue second.
            deviceControl.SetOxyConcetrat(Convert.ToDouble(edtValue.Value), Convert.ToDouble(edtOxyValue.Value));
        }

        private void bSaveAir_Click(object sender, EventArgs e)
        {
            deviceControl.SaveAir();
        }

        private void bSaveGas_Click(object sender, EventArgs e)
        {
            deviceControl.SaveGas();
        }

        private void bAcceptZero_Click(object sender, EventArgs e)
        {
            deviceControl.AcceptZero();
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds a flowing toolbar above an auto-scrolling panel with four group boxes, and wires
        /// the Load and FormClosed handlers the form depends on.
        /// </summary>
        private void InitializeComponent()
        {
            this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pumpOnToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pumpOffToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.sensorOnToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.sensorOffToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.signalsOnToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.signalsOffToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.soundTestToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.timeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.powerOffToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.lGas = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lPumpStatus = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lSensorStatus = new System.Windows.Forms.Label();
            this.listMessages = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbGas = new System.Windows.Forms.ComboBox();
            this.bSetGas = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.edtValue = new System.Windows.Forms.NumericUpDown();
            this.edtOxyValue = new System.Windows.Forms.NumericUpDown();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.bReadArchive = new System.Windows.Forms.Button();
            this.listArchive = new System.Windows.Forms.ListBox();
            this.lArchiveStatus = new System.Windows.Forms.Label();
            this.bSaveAlarm = new System.Windows.Forms.Button();
            this.bSaveOver = new System.Windows.Forms.Button();
            this.bSaveConc = new System.Windows.Forms.Button();
            this.bSaveOxyConc = new System.Windows.Forms.Button();
            this.bSaveAir = new System.Windows.Forms.Button();
            this.bSaveGas = new System.Windows.Forms.Button();
            this.bAcceptZero = new System.Windows.Forms.Button();
            this.topMenu = new System.Windows.Forms.ToolStrip();
            this.panel1 = new System.Windows.Forms.Panel();
            this.topMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // topMenu
            // 
            this.topMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripButton,
            this.pumpOnToolStripButton,
            this.pumpOffToolStripButton,
            this.sensorOnToolStripButton,
            this.sensorOffToolStripButton,
            this.signalsOnToolStripButton,
            this.signalsOffToolStripButton,
            this.soundTestToolStripButton,
            this.timeToolStripButton,
            this.powerOffToolStripButton});
            this.topMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.topMenu.Name = "topMenu";
            // 
            // refreshToolStripButton
            // 
            this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            this.refreshToolStripButton.Text = "Обновить";
            this.refreshToolStripButton.Click += new System.EventHandler(this.refreshToolStripButton_Click);
            // 
            // pumpOnToolStripButton
            // 
            this.pumpOnToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.pumpOnToolStripButton.Name = "pumpOnToolStripButton";
            this.pumpOnToolStripButton.Text = "Насос вкл.";
            this.pumpOnToolStripButton.Click += new System.EventHandler(this.pumpOnToolStripButton_Click);
            // 
            // pumpOffToolStripButton
            // 
            this.pumpOffToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.pumpOffToolStripButton.Name = "pumpOffToolStripButton";
            this.pumpOffToolStripButton.Text = "Насос выкл.";
            this.pumpOffToolStripButton.Click += new System.EventHandler(this.pumpOffToolStripButton_Click);
            // 
            // sensorOnToolStripButton
            // 
            this.sensorOnToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sensorOnToolStripButton.Name = "sensorOnToolStripButton";
            this.sensorOnToolStripButton.Text = "Датчик вкл.";
            this.sensorOnToolStripButton.Click += new System.EventHandler(this.sensorOnToolStripButton_Click);
            // 
            // sensorOffToolStripButton
            // 
            this.sensorOffToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sensorOffToolStripButton.Name = "sensorOffToolStripButton";
            this.sensorOffToolStripButton.Text = "Датчик выкл.";
            this.sensorOffToolStripButton.Click += new System.EventHandler(this.sensorOffToolStripButton_Click);
            // 
            // signalsOnToolStripButton
            // 
            this.signalsOnToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.signalsOnToolStripButton.Name = "signalsOnToolStripButton";
            this.signalsOnToolStripButton.Text = "Сигнализация вкл.";
            this.signalsOnToolStripButton.Click += new System.EventHandler(this.signalsOnToolStripButton_Click);
            // 
            // signalsOffToolStripButton
            // 
            this.signalsOffToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.signalsOffToolStripButton.Name = "signalsOffToolStripButton";
            this.signalsOffToolStripButton.Text = "Сигнализация выкл.";
            this.signalsOffToolStripButton.Click += new System.EventHandler(this.signalsOffToolStripButton_Click);
            // 
            // soundTestToolStripButton
            // 
            this.soundTestToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.soundTestToolStripButton.Name = "soundTestToolStripButton";
            this.soundTestToolStripButton.Text = "Гудок";
            this.soundTestToolStripButton.Click += new System.EventHandler(this.soundTestToolStripButton_Click);
            // 
            // timeToolStripButton
            // 
            this.timeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.timeToolStripButton.Name = "timeToolStripButton";
            this.timeToolStripButton.Text = "Синхр. время";
            this.timeToolStripButton.Click += new System.EventHandler(this.timeToolStripButton_Click);
            // 
            // powerOffToolStripButton
            // 
            this.powerOffToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.powerOffToolStripButton.Name = "powerOffToolStripButton";
            this.powerOffToolStripButton.Text = "Выключение прибора";
            this.powerOffToolStripButton.Click += new System.EventHandler(this.powerOffToolStripButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 200);
            this.groupBox1.Controls.Add(this.lGas);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lPumpStatus);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lSensorStatus);
            this.groupBox1.Controls.Add(this.listMessages);
            this.groupBox1.Text = "Состояние";
            // 
            // lGas
            // 
            this.lGas.Location = new System.Drawing.Point(8, 20);
            this.lGas.Name = "lGas";
            this.lGas.Size = new System.Drawing.Size(284, 18);
            this.lGas.Text = "Газ: -";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 18);
            this.label1.Text = "Насос:";
            // 
            // lPumpStatus
            // 
            this.lPumpStatus.Location = new System.Drawing.Point(58, 40);
            this.lPumpStatus.Name = "lPumpStatus";
            this.lPumpStatus.Size = new System.Drawing.Size(80, 18);
            this.lPumpStatus.Text = "-";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(146, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 18);
            this.label2.Text = "Датчик CH:";
            // 
            // lSensorStatus
            // 
            this.lSensorStatus.Location = new System.Drawing.Point(226, 40);
            this.lSensorStatus.Name = "lSensorStatus";
            this.lSensorStatus.Size = new System.Drawing.Size(66, 18);
            this.lSensorStatus.Text = "-";
            // 
            // listMessages
            // 
            this.listMessages.Location = new System.Drawing.Point(8, 62);
            this.listMessages.Name = "listMessages";
            this.listMessages.Size = new System.Drawing.Size(284, 130);

            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(4, 208);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(300, 56);
            this.groupBox2.Controls.Add(this.cbGas);
            this.groupBox2.Controls.Add(this.bSetGas);
            this.groupBox2.Text = "Измеряемый газ";
            // 
            // cbGas
            // 
            this.cbGas.Location = new System.Drawing.Point(8, 22);
            this.cbGas.Name = "cbGas";
            this.cbGas.Size = new System.Drawing.Size(180, 21);
            this.cbGas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGas.Items.AddRange(new object[] {
            "Не выбран",
            "Метан",
            "Пропан",
            "Кислород",
            "Монооксид углерода"});
            // 
            // bSetGas
            // 
            this.bSetGas.Location = new System.Drawing.Point(196, 21);
            this.bSetGas.Name = "bSetGas";
            this.bSetGas.Size = new System.Drawing.Size(96, 23);
            this.bSetGas.Text = "Выбрать";
            this.bSetGas.Click += new System.EventHandler(this.bSetGas_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(4, 268);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(300, 140);
            this.groupBox3.Controls.Add(this.edtValue);
            this.groupBox3.Controls.Add(this.edtOxyValue);
            this.groupBox3.Controls.Add(this.bSaveAlarm);
            this.groupBox3.Controls.Add(this.bSaveOver);
            this.groupBox3.Controls.Add(this.bSaveConc);
            this.groupBox3.Controls.Add(this.bSaveOxyConc);
            this.groupBox3.Controls.Add(this.bSaveAir);
            this.groupBox3.Controls.Add(this.bSaveGas);
            this.groupBox3.Controls.Add(this.bAcceptZero);
            this.groupBox3.Text = "Калибровка";
            // 
            // edtValue
            // 
            this.edtValue.Location = new System.Drawing.Point(8, 22);
            this.edtValue.Name = "edtValue";
            this.edtValue.Size = new System.Drawing.Size(136, 20);
            this.edtValue.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            // 
            // edtOxyValue
            // 
            this.edtOxyValue.Location = new System.Drawing.Point(156, 22);
            this.edtOxyValue.Name = "edtOxyValue";
            this.edtOxyValue.Size = new System.Drawing.Size(136, 20);
            this.edtOxyValue.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            // 
            // bSaveAlarm
            // 
            this.bSaveAlarm.Location = new System.Drawing.Point(8, 50);
            this.bSaveAlarm.Name = "bSaveAlarm";
            this.bSaveAlarm.Size = new System.Drawing.Size(92, 24);
            this.bSaveAlarm.Text = "Порог 1";
            this.bSaveAlarm.Click += new System.EventHandler(this.bSaveAlarm_Click);
            // 
            // bSaveOver
            // 
            this.bSaveOver.Location = new System.Drawing.Point(104, 50);
            this.bSaveOver.Name = "bSaveOver";
            this.bSaveOver.Size = new System.Drawing.Size(92, 24);
            this.bSaveOver.Text = "Порог 2";
            this.bSaveOver.Click += new System.EventHandler(this.bSaveOver_Click);
            // 
            // bSaveConc
            // 
            this.bSaveConc.Location = new System.Drawing.Point(200, 50);
            this.bSaveConc.Name = "bSaveConc";
            this.bSaveConc.Size = new System.Drawing.Size(92, 24);
            this.bSaveConc.Text = "Концентрация";
            this.bSaveConc.Click += new System.EventHandler(this.bSaveConc_Click);
            // 
            // bSaveOxyConc
            // 
            this.bSaveOxyConc.Location = new System.Drawing.Point(8, 78);
            this.bSaveOxyConc.Name = "bSaveOxyConc";
            this.bSaveOxyConc.Size = new System.Drawing.Size(92, 24);
            this.bSaveOxyConc.Text = "Конц. O2";
            this.bSaveOxyConc.Click += new System.EventHandler(this.bSaveOxyConc_Click);
            // 
            // bSaveAir
            // 
            this.bSaveAir.Location = new System.Drawing.Point(104, 78);
            this.bSaveAir.Name = "bSaveAir";
            this.bSaveAir.Size = new System.Drawing.Size(92, 24);
            this.bSaveAir.Text = "Воздух";
            this.bSaveAir.Click += new System.EventHandler(this.bSaveAir_Click);
            // 
            // bSaveGas
            // 
            this.bSaveGas.Location = new System.Drawing.Point(200, 78);
            this.bSaveGas.Name = "bSaveGas";
            this.bSaveGas.Size = new System.Drawing.Size(92, 24);
            this.bSaveGas.Text = "Смесь";
            this.bSaveGas.Click += new System.EventHandler(this.bSaveGas_Click);
            // 
            // bAcceptZero
            // 
            this.bAcceptZero.Location = new System.Drawing.Point(8, 106);
            this.bAcceptZero.Name = "bAcceptZero";
            this.bAcceptZero.Size = new System.Drawing.Size(92, 24);
            this.bAcceptZero.Text = "Ноль";
            this.bAcceptZero.Click += new System.EventHandler(this.bAcceptZero_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(308, 4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(320, 404);
            this.groupBox4.Controls.Add(this.dtpFrom);
            this.groupBox4.Controls.Add(this.dtpTo);
            this.groupBox4.Controls.Add(this.bReadArchive);
            this.groupBox4.Controls.Add(this.listArchive);
            this.groupBox4.Controls.Add(this.lArchiveStatus);
            this.groupBox4.Text = "Архив";
            // 
            // dtpFrom
            // 
            this.dtpFrom.Location = new System.Drawing.Point(8, 20);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(200, 20);
            this.dtpFrom.CustomFormat = "dd.MM.yyyy HH:mm";
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            // 
            // dtpTo
            // 
            this.dtpTo.Location = new System.Drawing.Point(8, 46);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(200, 20);
            this.dtpTo.CustomFormat = "dd.MM.yyyy HH:mm";
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            // 
            // bReadArchive
            // 
            this.bReadArchive.Location = new System.Drawing.Point(216, 19);
            this.bReadArchive.Name = "bReadArchive";
            this.bReadArchive.Size = new System.Drawing.Size(96, 47);
            this.bReadArchive.Text = "Считать архив";
            this.bReadArchive.Click += new System.EventHandler(this.bReadArchive_Click);
            // 
            // listArchive
            // 
            this.listArchive.Location = new System.Drawing.Point(8, 74);
            this.listArchive.Name = "listArchive";
            this.listArchive.Size = new System.Drawing.Size(304, 300);

            // 
            // lArchiveStatus
            // 
            this.lArchiveStatus.Location = new System.Drawing.Point(8, 378);
            this.lArchiveStatus.Name = "lArchiveStatus";
            this.lArchiveStatus.Size = new System.Drawing.Size(304, 18);

            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            // 
            // FP33Form
            // 
            this.ClientSize = new System.Drawing.Size(632, 470);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.topMenu);
            this.Name = "FP33Form";
            this.Text = "ФП33";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FP33Form_FormClosed);
            this.Load += new System.EventHandler(this.FP33Form_Load);
            this.topMenu.ResumeLayout(false);
            this.topMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Bridges the device's iGadjetsEvents callbacks to this form; its ID and type properties
        /// read the form's current device, so they always match it.
        /// </summary>
        private class FP33FormEventsSink : iGadjetsEvents
        {
            private FP33Form form;

            public FP33FormEventsSink(FP33Form form)
            {
                this.form = form;
            }

            /// <summary>
            /// The close code is the command byte (5) of the failing packet.
            /// </summary>
            public void OnConnectionFail(Packed pack)
            {
                // Invoke waits until Close(byte) has run on the form's thread, where its message
                // box is shown.
                if (form.InvokeRequired)
                    form.Invoke(new FP33Form.CloseFormDelegate(form.Close), pack.Data[5]);
                else
                    form.Close(pack.Data[5]);
            }

            public void OnDataReceive(Packed pack)
            {
                // The raw packet is wrapped in FP33PackedParser; OnCommandReceive then drops
                // replies from other devices.
                form.OnCommandReceive(new FP33PackedParser(pack));
            }

            public byte IdH
            {
                get { return form.deviceControl.IDH; }
            }

            public byte IdL
            {
                get { return form.deviceControl.IDL; }
            }

            public byte Type
            {
                get { return form.deviceControl.Type; }
            }
        }
    }
}
