/*
 * Runs the whole program against a ФП33 served by Sim and drives its window by clicking toolstrip
 * buttons and reading labels and lists. Fp33Program starts the program once for the test class, so
 * the device and window keep their state between tests. Every read of a control goes through
 * Program.OnUi, because WinForms controls belong to the thread that created them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace JalbeTix.Tests
{
    /// <summary>
    /// The program with a USB adapter stand-in and ФП33 in front of it; the device search opens
    /// the window.
    /// </summary>
    public sealed class Fp33Program : DeviceProgram
    {
        public Fp33Program() : base(new Sim("usb", "COM9", "fp33", 300), "FP33", "lGas", "Газ: -")
        {
        }

        public string[] Messages
        {
            // Field fetches the listMessages control, and its items are copied to an array on the
            // UI thread, so the test reads a snapshot.
            get { return Program.OnUi(() => ((ListBox)RunningProgram.Field(Window, "listMessages")).Items.Cast<string>().ToArray()); }
        }
    }

    public class Fp33WindowTests : IClassFixture<Fp33Program>
    {
        private readonly Fp33Program p;

        public Fp33WindowTests(Fp33Program p)
        {
            this.p = p;
        }

        [Fact]
        public void Status_and_messages_follow_the_buttons()
        {
            Assert.Equal("ФП33 # 300", p.Program.StatusText);
            // Signals off adds its message and signals on removes it, so the list shows the latest
            // status rather than every status received.
            p.Program.ClickAndWait(p.Window, "signalsOffToolStripButton");
            Assert.Contains("Сигнализация отключена", p.Messages);
            p.Program.ClickAndWait(p.Window, "signalsOnToolStripButton");
            Assert.DoesNotContain("Сигнализация отключена", p.Messages);

            p.Program.ClickAndWait(p.Window, "pumpOffToolStripButton");
            Assert.Equal("Выключен", p.Program.Text(p.Window, "lPumpStatus"));
            Assert.Equal(Color.Red, p.Program.OnUi(() => ((Control)RunningProgram.Field(p.Window, "lPumpStatus")).ForeColor));
            p.Program.ClickAndWait(p.Window, "pumpOnToolStripButton");
            // The pump state is read after a refresh, not straight after the pump-on click.
            Assert.Equal("Включен", p.ClickAndRead("refreshToolStripButton", "lPumpStatus"));
            p.Program.ClickAndWait(p.Window, "sensorOffToolStripButton");
            Assert.Equal("Выкл.", p.Program.Text(p.Window, "lSensorStatus"));
            p.Program.ClickAndWait(p.Window, "sensorOnToolStripButton");
            Assert.Equal("Вкл.", p.Program.Text(p.Window, "lSensorStatus"));

            // The device answers the beep and the time sync with its status.
            Assert.StartsWith("Газ: ", p.ClickAndRead("soundTestToolStripButton", "lGas"));
            Assert.StartsWith("Газ: ", p.ClickAndRead("timeToolStripButton", "lGas"));

            // The stand-in's methane concentration stays within 0.30..2.70 %.
            p.Program.OnUi(() => ((ComboBox)RunningProgram.Field(p.Window, "cbGas")).SelectedIndex = 1);
            // Methane is chosen before the threshold is saved. A setting of 10 brings the
            // threshold-1 message and 1000 clears it again, so the message follows each new
            // status.
            p.Program.ClickAndWait(p.Window, "bSetGas");
            NumericUpDown value = (NumericUpDown)RunningProgram.Field(p.Window, "edtValue");
            p.Program.OnUi(() => value.Value = 10);
            p.Program.ClickAndWait(p.Window, "bSaveAlarm");
            Assert.Contains("Превышен порог 1 по метану", p.Messages);
            p.Program.OnUi(() => value.Value = 1000);
            p.Program.ClickAndWait(p.Window, "bSaveAlarm");
            Assert.DoesNotContain("Превышен порог 1 по метану", p.Messages);
        }

        [Fact]
        public void Gas_selection_and_calibration_come_back_in_the_status()
        {
            // This test leaves propane selected while the other test selects methane, so with the
            // shared window the final gas depends on which test runs last.
            p.Program.OnUi(() => ((ComboBox)RunningProgram.Field(p.Window, "cbGas")).SelectedIndex = 2);
            p.Program.ClickAndWait(p.Window, "bSetGas");
            Assert.Equal("Газ: Пропан", p.Program.Text(p.Window, "lGas"));
            Assert.DoesNotContain("Газ не выбран", p.Messages);
            p.Program.ClickAndWait(p.Window, "bSaveAlarm");
            Assert.Contains("Настройки прибора изменены", p.Messages);
        }

        [Fact]
        public void The_archive_lists_the_events_of_the_range()
        {
            ListBox archive = (ListBox)RunningProgram.Field(p.Window, "listArchive");
            // The range runs from three hours back to one minute ahead, so the session that ended
            // 1 min ago lies inside it.
            p.Program.OnUi(() =>
            {
                ((DateTimePicker)RunningProgram.Field(p.Window, "dtpFrom")).Value = DateTime.Now.AddHours(-3);
                ((DateTimePicker)RunningProgram.Field(p.Window, "dtpTo")).Value = DateTime.Now.AddMinutes(1);
            });
            p.Program.ClickAndWait(p.Window, "bReadArchive");
            Assert.Equal("Чтение архива завершено", p.Program.Text(p.Window, "lArchiveStatus"));
            string[] lines = p.Program.OnUi(() => archive.Items.Cast<string>().ToArray());
            // Two sessions, each of its two events, 300 measurements and the IR port event.
            Assert.Equal(606, lines.Length);
            Assert.EndsWith("прибор включен", lines[0]);
            DateTime on = DateTime.ParseExact(lines[0].Substring(0, 19), "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            // The first measurement is timed 3 s after the on event and printed with f2 in the
            // current culture. Two spaces follow the time, and " %" follows the value.
            Assert.Equal(on.AddSeconds(3).ToString("dd.MM.yyyy HH:mm:ss") + "  " + 0.01.ToString("f2") + " %", lines[1]);
            Assert.EndsWith("прибор выключен", lines[302]);

            p.Program.OnUi(() =>
            {
                ((DateTimePicker)RunningProgram.Field(p.Window, "dtpFrom")).Value = new DateTime(2001, 1, 1);
                ((DateTimePicker)RunningProgram.Field(p.Window, "dtpTo")).Value = new DateTime(2001, 1, 2);
            });
            p.Program.ClickAndWait(p.Window, "bReadArchive");
            // The earlier 606 lines are gone, so a read replaces the list rather than adding to
            // it. The finished status shows even when nothing is found.
            Assert.Equal(0, p.Program.OnUi(() => archive.Items.Count));
            Assert.Equal("Чтение архива завершено", p.Program.Text(p.Window, "lArchiveStatus"));
        }
    }
}
