/*
 * Runs the FP112k device window against a Sim device numbered 301 behind a COM adapter.
 * Fp112kProgram starts the program and finds the window once per test class, so the tests in a
 * class share one window and whatever gas or state earlier tests left. Controls are read and set
 * on the UI thread through OnUi, and private fields are reached through RunningProgram.Field.
 * Receive feeds a hand-built status packet straight to OnCommandReceive to drive the charging and
 * threshold display. The power-off and two-device cases get their own fixture or program, so their
 * state does not leak into these tests.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace JalbeTix.Tests
{
    /// <summary>
    /// The program with a COM adapter stand-in and ФП 11.2К in front of it; the device search
    /// opens the window.
    /// </summary>
    public sealed class Fp112kProgram : DeviceProgram
    {
        public Fp112kProgram() : base(new Sim("com", Sim.FreeTtyUsb(), "fp112k", 301), "FP112k", "lUpit", "0")
        {
        }

        /// <summary>
        /// Ticks the calibration box of the gas (methane or propane) unless it is already chosen.
        /// </summary>
        public void SelectGas(string gas)
        {
            // Clicks only when lGas shows another gas. The window is shared by the class, so the
            // wanted gas may already be chosen.
            if (Program.Text(Window, "lGas") != gas)
                Program.ClickAndWait(Window, gas == "Метан" ? "cbMetan" : "cbPropan");
            Assert.Equal(gas, Program.Text(Window, "lGas"));
        }
    }

    public class Fp112kWindowTests : IClassFixture<Fp112kProgram>
    {
        /// <summary>
        /// This is the same instance for every test in the class, so the tests must not rely on
        /// running in a set order.
        /// </summary>
        private readonly Fp112kProgram p;

        public Fp112kWindowTests(Fp112kProgram p)
        {
            this.p = p;
        }

        [Fact]
        public void Refresh_fills_the_readings_the_chart_and_the_gas()
        {
            // The DataSet is fetched once. Its first table is read again after each refresh.
            DataTable chart = ((DataSet)RunningProgram.Field(p.Window, "chartDataset")).Tables[0];
            p.Program.ClickAndWait(p.Window, "refreshToolStripButton");
            // ToString("f2") uses the current culture, as the label is expected to, so the decimal
            // separator matches.
            Assert.Equal(4.10.ToString("f2"), p.Program.Text(p.Window, "lUpit"));
            Assert.Equal("ФП 11.2К # 301", p.Program.StatusText);
            p.Program.OnUi(() =>
            {
                double volts = double.Parse(((Control)RunningProgram.Field(p.Window, "lUsensCH_Gnd")).Text);
                Assert.InRange(volts, 0.05, 2.6);
                // Row 0 holds the reading shown in lUsensCH_Gnd, compared to 3 decimal places, and
                // the table keeps 25 rows.
                Assert.Equal(volts, Convert.ToDouble(chart.Rows[0][0]), 3);
                Assert.Equal(25, chart.Rows.Count);
            });

            // Auto-refresh pings once a second and moves the chart.
            p.Program.ClickAndWait(p.Window, "refreshAutoToolStripButton");
            // Takes the current value of row 0 and waits up to 10 for the timer to change it. The
            // second click must leave autoUpDateTimer disabled.
            object first = p.Program.OnUi(() => chart.Rows[0][0]);
            p.Program.WaitFor(() => !chart.Rows[0][0].Equals(first), 10);
            p.Program.ClickAndWait(p.Window, "refreshAutoToolStripButton");
            Assert.False(p.Program.OnUi(() => ((Timer)RunningProgram.Field(p.Window, "autoUpDateTimer")).Enabled));
        }

        [Fact]
        public void Pump_and_sensor_buttons_change_what_it_shows()
        {
            p.Program.ClickAndWait(p.Window, "pumpOffToolStripButton");
            Assert.Equal("Выключен", p.Program.Text(p.Window, "lPumpStatus"));
            p.Program.ClickAndWait(p.Window, "pumpOnToolStripButton");
            Assert.Equal("Включен", p.Program.Text(p.Window, "lPumpStatus"));

            // Methane is chosen first, whatever gas earlier tests left, before the sensor buttons
            // are tried.
            p.SelectGas("Метан");
            p.Program.ClickAndWait(p.Window, "sensorOffToolStripButton");
            Assert.Equal("Выкл.", p.Program.Text(p.Window, "lConcCH"));
            p.Program.ClickAndWait(p.Window, "sensorOnToolStripButton");
            Assert.NotEqual("Выкл.", p.Program.Text(p.Window, "lConcCH"));
            // The device answers the sound test with its status.
            Assert.Equal(4.10.ToString("f2"), p.ClickAndRead("soundTestToolStripButton", "lUpit"));
        }

        [Fact]
        public void Choosing_a_gas_enables_its_tab_and_calibration_reaches_the_device()
        {
            p.SelectGas("Пропан");
            // Only the chosen gas's save button is enabled, and the propane concentration reads
            // 1.00 at the start.
            Assert.True(p.Program.OnUi(() => ((Control)RunningProgram.Field(p.Window, "bSaveAlarmPropan")).Enabled));
            Assert.False(p.Program.OnUi(() => ((Control)RunningProgram.Field(p.Window, "bSaveAlarmMetan")).Enabled));
            Assert.Equal(1.00.ToString("f2"), p.Program.Text(p.Window, "lCalibrConcPropan"));

            p.SelectGas("Метан");
            Assert.True(p.Program.OnUi(() => ((Control)RunningProgram.Field(p.Window, "bSaveAlarmMetan")).Enabled));
            // NumericUpDown.Value is a decimal, hence the m suffix.
            p.Program.OnUi(() => ((NumericUpDown)RunningProgram.Field(p.Window, "edtAlarmMetan")).Value = 1.25m);
            p.Program.ClickAndWait(p.Window, "bSaveAlarmMetan");
            Assert.Equal(1.25.ToString("f2"), p.Program.Text(p.Window, "lAlarmMetan"));
            p.Program.OnUi(() => ((NumericUpDown)RunningProgram.Field(p.Window, "edtCalibrConcMetan")).Value = 2.2m);
            p.Program.ClickAndWait(p.Window, "bSaveConcMetan");
            Assert.Equal(2.20.ToString("f2"), p.Program.Text(p.Window, "lCalibrConcMetan"));
            p.Program.ClickAndWait(p.Window, "bSaveZeroMetan");
            string zero = p.Program.Text(p.Window, "lUzeroMetan");
            // Saving the zero takes the current sensor voltage, so lUzeroMetan then equals
            // lUsensCH_Gnd and differs from 0.400.
            Assert.NotEqual(0.4.ToString("f3"), zero);
            Assert.Equal(zero, p.Program.Text(p.Window, "lUsensCH_Gnd"));
        }

        /// <summary>
        /// A status of ФП 11.2К # 301 with the given gas and flags, the rest zero.
        /// </summary>
        private void Receive(byte gas, byte flags)
        {
            // Each half gets its own trailing XOR from AddXor before the halves are joined. The
            // body is 29 zero bytes except the gas at index 1 and the flags at index 2.
            Packed pack = new Packed(new byte[] { 0x0D, 0x0A, 0x12, 0x01, 0x2D });
            pack.AddXor();
            Packed body = new Packed(new byte[29]);
            body.Data[1] = gas;
            body.Data[2] = flags;
            body.AddXor();
            Packed reply = pack.Concatenate(body);
            // The parser is looked up by name in the window's assembly and built from the joined
            // reply, then handed to OnCommandReceive on the UI thread, the same way a received
            // packet would arrive.
            Type parser = p.Window.GetType().Assembly.GetType("JalbeTix.Gadjets.FP112k.FP112kPackedParser");
            object parsed = Activator.CreateInstance(parser, reply);
            p.Program.OnUi(() => p.Window.GetType().GetMethod("OnCommandReceive").Invoke(p.Window, new[] { parsed }));
        }

        [Fact]
        public void Charging_locks_the_controls_and_thresholds_colour_the_concentration()
        {
            Control calibration = (Control)RunningProgram.Field(p.Window, "groupBox3");
            // Flags 0x01 | 0x02 | 0x04 lock the calibration group and the pump button and list the
            // charging message.
            Receive(1, 0x01 | 0x02 | 0x04);
            Assert.False(p.Program.OnUi(() => calibration.Controls[0].Enabled));
            Assert.False(p.Program.OnUi(() => ((ToolStripItem)RunningProgram.Field(p.Window, "pumpOnToolStripButton")).Enabled));
            Assert.Contains("Идет заряд аккумулятора", p.Program.Text(p.Window, "listErrors"));

            // Replacing 0x04 with 0x08 unlocks the controls, turns the concentration yellow and
            // lists threshold 1. Adding 0x10 turns it red.
            Receive(1, 0x01 | 0x02 | 0x08);
            Assert.True(p.Program.OnUi(() => calibration.Controls[0].Enabled));
            Assert.Equal(Color.Yellow, p.Program.OnUi(() => ((Control)RunningProgram.Field(p.Window, "lConcCH")).ForeColor));
            Assert.Contains("Превышен порог 1", p.Program.Text(p.Window, "listErrors"));

            Receive(1, 0x01 | 0x02 | 0x08 | 0x10);
            Assert.Equal(Color.Red, p.Program.OnUi(() => ((Control)RunningProgram.Field(p.Window, "lConcCH")).ForeColor));

            // With only 0x01 | 0x02 the colour is back to black and the error list is empty.
            Receive(1, 0x01 | 0x02);
            Assert.Equal(Color.Black, p.Program.OnUi(() => ((Control)RunningProgram.Field(p.Window, "lConcCH")).ForeColor));
            Assert.Equal("", p.Program.Text(p.Window, "listErrors"));
        }
    }

    public class Fp112kOffTests : IClassFixture<Fp112kProgram>
    {
        /// <summary>
        /// A separate class gets its own fixture, so the device switched off here does not affect
        /// Fp112kWindowTests.
        /// </summary>
        private readonly Fp112kProgram p;

        public Fp112kOffTests(Fp112kProgram p)
        {
            this.p = p;
        }

        [Fact]
        public void After_power_off_a_failed_ping_only_reports_and_a_failed_command_asks()
        {
            // The device is switched off behind the window's back, which stays open.
            object device = RunningProgram.Field(p.Window, "deviceControl");
            // Off is called through reflection on the window's device object, on the UI thread.
            p.Program.OnUi(() => device.GetType().GetMethod("Off").Invoke(device, null));

            p.Program.ClickAndWait(p.Window, "refreshToolStripButton");
            Assert.Equal("Потеряна связь с ФП 11.2К # 301", p.Program.StatusText);
            // A failed refresh only changes the status text and raises no message box.
            Assert.False(p.Program.AnswerMessageBox());

            // Click returns before the handler does, because the handler waits on the message box.
            // Answering it lets EndInvoke return, and the window stays open.
            IAsyncResult click = p.Program.Click(p.Window, "pumpOffToolStripButton");
            Assert.True(p.Program.AnswerMessageBox());
            p.Program.Form.EndInvoke(click);
            Assert.Same(p.Window, p.Program.Child("FP112k"));

            // Выключение прибора closes the window whatever the answer.
            click = p.Program.Click(p.Window, "powerOffToolStripButton");
            Assert.True(p.Program.AnswerMessageBox());
            p.Program.Form.EndInvoke(click);
            Assert.Null(p.Program.Child("FP112k"));
        }
    }

    /// <summary>
    /// This class builds its own program with two devices, 301 and 302, because it closes every
    /// window.
    /// </summary>
    public class Fp112kPairTests
    {
        [Fact]
        public void Each_window_follows_its_own_device_and_adapter_search_closes_them_all()
        {
            using (new Sim("com", Sim.FreeTtyUsb(), "fp112k", 301))
            using (new Sim("usb", "COM4", "fp112k", 302))
            using (RunningProgram program = new RunningProgram())
            {
                // Waits for two FP112k windows, then for each one's lUpit to leave its starting
                // "0".
                program.WaitForDeviceWindow("FP112k", 2);
                Form[] windows = program.OnUi(() => program.Form.MdiChildren);
                foreach (Form w in windows)
                    program.WaitFor(() => program.Text(w, "lUpit") != "0");

                // Methane chosen on one device leaves the other window's methane tab disabled.
                program.ClickAndWait(windows[1], "cbMetan");
                Assert.Equal("Метан", program.Text(windows[1], "lGas"));
                Assert.Equal("Не выбран", program.Text(windows[0], "lGas"));
                Assert.False(program.OnUi(() => ((Control)RunningProgram.Field(windows[0], "bSaveAlarmMetan")).Enabled));

                // Поиск адаптера closes every old window before it searches again.
                program.ClickAndWait(program.Form, "mainToolAdapterSearch");
                // Both old windows are disposed before the new search opens two windows again.
                Assert.True(program.OnUi(() => windows[0].IsDisposed && windows[1].IsDisposed));
                program.WaitForDeviceWindow("FP112k", 2);
            }
        }
    }
}
