using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace JalbeTix.Tests
{
    /// <summary>
    /// One IrdaSim stand-in on a pty; ended and unlinked on Dispose.
    /// </summary>
    public sealed class Sim : IDisposable
    {
        private readonly Process process;
        public readonly string Link;

        public Sim(string mode, string link, string device, int id)
        {
            Link = link;
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../IrdaSim/IrdaSim.exe"));
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" --" + mode + " " + link + " --device " + device + " --id " + id);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.EnvironmentVariables.Remove("LD_PRELOAD");
            process = Process.Start(psi);
            string ready = process.StandardOutput.ReadLine();
            if (ready == null || !ready.Contains("ready"))
                throw new InvalidOperationException("IrdaSim did not start");
        }

        /// <summary>
        /// A /dev/ttyUSB path that no serial device uses yet, for a COM adapter stand-in.
        /// </summary>
        public static string FreeTtyUsb()
        {
            string[] used = Directory.GetFileSystemEntries("/dev", "ttyUSB*");
            int n = 0;
            while (Array.IndexOf(used, "/dev/ttyUSB" + n) >= 0)
                n++;
            return "/dev/ttyUSB" + n;
        }

        public void Dispose()
        {
            try { process.Kill(); } catch (InvalidOperationException) { }
            process.WaitForExit();
            File.Delete(Link);
        }
    }

    /// <summary>
    /// The program's main window, run on a thread of its own as Program.Main runs it.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        public readonly MainForm Form;
        private readonly Thread ui;

        public RunningProgram()
        {
            MainForm form = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                form = new MainForm();
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            if (!shown.WaitOne(30000))
                throw new TimeoutException("MainForm not shown");
            Form = form;
        }

        public T OnUi<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public void OnUi(Action a)
        {
            Form.Invoke(a);
        }

        public string StatusText
        {
            get { return OnUi(() => ((ToolStripStatusLabel)Field(Form, "mainToolMsgTxt")).Text); }
        }

        /// <summary>
        /// Waits until the condition, checked on the UI thread, holds.
        /// </summary>
        public void WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!OnUi(condition))
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("condition not met");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Waits until the adapter search has opened the device windows and ended: its progress is
        /// back at zero after its last status.
        /// </summary>
        public Form WaitForDeviceWindow(string name, int windows = 1)
        {
            WaitFor(() => Form.MdiChildren.Length >= windows && ((ToolStripProgressBar)Field(Form, "mainToolProgress")).Value == 0, 60);
            return Child(name);
        }

        public Form Child(string name)
        {
            return OnUi(() => Array.Find(Form.MdiChildren, c => c.Name == name));
        }

        public void Dispose()
        {
            OnUi(() => Form.Close());
            ui.Join(10000);
        }

        public static object Field(object obj, string name)
        {
            return obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        /// <summary>
        /// Clicks a button, tool button or link of a form on the UI thread, without waiting, since
        /// the click may show a message box.
        /// </summary>
        public IAsyncResult Click(Form form, string name)
        {
            object c = Field(form, name);
            return Form.BeginInvoke((Action)(() =>
            {
                if (c is ToolStripItem)
                    ((ToolStripItem)c).PerformClick();
                else
                    c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
            }));
        }

        public void ClickAndWait(Form form, string name)
        {
            Form.EndInvoke(Click(form, name));
        }

        public string Text(Form form, string name)
        {
            return OnUi(() => ((Control)Field(form, name)).Text);
        }

        /// <summary>
        /// The open form whose type name holds the text, waited for up to 3 s; null if none opens.
        /// </summary>
        public Form OpenForm(string typeName)
        {
            Form found = null;
            for (int i = 0; i < 30 && found == null; i++)
            {
                found = OnUi(() =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name.Contains(typeName))
                            return f;
                    return null;
                });
                if (found == null)
                    Thread.Sleep(100);
            }
            return found;
        }

        /// <summary>
        /// The message box a form shows, if one is open; it is answered with No.
        /// </summary>
        public bool AnswerMessageBox()
        {
            Form box = OpenForm("MessageBox");
            if (box == null)
                return false;
            OnUi(() => { box.DialogResult = DialogResult.No; box.Close(); });
            return true;
        }
    }

    /// <summary>
    /// The program with one adapter stand-in and its device; the device search opens the window,
    /// which shows its first reply.
    /// </summary>
    public abstract class DeviceProgram : IDisposable
    {
        public readonly Sim Sim;
        public readonly RunningProgram Program;
        public readonly Form Window;

        protected DeviceProgram(Sim sim, string window, string label, string before)
        {
            Sim = sim;
            Program = new RunningProgram();
            Window = Program.WaitForDeviceWindow(window);
            Program.WaitFor(() => Program.Text(Window, label) != before);
        }

        /// <summary>
        /// Clears a label that each status reply fills, clicks a tool button whose command the
        /// device answers with its status, and returns the label's new text.
        /// </summary>
        public string ClickAndRead(string button, string label)
        {
            Program.OnUi(() => ((Control)RunningProgram.Field(Window, label)).Text = "");
            Program.ClickAndWait(Window, button);
            return Program.Text(Window, label);
        }

        public void Dispose()
        {
            Program.Dispose();
            Sim.Dispose();
        }
    }
}
