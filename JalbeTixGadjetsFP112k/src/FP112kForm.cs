/*
 * Shows and controls one gas detector, identified by its IDH and IDL bytes. Device callbacks
 * arrive through the nested sink and go to OnCommandReceive, which drops packets for other units,
 * fills the measurement labels and chart, and then runs EventImpel.GetEvents. GetEvents raises
 * static events that this form's handlers act on only while receivingForm points at this form. The
 * toolbar and calibration controls send commands through deviceControl, and state changes come
 * back only through later packets. DeviceControl must be set before Load runs, because Load
 * registers the sink and pings the device.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources.Appearance;
using static JalbeTix.MainForm;

#endregion

namespace JalbeTix.Gadjets.FP112k
{
    public class FP112kForm : BaseForm
    {
        /// <summary>
        /// Matches Close(byte), so OnConnectionFail can pass Close to Invoke together with the
        /// packet's command byte.
        /// </summary>
        private delegate void CloseFormDelegate(byte cmd);

        private delegate void DataReceiveDelegate(Packed pack);

        private delegate void NoParamDelegate();

        /// <summary>
        /// Owns the timer, so disposing the container in Dispose also disposes autoUpDateTimer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The latest packet that passed the ID check in OnCommandReceive; it stays null until one
        /// does.
        /// </summary>
        private FP112kPackedParser activePack;
        /// <summary>
        /// The form whose packet EventImpel's static events are raised for; the handlers of the
        /// other open forms leave their own controls as they are.
        /// </summary>
        private static FP112kForm receivingForm;
        internal System.Windows.Forms.ToolStrip topMenu;
        private System.Windows.Forms.ToolStripButton refreshToolStripButton;
        private System.Windows.Forms.ToolStripButton refreshAutoToolStripButton;
        private System.Windows.Forms.ToolStripButton sensorOnToolStripButton;
        private System.Windows.Forms.ToolStripButton sensorOffToolStripButton;
        private System.Windows.Forms.ToolStripButton pumpOnToolStripButton;
        private System.Windows.Forms.ToolStripButton pumpOffToolStripButton;
        private System.Windows.Forms.ToolStripButton soundTestToolStripButton;
        private System.Windows.Forms.ToolStripButton powerOffToolStripButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.UltraWinChart.UltraChart ultraChart1;
        protected System.Windows.Forms.GroupBox groupBox1;
        protected System.Windows.Forms.Label label4;
        protected System.Windows.Forms.Label label6;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.Label lUpit;
        protected System.Windows.Forms.Label lUsensCH_Gnd;
        protected System.Windows.Forms.Label lConcCH;
        protected System.Windows.Forms.GroupBox groupBox3;
        protected System.Windows.Forms.TabControl calibrationTabControl;
        protected System.Windows.Forms.TabPage tabPageMetan;
        protected System.Windows.Forms.Label label25;
        private System.Windows.Forms.LinkLabel bMetanZero;
        protected System.Windows.Forms.Button bSaveGasMetan;
        protected System.Windows.Forms.Button bSaveZeroMetan;
        protected System.Windows.Forms.Label lOverMetan;
        protected System.Windows.Forms.Label lUzeroMetan;
        protected System.Windows.Forms.Label lUgasMetan;
        protected System.Windows.Forms.Label lCalibrConcMetan;
        protected System.Windows.Forms.Label lAlarmMetan;
        protected System.Windows.Forms.Button bSaveConcMetan;
        protected System.Windows.Forms.Button bSaveAlarmMetan;
        protected System.Windows.Forms.Button bSaveOverMetan;
        protected System.Windows.Forms.NumericUpDown edtOverMetan;
        protected System.Windows.Forms.NumericUpDown edtAlarmMetan;
        protected System.Windows.Forms.NumericUpDown edtCalibrConcMetan;
        protected System.Windows.Forms.CheckBox cbMetan;
        protected System.Windows.Forms.TabPage tabPagePropan;
        private System.Windows.Forms.LinkLabel bPropanZero;
        protected System.Windows.Forms.Label label5;
        protected System.Windows.Forms.Button bSaveGasPropan;
        protected System.Windows.Forms.Button bSaveZeroPropan;
        protected System.Windows.Forms.Label lOverPropan;
        protected System.Windows.Forms.Label lUzeroPropan;
        protected System.Windows.Forms.Label lUgasPropan;
        protected System.Windows.Forms.Label lCalibrConcPropan;
        protected System.Windows.Forms.Label lAlarmPropan;
        protected System.Windows.Forms.Button bSaveConcPropan;
        protected System.Windows.Forms.Button bSaveAlarmPropan;
        protected System.Windows.Forms.Button bSaveOverPropan;
        protected System.Windows.Forms.NumericUpDown edtOverPropan;
        protected System.Windows.Forms.NumericUpDown edtAlarmPropan;
        protected System.Windows.Forms.NumericUpDown edtCalibrConcPropan;
        protected System.Windows.Forms.CheckBox cbPropan;
        protected System.Windows.Forms.Label lGas;
        protected System.Windows.Forms.Label label11;
        protected System.Windows.Forms.GroupBox groupBox2;
        protected System.Windows.Forms.Timer autoUpDateTimer;
        /// <summary>
        /// Backs ultraChart1 with one table, "chartData", which has two float columns.
        /// PushDataToDiagram fills only the first of them.
        /// </summary>
        private System.Data.DataSet chartDataset;
        private System.Data.DataTable dataTable1;
        /// <summary>
        /// Despite the field name, this is the column named "sen", the first one in the table.
        /// </summary>
        private System.Data.DataColumn ch_gnd;
        private System.Data.DataColumn co_gnd;
        private System.Windows.Forms.Label lPumpStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// A label used as a multi-line fault list; OnCommandReceive rewrites its text for every
        /// packet.
        /// </summary>
        private System.Windows.Forms.Label listErrors;
        /// <summary>
        /// Assigned only through the DeviceControl property. Load and every command handler use it
        /// without a null check.
        /// </summary>
        private FP112k deviceControl;
        /// <summary>
        /// Kept so FormClosed can pass the same instance to Unadvise that Load passed to Advise.
        /// </summary>
        private FP112kForm.FP112kFormEventsSink eventSink;

        #region Form

        /// <summary>
        /// The EventImpel events are static, so every open form of this type subscribes to the same
        /// nine events. That is why each handler first checks receivingForm. FormClosed removes the
        /// same nine subscriptions.
        /// </summary>
        public FP112kForm()
        {
            InitializeComponent();
            EventImpel.OnChargingMode += EventImpel_OnChargingMode;
            EventImpel.OnGasMethane += EventImpel_OnGasMethane;
            EventImpel.OnGasNoneSelected += EventImpel_OnGasNoneSelected;
            EventImpel.OnGasPropane += EventImpel_OnGasPropane;
            EventImpel.OnPump += EventImpel_OnPump;
            EventImpel.OnSensorOff += EventImpel_OnSensorOff;
            EventImpel.OnSensorOn += EventImpel_OnSensorOn;
            EventImpel.OnThreshold1 += EventImpel_OnThreshold1;
            EventImpel.OnThreshold2 += EventImpel_OnThreshold2;
        }

        /// <summary>
        /// Runs after OnCommandReceive has reset the measurement labels to black, so the red lasts
        /// only until the next packet.
        /// </summary>
        private void EventImpel_OnThreshold2()
        {
            if (receivingForm != this) return;
            lConcCH.ForeColor = Color.Red;
        }

        /// <summary>
        /// Same lifetime as the red in the Threshold2 handler: the next packet's black reset clears
        /// the yellow.
        /// </summary>
        private void EventImpel_OnThreshold1()
        {
            if (receivingForm != this) return;
            lConcCH.ForeColor = Color.Yellow;
        }

        private void EventImpel_OnSensorOn()
        {
        }

        /// <summary>
        /// Replaces the concentration value that OnCommandReceive wrote earlier for the same packet
        /// with an "off" marker.
        /// </summary>
        private void EventImpel_OnSensorOff()
        {
            if (receivingForm != this) return;
            lConcCH.Text = "Выкл.";
            lConcCH.ForeColor = Color.Red;
        }

        /// <summary>
        /// Keeps lPumpStatus in step with the pump flag of each packet; the designer text is only a
        /// starting value.
        /// </summary>
        private void EventImpel_OnPump(bool status)
        {
            if (receivingForm != this) return;
            if (status)
            {
                lPumpStatus.Text = "Включен";
                lPumpStatus.ForeColor = Color.Green;
            }
            else
            {
                lPumpStatus.Text = "Выключен";
                lPumpStatus.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// The first control in groupBox3 is the sample for the current state. If it already
        /// matches, the loop and the toolbar updates are skipped, which avoids repeating them on
        /// every packet.
        /// </summary>
        private void EventImpel_OnChargingMode(bool status)
        {
            if (receivingForm != this) return;
            // Controls[0] is calibrationTabControl, the first control added to groupBox3 in
            // InitializeComponent.
            if (groupBox3.Controls[0].Enabled == status)
                return;

            for (int i = 0; i < groupBox3.Controls.Count; i++)
            {
                groupBox3.Controls[i].Enabled = status;
            }
            // The refresh, auto-refresh and power-off buttons are left out, so they stay usable
            // whatever status is.
            sensorOnToolStripButton.Enabled = sensorOffToolStripButton.Enabled = soundTestToolStripButton.Enabled = pumpOffToolStripButton.Enabled = pumpOnToolStripButton.Enabled = status;
        }

        /// <summary>
        /// This enables or disables every control on a page, except the "Калибровка" checkbox,
        /// which is matched by its text. That box stays enabled so the gas can still be switched,
        /// and its tick mirrors status.
        /// </summary>
        private void TabEnable(TabPage tab, bool status)
        {
            foreach (Control c in tab.Controls)
            {
                // The whole page is set first, and the calibration checkbox is then re-enabled
                // below. The order matters: reversing it would disable the box again.
                c.Enabled = status;

                if (c.Text == "Калибровка")
                {
                    // The cast assumes that only a CheckBox carries this text. On the two pages
                    // that holds for cbMetan and cbPropan.
                    CheckBox cb = (CheckBox)c;

                    cb.Enabled = true;

                    // Both boxes are ThreeState, but this method only ever sets Checked or
                    // Unchecked.
                    if (!status)
                        cb.CheckState = CheckState.Unchecked;
                    else
                        cb.CheckState = CheckState.Checked;
                }
            }
        }

        /// <summary>
        /// Both pages go dark, yet TabEnable leaves their checkboxes enabled and unticked, so the
        /// user can still start calibration for either gas.
        /// </summary>
        private void EventImpel_OnGasNoneSelected()
        {
            if (receivingForm != this) return;
            TabEnable(tabPagePropan, false);
            TabEnable(tabPageMetan, false);
            // The sensor buttons depend on a gas being chosen: they are off here and turned on
            // again by the methane and propane handlers.
            sensorOnToolStripButton.Enabled = sensorOffToolStripButton.Enabled = false;
        }

        /// <summary>
        /// Enables the propane page only, then copies that gas's stored calibration from activePack
        /// into its labels.
        /// </summary>
        private void EventImpel_OnGasPropane()
        {
            if (receivingForm != this) return;
            TabEnable(tabPagePropan, true);
            TabEnable(tabPageMetan, false);
            sensorOnToolStripButton.Enabled = sensorOffToolStripButton.Enabled = true;

            // Voltages are shown with three decimals and concentrations and thresholds with two.
            // For example, a zero of 0.5 shows as "0.500" and a threshold of 0.4 shows as "0.40".
            lUzeroPropan.Text = activePack.Propane.Zero.ToString("f3");
            lUgasPropan.Text = activePack.Propane.Blend.ToString("f3");
            lCalibrConcPropan.Text = activePack.Propane.Conc.ToString("f2");
            lAlarmPropan.Text = activePack.Propane.Threshold1.ToString("f2");
            lOverPropan.Text = activePack.Propane.Threshold2.ToString("f2");
        }

        /// <summary>
        /// Mirrors the propane handler for the methane page, reading activePack.Methane instead.
        /// </summary>
        private void EventImpel_OnGasMethane()
        {
            if (receivingForm != this) return;
            TabEnable(tabPagePropan, false);
            TabEnable(tabPageMetan, true);
            sensorOnToolStripButton.Enabled = sensorOffToolStripButton.Enabled = true;

            lUzeroMetan.Text = activePack.Methane.Zero.ToString("f3");
            lUgasMetan.Text = activePack.Methane.Blend.ToString("f3");
            lCalibrConcMetan.Text = activePack.Methane.Conc.ToString("f2");
            lAlarmMetan.Text = activePack.Methane.Threshold1.ToString("f2");
            lOverMetan.Text = activePack.Methane.Threshold2.ToString("f2");
        }

        /// <summary>
        /// The checkbox has AutoCheck off, so Checked still holds the state from before the click.
        /// An unchecked box sends the chosen gas. A checked box sends None. The box itself is only
        /// updated later, by TabEnable.
        /// </summary>
        private void SelectGas(CheckBox box, FP112kPackedParser.ID_Gas gas)
        {
            // Example: cbMetan is unticked and the user clicks it, so SetGas(Methane) is sent. The
            // box ticks only when a later packet reports methane and OnGasMethane runs TabEnable.
            if(!box.Checked)
                deviceControl.SetGas(gas);
            else
                deviceControl.SetGas(FP112kPackedParser.ID_Gas.None);
        }
        #endregion

        /// <summary>
        /// Disposing components stops and frees the auto-refresh timer along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The two zero links share bAcceptZero_LinkClicked, and the timer's Tick
        /// reuses refreshToolStripButton_Click. The save buttons and sensor buttons start disabled
        /// until packet events enable them. The editors' limits use decimal bits, where 131072
        /// marks a scale of two places, so {255,0,0,131072} is 2.55.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FP112kForm));
            Infragistics.UltraChart.Resources.Appearance.PaintElement paintElement1 = new Infragistics.UltraChart.Resources.Appearance.PaintElement();
            Infragistics.UltraChart.Resources.Appearance.PaintElement paintElement2 = new Infragistics.UltraChart.Resources.Appearance.PaintElement();
            Infragistics.UltraChart.Resources.Appearance.PaintElement paintElement3 = new Infragistics.UltraChart.Resources.Appearance.PaintElement();
            this.topMenu = new System.Windows.Forms.ToolStrip();
            this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.refreshAutoToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.sensorOnToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.sensorOffToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pumpOnToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pumpOffToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.soundTestToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.powerOffToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ultraChart1 = new Infragistics.Win.UltraWinChart.UltraChart();
            this.chartDataset = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.ch_gnd = new System.Data.DataColumn();
            this.co_gnd = new System.Data.DataColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lPumpStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lUpit = new System.Windows.Forms.Label();
            this.lUsensCH_Gnd = new System.Windows.Forms.Label();
            this.lConcCH = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.calibrationTabControl = new System.Windows.Forms.TabControl();
            this.tabPageMetan = new System.Windows.Forms.TabPage();
            this.label25 = new System.Windows.Forms.Label();
            this.bMetanZero = new System.Windows.Forms.LinkLabel();
            this.bSaveGasMetan = new System.Windows.Forms.Button();
            this.bSaveZeroMetan = new System.Windows.Forms.Button();
            this.lOverMetan = new System.Windows.Forms.Label();
            this.lUzeroMetan = new System.Windows.Forms.Label();
            this.lUgasMetan = new System.Windows.Forms.Label();
            this.lCalibrConcMetan = new System.Windows.Forms.Label();
            this.lAlarmMetan = new System.Windows.Forms.Label();
            this.bSaveConcMetan = new System.Windows.Forms.Button();
            this.bSaveAlarmMetan = new System.Windows.Forms.Button();
            this.bSaveOverMetan = new System.Windows.Forms.Button();
            this.edtOverMetan = new System.Windows.Forms.NumericUpDown();
            this.edtAlarmMetan = new System.Windows.Forms.NumericUpDown();
            this.edtCalibrConcMetan = new System.Windows.Forms.NumericUpDown();
            this.cbMetan = new System.Windows.Forms.CheckBox();
            this.tabPagePropan = new System.Windows.Forms.TabPage();
            this.bPropanZero = new System.Windows.Forms.LinkLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.bSaveGasPropan = new System.Windows.Forms.Button();
            this.bSaveZeroPropan = new System.Windows.Forms.Button();
            this.lOverPropan = new System.Windows.Forms.Label();
            this.lUzeroPropan = new System.Windows.Forms.Label();
            this.lUgasPropan = new System.Windows.Forms.Label();
            this.lCalibrConcPropan = new System.Windows.Forms.Label();
            this.lAlarmPropan = new System.Windows.Forms.Label();
            this.bSaveConcPropan = new System.Windows.Forms.Button();
            this.bSaveAlarmPropan = new System.Windows.Forms.Button();
            this.bSaveOverPropan = new System.Windows.Forms.Button();
            this.edtOverPropan = new System.Windows.Forms.NumericUpDown();
            this.edtAlarmPropan = new System.Windows.Forms.NumericUpDown();
            this.edtCalibrConcPropan = new System.Windows.Forms.NumericUpDown();
            this.cbPropan = new System.Windows.Forms.CheckBox();
            this.lGas = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.listErrors = new System.Windows.Forms.Label();
            this.autoUpDateTimer = new System.Windows.Forms.Timer(this.components);
            this.topMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraChart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDataset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.calibrationTabControl.SuspendLayout();
            this.tabPageMetan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtOverMetan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAlarmMetan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCalibrConcMetan)).BeginInit();
            this.tabPagePropan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtOverPropan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAlarmPropan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCalibrConcPropan)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // topMenu
            // 
            this.topMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.topMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripButton,
            this.refreshAutoToolStripButton,
            this.sensorOnToolStripButton,
            this.sensorOffToolStripButton,
            this.pumpOnToolStripButton,
            this.pumpOffToolStripButton,
            this.soundTestToolStripButton,
            this.powerOffToolStripButton});
            this.topMenu.Location = new System.Drawing.Point(0, 0);
            this.topMenu.Name = "topMenu";
            this.topMenu.Size = new System.Drawing.Size(599, 39);
            this.topMenu.TabIndex = 37;
            this.topMenu.Text = "toolStrip1";
            // 
            // refreshToolStripButton
            // 
            this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshToolStripButton.Image")));
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            this.refreshToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.refreshToolStripButton.Text = "Обновить данные";
            this.refreshToolStripButton.Click += new System.EventHandler(this.refreshToolStripButton_Click);
            // 
            // refreshAutoToolStripButton
            // 
            this.refreshAutoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshAutoToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshAutoToolStripButton.Image")));
            this.refreshAutoToolStripButton.Name = "refreshAutoToolStripButton";
            this.refreshAutoToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.refreshAutoToolStripButton.Text = "Автообновление данных";
            this.refreshAutoToolStripButton.Click += new System.EventHandler(this.refreshAutoToolStripButton_Click);
            // 
            // sensorOnToolStripButton
            // 
            this.sensorOnToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sensorOnToolStripButton.Enabled = false;
            this.sensorOnToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("sensorOnToolStripButton.Image")));
            this.sensorOnToolStripButton.Name = "sensorOnToolStripButton";
            this.sensorOnToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.sensorOnToolStripButton.Text = "Включить датчик";
            this.sensorOnToolStripButton.Click += new System.EventHandler(this.sensorOnToolStripButton_Click);
            // 
            // sensorOffToolStripButton
            // 
            this.sensorOffToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sensorOffToolStripButton.Enabled = false;
            this.sensorOffToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("sensorOffToolStripButton.Image")));
            this.sensorOffToolStripButton.Name = "sensorOffToolStripButton";
            this.sensorOffToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.sensorOffToolStripButton.Text = "Выключить датчик";
            this.sensorOffToolStripButton.Click += new System.EventHandler(this.sensorOffToolStripButton_Click);
            // 
            // pumpOnToolStripButton
            // 
            this.pumpOnToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pumpOnToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("pumpOnToolStripButton.Image")));
            this.pumpOnToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pumpOnToolStripButton.Name = "pumpOnToolStripButton";
            this.pumpOnToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.pumpOnToolStripButton.Text = "Включить насос";
            this.pumpOnToolStripButton.Click += new System.EventHandler(this.pumpOnToolStripButton_Click);
            // 
            // pumpOffToolStripButton
            // 
            this.pumpOffToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pumpOffToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("pumpOffToolStripButton.Image")));
            this.pumpOffToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pumpOffToolStripButton.Name = "pumpOffToolStripButton";
            this.pumpOffToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.pumpOffToolStripButton.Text = "Выключить насос";
            this.pumpOffToolStripButton.Click += new System.EventHandler(this.pumpOffToolStripButton_Click);
            // 
            // soundTestToolStripButton
            // 
            this.soundTestToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.soundTestToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("soundTestToolStripButton.Image")));
            this.soundTestToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.soundTestToolStripButton.Name = "soundTestToolStripButton";
            this.soundTestToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.soundTestToolStripButton.Text = "Тест звука";
            this.soundTestToolStripButton.Click += new System.EventHandler(this.soundTestToolStripButton_Click);
            // 
            // powerOffToolStripButton
            // 
            this.powerOffToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.powerOffToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("powerOffToolStripButton.Image")));
            this.powerOffToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.powerOffToolStripButton.Name = "powerOffToolStripButton";
            this.powerOffToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.powerOffToolStripButton.Text = "Выключение прибора";
            this.powerOffToolStripButton.Click += new System.EventHandler(this.powerOffToolStripButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(599, 365);
            this.panel1.TabIndex = 38;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.ultraChart1);
            this.panel2.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel2.Location = new System.Drawing.Point(323, 105);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(269, 253);
            this.panel2.TabIndex = 24;
            // 
            // ultraChart1
            // 
            this.ultraChart1.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.SplineChart;
            this.ultraChart1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraChart1.AutoSize = true;
            this.ultraChart1.Axis.X.Extent = 0;
            this.ultraChart1.Axis.X.Labels.Flip = false;
            this.ultraChart1.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChart1.Axis.X.Labels.ItemFormatString = "";
            this.ultraChart1.Axis.X.Labels.OrientationAngle = 0;
            this.ultraChart1.Axis.X.Labels.SeriesLabels.Flip = false;
            this.ultraChart1.Axis.X.Labels.SeriesLabels.FormatString = "";
            this.ultraChart1.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.ultraChart1.Axis.X.Labels.SeriesLabels.OrientationAngle = 0;
            this.ultraChart1.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.X.LogBase = 2;
            this.ultraChart1.Axis.X.ScrollScale.Height = 10;
            this.ultraChart1.Axis.X.ScrollScale.Visible = false;
            this.ultraChart1.Axis.X.ScrollScale.Width = 15;
            this.ultraChart1.Axis.X.TickmarkInterval = 0;
            this.ultraChart1.Axis.X2.Labels.Flip = false;
            this.ultraChart1.Axis.X2.Labels.ItemFormatString = "";
            this.ultraChart1.Axis.X2.Labels.OrientationAngle = 0;
            this.ultraChart1.Axis.X2.Labels.SeriesLabels.Flip = false;
            this.ultraChart1.Axis.X2.Labels.SeriesLabels.FormatString = "";
            this.ultraChart1.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChart1.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.ultraChart1.Axis.X2.Labels.SeriesLabels.OrientationAngle = 0;
            this.ultraChart1.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.X2.ScrollScale.Height = 10;
            this.ultraChart1.Axis.X2.ScrollScale.Visible = false;
            this.ultraChart1.Axis.X2.ScrollScale.Width = 15;
            this.ultraChart1.Axis.X2.TickmarkInterval = 0;
            this.ultraChart1.Axis.Y.Extent = 35;
            this.ultraChart1.Axis.Y.Labels.Flip = true;
            this.ultraChart1.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.ultraChart1.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:0.##>";
            this.ultraChart1.Axis.Y.Labels.OrientationAngle = 0;
            this.ultraChart1.Axis.Y.Labels.SeriesLabels.Flip = false;
            this.ultraChart1.Axis.Y.Labels.SeriesLabels.FormatString = "";
            this.ultraChart1.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.ultraChart1.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChart1.Axis.Y.Labels.SeriesLabels.OrientationAngle = 0;
            this.ultraChart1.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.Y.LogBase = 2;
            this.ultraChart1.Axis.Y.MinorGridLines.Visible = true;
            this.ultraChart1.Axis.Y.RangeMax = 2.5;
            this.ultraChart1.Axis.Y.RangeType = Infragistics.UltraChart.Shared.Styles.AxisRangeType.Custom;
            this.ultraChart1.Axis.Y.ScrollScale.Height = 10;
            this.ultraChart1.Axis.Y.ScrollScale.Visible = true;
            this.ultraChart1.Axis.Y.ScrollScale.Width = 15;
            this.ultraChart1.Axis.Y.TickmarkInterval = 0;
            this.ultraChart1.Axis.Y2.Labels.Flip = false;
            this.ultraChart1.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChart1.Axis.Y2.Labels.ItemFormatString = "";
            this.ultraChart1.Axis.Y2.Labels.OrientationAngle = 0;
            this.ultraChart1.Axis.Y2.Labels.SeriesLabels.Flip = false;
            this.ultraChart1.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            this.ultraChart1.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChart1.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChart1.Axis.Y2.Labels.SeriesLabels.OrientationAngle = 0;
            this.ultraChart1.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.Y2.ScrollScale.Height = 10;
            this.ultraChart1.Axis.Y2.ScrollScale.Visible = false;
            this.ultraChart1.Axis.Y2.ScrollScale.Width = 15;
            this.ultraChart1.Axis.Y2.TickmarkInterval = 0;
            this.ultraChart1.Axis.Z.Labels.Flip = false;
            this.ultraChart1.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChart1.Axis.Z.Labels.OrientationAngle = 0;
            this.ultraChart1.Axis.Z.Labels.SeriesLabels.Flip = false;
            this.ultraChart1.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChart1.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChart1.Axis.Z.Labels.SeriesLabels.OrientationAngle = 0;
            this.ultraChart1.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.Z.ScrollScale.Height = 10;
            this.ultraChart1.Axis.Z.ScrollScale.Visible = false;
            this.ultraChart1.Axis.Z.ScrollScale.Width = 15;
            this.ultraChart1.Axis.Z.TickmarkInterval = 0;
            this.ultraChart1.Axis.Z2.Labels.Flip = false;
            this.ultraChart1.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChart1.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChart1.Axis.Z2.Labels.OrientationAngle = 0;
            this.ultraChart1.Axis.Z2.Labels.SeriesLabels.Flip = false;
            this.ultraChart1.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChart1.Axis.Z2.Labels.SeriesLabels.OrientationAngle = 0;
            this.ultraChart1.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.Axis.Z2.ScrollScale.Height = 10;
            this.ultraChart1.Axis.Z2.ScrollScale.Visible = false;
            this.ultraChart1.Axis.Z2.ScrollScale.Width = 15;
            this.ultraChart1.Axis.Z2.TickmarkInterval = 0;
            this.ultraChart1.ColorModel.ColorBegin = System.Drawing.Color.RosyBrown;
            this.ultraChart1.ColorModel.ColorEnd = System.Drawing.Color.MediumOrchid;
            this.ultraChart1.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
            paintElement1.Fill = System.Drawing.Color.OliveDrab;
            paintElement1.Stroke = System.Drawing.Color.OliveDrab;
            paintElement2.Fill = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            paintElement2.Stroke = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.ultraChart1.ColorModel.Skin.PEs.AddRange(new Infragistics.UltraChart.Resources.Appearance.PaintElement[] {
            paintElement1,
            paintElement2});
            this.ultraChart1.Data.EmptyStyle.EnableLineStyle = true;
            this.ultraChart1.Data.EmptyStyle.EnablePE = true;
            this.ultraChart1.Data.EmptyStyle.EnablePoint = true;
            this.ultraChart1.Data.EmptyStyle.LineStyle.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dash;
            this.ultraChart1.Data.EmptyStyle.LineStyle.EndStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.Flat;
            this.ultraChart1.Data.EmptyStyle.LineStyle.MidPointAnchors = false;
            this.ultraChart1.Data.EmptyStyle.LineStyle.StartStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.Flat;
            this.ultraChart1.Data.MaxValue = 2.6;
            this.ultraChart1.Data.MinValue = 0;
            this.ultraChart1.Data.SwapRowsAndColumns = true;
            this.ultraChart1.Data.UseMinMax = true;
            this.ultraChart1.DataSource = this.chartDataset;
            this.ultraChart1.EmptyChartText = "";
            this.ultraChart1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraChart1.Location = new System.Drawing.Point(0, 0);
            this.ultraChart1.Name = "ultraChart1";
            this.ultraChart1.Size = new System.Drawing.Size(264, 248);
            this.ultraChart1.SplineChart.HighLightLines = true;
            this.ultraChart1.SplineChart.SplineTension = 0.1F;
            this.ultraChart1.SplineChart.StartStyle = Infragistics.UltraChart.Shared.Styles.LineCapStyle.Custom;
            this.ultraChart1.TabIndex = 23;
            this.ultraChart1.TitleBottom.Text = "www.devicemaker.example";
            this.ultraChart1.TitleBottom.Visible = false;
            this.ultraChart1.TitleLeft.Text = "";
            this.ultraChart1.TitleRight.Text = "";
            this.ultraChart1.TitleTop.Extent = 22;
            this.ultraChart1.TitleTop.FontColor = System.Drawing.Color.MediumBlue;
            this.ultraChart1.TitleTop.HorizontalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChart1.TitleTop.Text = "Напряжение датчика, В";
            this.ultraChart1.Tooltips.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            paintElement3.Fill = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ultraChart1.Tooltips.PE = paintElement3;
            this.ultraChart1.Tooltips.UseControl = false;
            // 
            // chartDataset
            // 
            this.chartDataset.DataSetName = "ChartDataSet";
            this.chartDataset.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.ch_gnd,
            this.co_gnd});
            this.dataTable1.TableName = "chartData";
            // 
            // ch_gnd
            // 
            this.ch_gnd.ColumnName = "sen";
            this.ch_gnd.DataType = typeof(float);
            // 
            // co_gnd
            // 
            this.co_gnd.ColumnName = "gnd";
            this.co_gnd.DataType = typeof(float);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lPumpStatus);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lUpit);
            this.groupBox1.Controls.Add(this.lUsensCH_Gnd);
            this.groupBox1.Controls.Add(this.lConcCH);
            this.groupBox1.Cursor = System.Windows.Forms.Cursors.Default;
            this.groupBox1.Location = new System.Drawing.Point(0, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 89);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Измерения";
            // 
            // lPumpStatus
            // 
            this.lPumpStatus.AutoSize = true;
            this.lPumpStatus.Location = new System.Drawing.Point(195, 43);
            this.lPumpStatus.Name = "lPumpStatus";
            this.lPumpStatus.Size = new System.Drawing.Size(51, 13);
            this.lPumpStatus.TabIndex = 15;
            this.lPumpStatus.Text = "Включен";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(160, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Насос";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(160, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Напряж. питания, В.:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(2, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(125, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Напряж. датч. CxHx, В.:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(124, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Концентрация CxHx, %:";
            // 
            // lUpit
            // 
            this.lUpit.AutoSize = true;
            this.lUpit.Location = new System.Drawing.Point(271, 16);
            this.lUpit.Name = "lUpit";
            this.lUpit.Size = new System.Drawing.Size(13, 13);
            this.lUpit.TabIndex = 6;
            this.lUpit.Text = "0";
            // 
            // lUsensCH_Gnd
            // 
            this.lUsensCH_Gnd.AutoSize = true;
            this.lUsensCH_Gnd.Location = new System.Drawing.Point(129, 43);
            this.lUsensCH_Gnd.Name = "lUsensCH_Gnd";
            this.lUsensCH_Gnd.Size = new System.Drawing.Size(13, 13);
            this.lUsensCH_Gnd.TabIndex = 5;
            this.lUsensCH_Gnd.Text = "0";
            // 
            // lConcCH
            // 
            this.lConcCH.AutoSize = true;
            this.lConcCH.Location = new System.Drawing.Point(129, 16);
            this.lConcCH.Name = "lConcCH";
            this.lConcCH.Size = new System.Drawing.Size(13, 13);
            this.lConcCH.TabIndex = 4;
            this.lConcCH.Text = "0";
            // 
            // groupBox3
            // 
            this.groupBox3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox3.Controls.Add(this.calibrationTabControl);
            this.groupBox3.Controls.Add(this.lGas);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Cursor = System.Windows.Forms.Cursors.Default;
            this.groupBox3.Location = new System.Drawing.Point(0, 99);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(304, 259);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Калибровка";
            // 
            // calibrationTabControl
            // 
            this.calibrationTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.calibrationTabControl.Controls.Add(this.tabPageMetan);
            this.calibrationTabControl.Controls.Add(this.tabPagePropan);
            this.calibrationTabControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.calibrationTabControl.Location = new System.Drawing.Point(7, 33);
            this.calibrationTabControl.Name = "calibrationTabControl";
            this.calibrationTabControl.SelectedIndex = 0;
            this.calibrationTabControl.Size = new System.Drawing.Size(289, 223);
            this.calibrationTabControl.TabIndex = 2;
            // 
            // tabPageMetan
            // 
            this.tabPageMetan.Controls.Add(this.label25);
            this.tabPageMetan.Controls.Add(this.bMetanZero);
            this.tabPageMetan.Controls.Add(this.bSaveGasMetan);
            this.tabPageMetan.Controls.Add(this.bSaveZeroMetan);
            this.tabPageMetan.Controls.Add(this.lOverMetan);
            this.tabPageMetan.Controls.Add(this.lUzeroMetan);
            this.tabPageMetan.Controls.Add(this.lUgasMetan);
            this.tabPageMetan.Controls.Add(this.lCalibrConcMetan);
            this.tabPageMetan.Controls.Add(this.lAlarmMetan);
            this.tabPageMetan.Controls.Add(this.bSaveConcMetan);
            this.tabPageMetan.Controls.Add(this.bSaveAlarmMetan);
            this.tabPageMetan.Controls.Add(this.bSaveOverMetan);
            this.tabPageMetan.Controls.Add(this.edtOverMetan);
            this.tabPageMetan.Controls.Add(this.edtAlarmMetan);
            this.tabPageMetan.Controls.Add(this.edtCalibrConcMetan);
            this.tabPageMetan.Controls.Add(this.cbMetan);
            this.tabPageMetan.Location = new System.Drawing.Point(4, 22);
            this.tabPageMetan.Name = "tabPageMetan";
            this.tabPageMetan.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMetan.Size = new System.Drawing.Size(281, 197);
            this.tabPageMetan.TabIndex = 0;
            this.tabPageMetan.Text = "Метан";
            this.tabPageMetan.UseVisualStyleBackColor = true;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 26);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(129, 117);
            this.label25.TabIndex = 40;
            this.label25.Text = "Напряжение \"0\", В.:\r\n\r\nНапряжение \"газ\", В.:\r\n\r\nКонцентрация газа, %:\r\n\r\nПорог сигн" +
                "ализации, %:\r\n\r\nПорог отключения, %:\r\n";
            // 
            // bMetanZero
            // 
            this.bMetanZero.AutoSize = true;
            this.bMetanZero.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bMetanZero.Location = new System.Drawing.Point(6, 163);
            this.bMetanZero.Name = "bMetanZero";
            this.bMetanZero.Size = new System.Drawing.Size(94, 13);
            this.bMetanZero.TabIndex = 39;
            this.bMetanZero.TabStop = true;
            this.bMetanZero.Text = "Подстроить ноль";
            this.bMetanZero.Click += new System.EventHandler(this.bAcceptZero_LinkClicked);
            // 
            // bSaveGasMetan
            // 
            this.bSaveGasMetan.Enabled = false;
            this.bSaveGasMetan.Image = ((System.Drawing.Image)(resources.GetObject("bSaveGasMetan.Image")));
            this.bSaveGasMetan.Location = new System.Drawing.Point(253, 46);
            this.bSaveGasMetan.Name = "bSaveGasMetan";
            this.bSaveGasMetan.Size = new System.Drawing.Size(24, 24);
            this.bSaveGasMetan.TabIndex = 18;
            this.bSaveGasMetan.UseVisualStyleBackColor = true;
            this.bSaveGasMetan.Click += new System.EventHandler(this.bSaveGasMetan_Click);
            // 
            // bSaveZeroMetan
            // 
            this.bSaveZeroMetan.Enabled = false;
            this.bSaveZeroMetan.Image = ((System.Drawing.Image)(resources.GetObject("bSaveZeroMetan.Image")));
            this.bSaveZeroMetan.Location = new System.Drawing.Point(253, 20);
            this.bSaveZeroMetan.Name = "bSaveZeroMetan";
            this.bSaveZeroMetan.Size = new System.Drawing.Size(24, 24);
            this.bSaveZeroMetan.TabIndex = 17;
            this.bSaveZeroMetan.UseVisualStyleBackColor = true;
            this.bSaveZeroMetan.Click += new System.EventHandler(this.bSaveZeroMetan_Click);
            // 
            // lOverMetan
            // 
            this.lOverMetan.AutoSize = true;
            this.lOverMetan.Location = new System.Drawing.Point(141, 130);
            this.lOverMetan.Name = "lOverMetan";
            this.lOverMetan.Size = new System.Drawing.Size(13, 13);
            this.lOverMetan.TabIndex = 16;
            this.lOverMetan.Text = "0";
            // 
            // lUzeroMetan
            // 
            this.lUzeroMetan.AutoSize = true;
            this.lUzeroMetan.Location = new System.Drawing.Point(141, 26);
            this.lUzeroMetan.Name = "lUzeroMetan";
            this.lUzeroMetan.Size = new System.Drawing.Size(13, 13);
            this.lUzeroMetan.TabIndex = 15;
            this.lUzeroMetan.Text = "0";
            // 
            // lUgasMetan
            // 
            this.lUgasMetan.AutoSize = true;
            this.lUgasMetan.Location = new System.Drawing.Point(141, 52);
            this.lUgasMetan.Name = "lUgasMetan";
            this.lUgasMetan.Size = new System.Drawing.Size(13, 13);
            this.lUgasMetan.TabIndex = 14;
            this.lUgasMetan.Text = "0";
            // 
            // lCalibrConcMetan
            // 
            this.lCalibrConcMetan.AutoSize = true;
            this.lCalibrConcMetan.Location = new System.Drawing.Point(141, 78);
            this.lCalibrConcMetan.Name = "lCalibrConcMetan";
            this.lCalibrConcMetan.Size = new System.Drawing.Size(13, 13);
            this.lCalibrConcMetan.TabIndex = 13;
            this.lCalibrConcMetan.Text = "0";
            // 
            // lAlarmMetan
            // 
            this.lAlarmMetan.AutoSize = true;
            this.lAlarmMetan.Location = new System.Drawing.Point(141, 104);
            this.lAlarmMetan.Name = "lAlarmMetan";
            this.lAlarmMetan.Size = new System.Drawing.Size(13, 13);
            this.lAlarmMetan.TabIndex = 12;
            this.lAlarmMetan.Text = "0";
            // 
            // bSaveConcMetan
            // 
            this.bSaveConcMetan.Enabled = false;
            this.bSaveConcMetan.Image = ((System.Drawing.Image)(resources.GetObject("bSaveConcMetan.Image")));
            this.bSaveConcMetan.Location = new System.Drawing.Point(253, 74);
            this.bSaveConcMetan.Name = "bSaveConcMetan";
            this.bSaveConcMetan.Size = new System.Drawing.Size(24, 24);
            this.bSaveConcMetan.TabIndex = 11;
            this.bSaveConcMetan.UseVisualStyleBackColor = true;
            this.bSaveConcMetan.Click += new System.EventHandler(this.bSaveConcMetan_Click);
            // 
            // bSaveAlarmMetan
            // 
            this.bSaveAlarmMetan.Enabled = false;
            this.bSaveAlarmMetan.Image = ((System.Drawing.Image)(resources.GetObject("bSaveAlarmMetan.Image")));
            this.bSaveAlarmMetan.Location = new System.Drawing.Point(253, 100);
            this.bSaveAlarmMetan.Name = "bSaveAlarmMetan";
            this.bSaveAlarmMetan.Size = new System.Drawing.Size(24, 24);
            this.bSaveAlarmMetan.TabIndex = 10;
            this.bSaveAlarmMetan.UseVisualStyleBackColor = true;
            this.bSaveAlarmMetan.Click += new System.EventHandler(this.bSaveAlarmMetan_Click);
            // 
            // bSaveOverMetan
            // 
            this.bSaveOverMetan.Enabled = false;
            this.bSaveOverMetan.Image = ((System.Drawing.Image)(resources.GetObject("bSaveOverMetan.Image")));
            this.bSaveOverMetan.Location = new System.Drawing.Point(253, 126);
            this.bSaveOverMetan.Name = "bSaveOverMetan";
            this.bSaveOverMetan.Size = new System.Drawing.Size(24, 24);
            this.bSaveOverMetan.TabIndex = 9;
            this.bSaveOverMetan.UseVisualStyleBackColor = true;
            this.bSaveOverMetan.Click += new System.EventHandler(this.bSaveOverMetan_Click);
            // 
            // edtOverMetan
            // 
            this.edtOverMetan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edtOverMetan.DecimalPlaces = 2;
            this.edtOverMetan.Increment = new decimal(new int[] {
            2,
            0,
            0,
            131072});
            this.edtOverMetan.Location = new System.Drawing.Point(191, 128);
            this.edtOverMetan.Maximum = new decimal(new int[] {
            510,
            0,
            0,
            131072});
            this.edtOverMetan.Name = "edtOverMetan";
            this.edtOverMetan.Size = new System.Drawing.Size(56, 20);
            this.edtOverMetan.TabIndex = 8;
            this.edtOverMetan.Value = new decimal(new int[] {
            500,
            0,
            0,
            131072});
            // 
            // edtAlarmMetan
            // 
            this.edtAlarmMetan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edtAlarmMetan.DecimalPlaces = 2;
            this.edtAlarmMetan.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.edtAlarmMetan.Location = new System.Drawing.Point(191, 102);
            this.edtAlarmMetan.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            131072});
            this.edtAlarmMetan.Name = "edtAlarmMetan";
            this.edtAlarmMetan.Size = new System.Drawing.Size(56, 20);
            this.edtAlarmMetan.TabIndex = 7;
            this.edtAlarmMetan.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // edtCalibrConcMetan
            // 
            this.edtCalibrConcMetan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edtCalibrConcMetan.DecimalPlaces = 2;
            this.edtCalibrConcMetan.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.edtCalibrConcMetan.Location = new System.Drawing.Point(191, 76);
            this.edtCalibrConcMetan.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            131072});
            this.edtCalibrConcMetan.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.edtCalibrConcMetan.Name = "edtCalibrConcMetan";
            this.edtCalibrConcMetan.Size = new System.Drawing.Size(56, 20);
            this.edtCalibrConcMetan.TabIndex = 6;
            this.edtCalibrConcMetan.Value = new decimal(new int[] {
            245,
            0,
            0,
            131072});
            // 
            // cbMetan
            // 
            this.cbMetan.AutoCheck = false;
            this.cbMetan.AutoSize = true;
            this.cbMetan.Location = new System.Drawing.Point(6, 6);
            this.cbMetan.Name = "cbMetan";
            this.cbMetan.Size = new System.Drawing.Size(87, 17);
            this.cbMetan.TabIndex = 0;
            this.cbMetan.Text = "Калибровка";
            this.cbMetan.ThreeState = true;
            this.cbMetan.UseVisualStyleBackColor = true;
            this.cbMetan.Click += new System.EventHandler(this.cbMetan_Click);
            // 
            // tabPagePropan
            // 
            this.tabPagePropan.Controls.Add(this.bPropanZero);
            this.tabPagePropan.Controls.Add(this.label5);
            this.tabPagePropan.Controls.Add(this.bSaveGasPropan);
            this.tabPagePropan.Controls.Add(this.bSaveZeroPropan);
            this.tabPagePropan.Controls.Add(this.lOverPropan);
            this.tabPagePropan.Controls.Add(this.lUzeroPropan);
            this.tabPagePropan.Controls.Add(this.lUgasPropan);
            this.tabPagePropan.Controls.Add(this.lCalibrConcPropan);
            this.tabPagePropan.Controls.Add(this.lAlarmPropan);
            this.tabPagePropan.Controls.Add(this.bSaveConcPropan);
            this.tabPagePropan.Controls.Add(this.bSaveAlarmPropan);
            this.tabPagePropan.Controls.Add(this.bSaveOverPropan);
            this.tabPagePropan.Controls.Add(this.edtOverPropan);
            this.tabPagePropan.Controls.Add(this.edtAlarmPropan);
            this.tabPagePropan.Controls.Add(this.edtCalibrConcPropan);
            this.tabPagePropan.Controls.Add(this.cbPropan);
            this.tabPagePropan.Location = new System.Drawing.Point(4, 22);
            this.tabPagePropan.Name = "tabPagePropan";
            this.tabPagePropan.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePropan.Size = new System.Drawing.Size(281, 197);
            this.tabPagePropan.TabIndex = 1;
            this.tabPagePropan.Text = "Пропан";
            this.tabPagePropan.UseVisualStyleBackColor = true;
            // 
            // bPropanZero
            // 
            this.bPropanZero.AutoSize = true;
            this.bPropanZero.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bPropanZero.Location = new System.Drawing.Point(6, 163);
            this.bPropanZero.Name = "bPropanZero";
            this.bPropanZero.Size = new System.Drawing.Size(94, 13);
            this.bPropanZero.TabIndex = 40;
            this.bPropanZero.TabStop = true;
            this.bPropanZero.Text = "Подстроить ноль";
            this.bPropanZero.Click += new System.EventHandler(this.bAcceptZero_LinkClicked);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(129, 117);
            this.label5.TabIndex = 38;
            this.label5.Text = "Напряжение \"0\", В.:\r\n\r\nНапряжение \"газ\", В.:\r\n\r\nКонцентрация газа, %:\r\n\r\nПорог сигн" +
                "ализации, %:\r\n\r\nПорог отключения, %:\r\n";
            // 
            // bSaveGasPropan
            // 
            this.bSaveGasPropan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSaveGasPropan.Enabled = false;
            this.bSaveGasPropan.Image = ((System.Drawing.Image)(resources.GetObject("bSaveGasPropan.Image")));
            this.bSaveGasPropan.Location = new System.Drawing.Point(253, 46);
            this.bSaveGasPropan.Name = "bSaveGasPropan";
            this.bSaveGasPropan.Size = new System.Drawing.Size(24, 24);
            this.bSaveGasPropan.TabIndex = 37;
            this.bSaveGasPropan.UseVisualStyleBackColor = true;
            this.bSaveGasPropan.Click += new System.EventHandler(this.bSaveGasPropan_Click);
            // 
            // bSaveZeroPropan
            // 
            this.bSaveZeroPropan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSaveZeroPropan.Enabled = false;
            this.bSaveZeroPropan.Image = ((System.Drawing.Image)(resources.GetObject("bSaveZeroPropan.Image")));
            this.bSaveZeroPropan.Location = new System.Drawing.Point(253, 20);
            this.bSaveZeroPropan.Name = "bSaveZeroPropan";
            this.bSaveZeroPropan.Size = new System.Drawing.Size(24, 24);
            this.bSaveZeroPropan.TabIndex = 36;
            this.bSaveZeroPropan.UseVisualStyleBackColor = true;
            this.bSaveZeroPropan.Click += new System.EventHandler(this.bSaveZeroPropan_Click);
            // 
            // lOverPropan
            // 
            this.lOverPropan.AutoSize = true;
            this.lOverPropan.Location = new System.Drawing.Point(141, 130);
            this.lOverPropan.Name = "lOverPropan";
            this.lOverPropan.Size = new System.Drawing.Size(13, 13);
            this.lOverPropan.TabIndex = 35;
            this.lOverPropan.Text = "0";
            // 
            // lUzeroPropan
            // 
            this.lUzeroPropan.AutoSize = true;
            this.lUzeroPropan.Location = new System.Drawing.Point(141, 26);
            this.lUzeroPropan.Name = "lUzeroPropan";
            this.lUzeroPropan.Size = new System.Drawing.Size(13, 13);
            this.lUzeroPropan.TabIndex = 34;
            this.lUzeroPropan.Text = "0";
            // 
            // lUgasPropan
            // 
            this.lUgasPropan.AutoSize = true;
            this.lUgasPropan.Location = new System.Drawing.Point(141, 52);
            this.lUgasPropan.Name = "lUgasPropan";
            this.lUgasPropan.Size = new System.Drawing.Size(13, 13);
            this.lUgasPropan.TabIndex = 33;
            this.lUgasPropan.Text = "0";
            // 
            // lCalibrConcPropan
            // 
            this.lCalibrConcPropan.AutoSize = true;
            this.lCalibrConcPropan.Location = new System.Drawing.Point(141, 78);
            this.lCalibrConcPropan.Name = "lCalibrConcPropan";
            this.lCalibrConcPropan.Size = new System.Drawing.Size(13, 13);
            this.lCalibrConcPropan.TabIndex = 32;
            this.lCalibrConcPropan.Text = "0";
            // 
            // lAlarmPropan
            // 
            this.lAlarmPropan.AutoSize = true;
            this.lAlarmPropan.Location = new System.Drawing.Point(141, 104);
            this.lAlarmPropan.Name = "lAlarmPropan";
            this.lAlarmPropan.Size = new System.Drawing.Size(13, 13);
            this.lAlarmPropan.TabIndex = 31;
            this.lAlarmPropan.Text = "0";
            // 
            // bSaveConcPropan
            // 
            this.bSaveConcPropan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSaveConcPropan.Enabled = false;
            this.bSaveConcPropan.Image = ((System.Drawing.Image)(resources.GetObject("bSaveConcPropan.Image")));
            this.bSaveConcPropan.Location = new System.Drawing.Point(253, 74);
            this.bSaveConcPropan.Name = "bSaveConcPropan";
            this.bSaveConcPropan.Size = new System.Drawing.Size(24, 24);
            this.bSaveConcPropan.TabIndex = 30;
            this.bSaveConcPropan.UseVisualStyleBackColor = true;
            this.bSaveConcPropan.Click += new System.EventHandler(this.bSaveConcPropan_Click);
            // 
            // bSaveAlarmPropan
            // 
            this.bSaveAlarmPropan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSaveAlarmPropan.Enabled = false;
            this.bSaveAlarmPropan.Image = ((System.Drawing.Image)(resources.GetObject("bSaveAlarmPropan.Image")));
            this.bSaveAlarmPropan.Location = new System.Drawing.Point(253, 100);
            this.bSaveAlarmPropan.Name = "bSaveAlarmPropan";
            this.bSaveAlarmPropan.Size = new System.Drawing.Size(24, 24);
            this.bSaveAlarmPropan.TabIndex = 29;
            this.bSaveAlarmPropan.UseVisualStyleBackColor = true;
            this.bSaveAlarmPropan.Click += new System.EventHandler(this.bSaveAlarmPropan_Click);
            // 
            // bSaveOverPropan
            // 
            this.bSaveOverPropan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSaveOverPropan.Enabled = false;
            this.bSaveOverPropan.Image = ((System.Drawing.Image)(resources.GetObject("bSaveOverPropan.Image")));
            this.bSaveOverPropan.Location = new System.Drawing.Point(253, 126);
            this.bSaveOverPropan.Name = "bSaveOverPropan";
            this.bSaveOverPropan.Size = new System.Drawing.Size(24, 24);
            this.bSaveOverPropan.TabIndex = 28;
            this.bSaveOverPropan.UseVisualStyleBackColor = true;
            this.bSaveOverPropan.Click += new System.EventHandler(this.bSaveOverPropan_Click);
            // 
            // edtOverPropan
            // 
            this.edtOverPropan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edtOverPropan.DecimalPlaces = 2;
            this.edtOverPropan.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.edtOverPropan.Location = new System.Drawing.Point(191, 128);
            this.edtOverPropan.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            131072});
            this.edtOverPropan.Name = "edtOverPropan";
            this.edtOverPropan.Size = new System.Drawing.Size(56, 20);
            this.edtOverPropan.TabIndex = 27;
            this.edtOverPropan.Value = new decimal(new int[] {
            200,
            0,
            0,
            131072});
            // 
            // edtAlarmPropan
            // 
            this.edtAlarmPropan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edtAlarmPropan.DecimalPlaces = 2;
            this.edtAlarmPropan.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.edtAlarmPropan.Location = new System.Drawing.Point(191, 102);
            this.edtAlarmPropan.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            131072});
            this.edtAlarmPropan.Name = "edtAlarmPropan";
            this.edtAlarmPropan.Size = new System.Drawing.Size(56, 20);
            this.edtAlarmPropan.TabIndex = 26;
            this.edtAlarmPropan.Value = new decimal(new int[] {
            4,
            0,
            0,
            65536});
            // 
            // edtCalibrConcPropan
            // 
            this.edtCalibrConcPropan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.edtCalibrConcPropan.DecimalPlaces = 2;
            this.edtCalibrConcPropan.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.edtCalibrConcPropan.Location = new System.Drawing.Point(191, 76);
            this.edtCalibrConcPropan.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            131072});
            this.edtCalibrConcPropan.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            65536});
            this.edtCalibrConcPropan.Name = "edtCalibrConcPropan";
            this.edtCalibrConcPropan.Size = new System.Drawing.Size(56, 20);
            this.edtCalibrConcPropan.TabIndex = 25;
            this.edtCalibrConcPropan.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // cbPropan
            // 
            this.cbPropan.AutoCheck = false;
            this.cbPropan.AutoSize = true;
            this.cbPropan.Location = new System.Drawing.Point(6, 6);
            this.cbPropan.Name = "cbPropan";
            this.cbPropan.Size = new System.Drawing.Size(87, 17);
            this.cbPropan.TabIndex = 19;
            this.cbPropan.Text = "Калибровка";
            this.cbPropan.ThreeState = true;
            this.cbPropan.UseVisualStyleBackColor = true;
            this.cbPropan.Click += new System.EventHandler(this.cbPropan_Click);
            // 
            // lGas
            // 
            this.lGas.AutoSize = true;
            this.lGas.Location = new System.Drawing.Point(99, 17);
            this.lGas.Name = "lGas";
            this.lGas.Size = new System.Drawing.Size(62, 13);
            this.lGas.TabIndex = 1;
            this.lGas.Text = "Не выбран";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(4, 17);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(89, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Выбранный газ:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Cursor = System.Windows.Forms.Cursors.Default;
            this.groupBox2.Location = new System.Drawing.Point(323, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(272, 89);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Диагностика";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.listErrors);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 16);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(266, 70);
            this.panel3.TabIndex = 0;
            // 
            // listErrors
            // 
            this.listErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listErrors.ForeColor = System.Drawing.Color.Red;
            this.listErrors.Location = new System.Drawing.Point(0, 0);
            this.listErrors.Name = "listErrors";
            this.listErrors.Size = new System.Drawing.Size(266, 70);
            this.listErrors.TabIndex = 1;
            // 
            // autoUpDateTimer
            // 
            this.autoUpDateTimer.Interval = 1000;
            this.autoUpDateTimer.Tick += new System.EventHandler(this.refreshToolStripButton_Click);
            // 
            // FP112kForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(599, 404);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.topMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FP112kForm";
            this.Text = "ФП 11.2К";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FP112kForm_FormClosed);
            this.Load += new System.EventHandler(this.FP112kForm_Load);
            this.topMenu.ResumeLayout(false);
            this.topMenu.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraChart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDataset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.calibrationTabControl.ResumeLayout(false);
            this.tabPageMetan.ResumeLayout(false);
            this.tabPageMetan.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtOverMetan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAlarmMetan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCalibrConcMetan)).EndInit();
            this.tabPagePropan.ResumeLayout(false);
            this.tabPagePropan.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtOverPropan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAlarmPropan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCalibrConcPropan)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void FP112kForm_Load(object sender, EventArgs e)
        {
            eventSink = new FP112kFormEventsSink(this);
            // The sink is registered before the first Ping, so the reply to that Ping can reach
            // OnCommandReceive.
            deviceControl.Advise(eventSink);
            // Fills the chart with 25 blank slots before any packet arrives, so new samples scroll
            // in from the left.
            ZeroDataSet();
            // The shown number is IDH*256 + IDL, the two ID bytes read as one 16-bit value. For
            // example, IDH 1 and IDL 44 gives 300. The same formula is used in the status texts.
            Text = deviceControl.Name + " " + Convert.ToString(deviceControl.IDH * 256 + deviceControl.IDL);
            // Asks the device for a packet. The reply comes back through the sink's OnDataReceive
            // into OnCommandReceive.
            deviceControl.Ping();
        }

        /// <summary>
        /// The setter casts to FP112k, so assigning any other non-null aGadjets type throws
        /// InvalidCastException.
        /// </summary>
        public override aGadjets DeviceControl
        {
            get { return this.deviceControl; }
            set { this.deviceControl = (FP112k) value; }
        }

        /// <summary>
        /// Handles one decoded packet. Packets whose header bytes 3 and 4 differ from this device's
        /// IDH and IDL are dropped, so a shared link carrying several detectors only updates the
        /// form for its own unit.
        /// </summary>
        public void OnCommandReceive(FP112kPackedParser pack)
        {
            if (pack.Headline.Data[3] != deviceControl.IDH ||
                pack.Headline.Data[4] != deviceControl.IDL)
                return;

            // The packet is kept so the gas-selection handlers can fill the calibration labels
            // from it. Those handlers read activePack without a null check, so they depend on a
            // packet having arrived first.
            activePack = pack;
            // Concentration and supply voltage use two decimals, and the sensor voltage uses
            // three, matching the calibration labels.
            lConcCH.Text = pack.CH_Conc.ToString("f2");
            lUsensCH_Gnd.Text = pack.CH_Gnd.ToString("f3");
            lUpit.Text = pack.P_Sen.ToString("f2");
            // The chart plots the same sensor voltage that lUsensCH_Gnd shows, with the newest
            // point added first.
            PushDataToDiagram(pack.CH_Gnd);

            // Refreshes the connection status on every accepted packet, so the main window keeps
            // showing this unit as connected.
            MainFormControl.Status(StatusType.Connection, deviceControl.Name + " # " +
                                                          Convert.ToString(deviceControl.IDH*256 + deviceControl.IDL));
            // This resets every measurement label to black, including any yellow or red set by a
            // threshold handler. EventImpel then recolours from this packet's state, so the colour
            // reflects only the latest packet.
            for (int i = 0; i < groupBox1.Controls.Count; i++)
            {
                groupBox1.Controls[i].ForeColor = Color.Black;
            }

            // Any Gas value other than Methane or Propane, including None, shows the "not
            // selected" text.
            switch (pack.Gas)
            {
                case FP112kPackedParser.ID_Gas.None:
                    lGas.Text = "Не выбран";
                    break;
                case FP112kPackedParser.ID_Gas.Methane:
                    lGas.Text = "Метан";
                    break;
                case FP112kPackedParser.ID_Gas.Propane:
                    lGas.Text = "Пропан";
                    break;
                default:
                    lGas.Text = "Не выбран";
                    break;
            }

            // The event handlers were subscribed on EventImpel in the constructor, so GetEvents
            // can change this form's labels and enabled states as well as filling Messages.
            EventImpel data = new EventImpel();
            // The field is static, so it keeps pointing at this form after GetEvents returns,
            // until another form receives a packet.
            receivingForm = this;
            data.GetEvents(pack);

            // The fault text is rebuilt from scratch for each packet, and an empty message list
            // clears it.
            listErrors.Text = "";

            for (int i = 0; i < data.Messages.Count; i++)
            {
                // Each message is followed by "\n\r", so the label lists one fault per line.
                listErrors.Text += data.Messages[i] + "\n\r";
            }
        }

        #region miscelenious

        #region rework diagram

        /// <summary>
        /// Only data[0] is stored, so a row holds one value in its first column and other arguments
        /// are ignored. The newest sample goes in at index 0.
        /// </summary>
        private void PushDataToDiagram(params double[] data)
        {
            // NewRow gives a row with both table columns. The one-element ItemArray below fills
            // only "sen" and leaves "gnd" empty.
            System.Data.DataRow dr = chartDataset.Tables[0].NewRow();

            dr.ItemArray = new object[] {data[0]};

            // Inserting at 0 rather than appending puts the newest sample first in the table.
            chartDataset.Tables[0].Rows.InsertAt(dr, 0);

            // This keeps the chart at 25 points. One insert makes 26 rows, and the oldest at index
            // 25 is marked deleted before rebinding.
            if (25 < chartDataset.Tables[0].Rows.Count)
            {
                chartDataset.Tables[0].Rows[25].Delete();
            }
            // Rebinding makes the chart redraw from the changed table; without it the new point
            // would not show.
            ultraChart1.DataBind();
        }

        /// <summary>
        /// This fills the table with 25 empty rows so the chart starts at full width. The
        /// dash-style empty data settings draw these rows until real samples push them out.
        /// </summary>
        private void ZeroDataSet()
        {
            // Clearing first makes the method safe to call again: the table always ends with
            // exactly 25 rows.
            chartDataset.Tables[0].Rows.Clear();

            for (int i = 0; i < 25; i++)
            {
                // A one-element null array leaves both columns of each placeholder row empty.
                chartDataset.Tables[0].Rows.Add(new object[1]);
            }
        }

        #endregion

        #endregion

        #region toolstrip events

        /// <summary>
        /// Each command adds to the base form's progress bar before the call and subtracts the same
        /// amount after it. Paired values must match, or the bar drifts. Longer commands use larger
        /// amounts: Beep 3000, sensor and calibration 1500, others 500.
        /// </summary>
        private void refreshToolStripButton_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(500);
            deviceControl.Ping();
            base.ChangeProgresBar(-500);
        }

        /// <summary>
        /// Each click toggles the timer on or off. The timer's Tick is wired to
        /// refreshToolStripButton_Click and pings once a second.
        /// </summary>
        private void refreshAutoToolStripButton_Click(object sender, EventArgs e)
        {
            autoUpDateTimer.Enabled = !autoUpDateTimer.Enabled;
        }

        private void pumpOnToolStripButton_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(500);
            deviceControl.Pump(true);
            base.ChangeProgresBar(-500);
        }

        private void pumpOffToolStripButton_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(500);
            deviceControl.Pump(false);
            base.ChangeProgresBar(-500);
        }

        private void soundTestToolStripButton_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(3000);
            deviceControl.Beep();
            base.ChangeProgresBar(-3000);
        }

        /// <summary>
        /// The power-off command is sent before the connection is closed, and the form is closed
        /// after that.
        /// </summary>
        private void powerOffToolStripButton_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(500);
            deviceControl.Off();
            base.ChangeProgresBar(-500);
            deviceControl.CloseConnection();
            Close();
        }

        private void sensorOnToolStripButton_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            deviceControl.TermocatalicSensor(true);
            base.ChangeProgresBar(-1500);
        }

        private void sensorOffToolStripButton_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            deviceControl.TermocatalicSensor(false);
            base.ChangeProgresBar(-1500);
        }

        #endregion

        #region tabControlsEvents

        #region metan

        private void cbMetan_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            // The box is passed along so SelectGas can read its pre-click state and choose between
            // Methane and None.
            SelectGas(cbMetan, FP112kPackedParser.ID_Gas.Methane);
            base.ChangeProgresBar(-1500);
        }

        private void cbPropan_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            SelectGas(cbPropan, FP112kPackedParser.ID_Gas.Propane);
            base.ChangeProgresBar(-1500);
        }

        private void bSaveZeroMetan_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            // SaveAir and SaveGas take no gas argument, so the methane and propane buttons make
            // identical calls. TabEnable keeps only one page's buttons enabled at a time.
            deviceControl.SaveAir();
            base.ChangeProgresBar(-1500);
        }

        private void bSaveGasMetan_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            deviceControl.SaveGas();
            base.ChangeProgresBar(-1500);
        }

        private void bSaveConcMetan_Click(object sender, EventArgs e)
        {
            // This uses the methane editor. Its value is limited to 0.5–2.55 with two decimal
            // places, so only values in that range reach SetConcetrat.
            base.ChangeProgresBar(1500);
            deviceControl.SetConcetrat(Convert.ToDouble(edtCalibrConcMetan.Value));
            base.ChangeProgresBar(-1500);
        }

        private void bSaveAlarmMetan_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            // The methane alarm editor allows 0–2.55 in steps of 0.01, and the cut-off editor
            // allows 0–5.10 in steps of 0.02.
            deviceControl.SetThreshold1(Convert.ToDouble(edtAlarmMetan.Value));
            base.ChangeProgresBar(-1500);
        }

        private void bSaveOverMetan_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            deviceControl.SetThreshold2(Convert.ToDouble(edtOverMetan.Value));
            base.ChangeProgresBar(-1500);
        }

        #endregion

        #region propane

        private void bSaveZeroPropan_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            deviceControl.SaveAir();
            base.ChangeProgresBar(-1500);
        }

        private void bSaveGasPropan_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            deviceControl.SaveGas();
            base.ChangeProgresBar(-1500);
        }

        private void bSaveConcPropan_Click(object sender, EventArgs e)
        {
            // This uses the propane editor. Its value is limited to 0.4–2.55 with two decimal
            // places.
            base.ChangeProgresBar(1500);
            deviceControl.SetConcetrat(Convert.ToDouble(edtCalibrConcPropan.Value));
            base.ChangeProgresBar(-1500);
        }

        private void bSaveAlarmPropan_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            // Both propane threshold editors allow 0–2.00 in steps of 0.01, which is tighter than
            // the methane ranges.
            deviceControl.SetThreshold1(Convert.ToDouble(edtAlarmPropan.Value));
            base.ChangeProgresBar(-1500);
        }

        private void bSaveOverPropan_Click(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            deviceControl.SetThreshold2(Convert.ToDouble(edtOverPropan.Value));
            base.ChangeProgresBar(-1500);
        }

        /// <summary>
        /// Wired to both the methane and the propane "adjust zero" links, so it sends the same
        /// AcceptZero call for either page.
        /// </summary>
        private void bAcceptZero_LinkClicked(object sender, EventArgs e)
        {
            base.ChangeProgresBar(1500);
            deviceControl.AcceptZero();
            base.ChangeProgresBar(-1500);
        }

        #endregion

        #endregion

        /// <summary>
        /// A zero cmd only updates the status text. Any other value asks the user, and the
        /// connection and form are closed only on Yes.
        /// </summary>
        public void Close(byte cmd)
        {
            // The status message is posted for every cmd value, including zero, before the dialog
            // is considered.
            MainFormControl.Status(StatusType.Closed, "Потеряна связь с " + deviceControl.Name + " # " + Convert.ToString(deviceControl.IDH*256 + deviceControl.IDL));

            // The && short-circuits, so a zero cmd never shows the dialog and leaves the
            // connection and form open.
            if ((cmd != 0 &&
                 MessageBox.Show(this, "Связь с устройством потеряна.\n\rЗакрыть?", "Ошибка",
                                 MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                deviceControl.CloseConnection();
                // This is the parameterless Form.Close, which raises FormClosed and so unregisters
                // the sink and handlers.
                Close();
            }
        }

        /// <summary>
        /// This unregisters the sink and the static EventImpel handlers so the device stops
        /// calling into a closed form.
        /// </summary>
        private void FP112kForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            deviceControl.Unadvise(eventSink);
            EventImpel.OnChargingMode -= EventImpel_OnChargingMode;
            EventImpel.OnGasMethane -= EventImpel_OnGasMethane;
            EventImpel.OnGasNoneSelected -= EventImpel_OnGasNoneSelected;
            EventImpel.OnGasPropane -= EventImpel_OnGasPropane;
            EventImpel.OnPump -= EventImpel_OnPump;
            EventImpel.OnSensorOff -= EventImpel_OnSensorOff;
            EventImpel.OnSensorOn -= EventImpel_OnSensorOn;
            EventImpel.OnThreshold1 -= EventImpel_OnThreshold1;
            EventImpel.OnThreshold2 -= EventImpel_OnThreshold2;
        }

        /// <summary>
        /// Adapts the device's callback interface to this form: it forwards connection failures and
        /// data packets, and reports the device's ID and type.
        /// </summary>
        private class FP112kFormEventsSink : iGadjetsEvents
        {
            /// <summary>
            /// Set once in the constructor; every member reads the form's deviceControl through it.
            /// </summary>
            private FP112kForm form;

            public FP112kFormEventsSink(FP112kForm form)
            {
                this.form = form;
            }

            /// <summary>
            /// The close code is byte 5 of the failing packet, its command byte. When called off the UI thread, the
            /// form is marshalled with Invoke before touching controls.
            /// </summary>
            public void OnConnectionFail(Packed pack)
            {
                if (form.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has run Close, and passes the command byte
                    // as its argument.
                    form.Invoke(new FP112kForm.CloseFormDelegate(form.Close), pack.Data[5]);
                }
                else
                {
                    form.Close(pack.Data[5]);
                }
            }

            /// <summary>
            /// Unlike OnConnectionFail, this does not marshal to the UI thread, so it must be
            /// called on the form's thread.
            /// </summary>
            public void OnDataReceive(Packed pack)
            {
                // Wraps the raw packet in an FP112kPackedParser before handing it over, so
                // OnCommandReceive sees decoded fields.
                form.OnCommandReceive(new FP112kPackedParser(pack));
            }

            /// <summary>
            /// IdH, IdL and Type read from deviceControl on every access, so they always reflect
            /// the device currently assigned to the form.
            /// </summary>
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
