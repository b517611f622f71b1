/*
 * Tests the main program and its core types. A full RunningProgram checks the adapter search and
 * the settings dialog. ModulesManager is checked for staging an install under updates, for
 * ApplyChanges moving it under modules, and for refusing a missing module. A broken
 * modulesList.xml entry must be reported while FP112k is still found. Packed and EventData are
 * checked for their checksum, compare and time-decoding rules. Files and settings these tests
 * change are put back in finally blocks, because later tests read them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JalbeTix.Gadjets.FP33;
using JalbeTix.Modules;
using JalbeTix.Properties;
using Xunit;

namespace JalbeTix.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// The modules, updates and modulesList.xml paths below are all taken relative to this
        /// folder.
        /// </summary>
        private static readonly string Root = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void Start_without_adapters_ends_the_search_in_not_found()
        {
            using (RunningProgram program = new RunningProgram())
            {
                program.WaitFor(() => program.StatusText == "Адаптер(ы) не найден(ы)", 60);
                // With no adapter found, the connector must hold none once the status reports the
                // failure.
                Assert.Equal(0, program.Form.connector.Count);
            }
        }

        [Fact]
        public void Install_stages_the_module_and_ApplyChanges_moves_it_into_modules()
        {
            ModulesManager mm = new ModulesManager();
            Assert.True(mm.GetAvalibleModules());
            Module fp33 = mm.Avalible.Single(m => m.Name == "JalbeTixGadjetsFP33");

            // The module is removed and the removal applied first, so the install starts with no
            // modules folder for it.
            mm.RemoveModule(fp33);
            ModulesManager.ApplyChanges();
            Assert.DoesNotContain(mm.Installed, m => m.Name == "JalbeTixGadjetsFP33");
            Assert.False(Directory.Exists(Path.Combine(Root, "modules", "JalbeTixGadjetsFP33")));

            // InstallModule only stages the dll under updates/<name>, yet Installed already lists
            // the module with its type name.
            Assert.True(mm.InstallModule(fp33));
            Assert.True(File.Exists(Path.Combine(Root, "updates", "JalbeTixGadjetsFP33", "JalbeTixGadjetsFP33.dll")));
            Assert.Contains(mm.Installed, m => m.Name == "JalbeTixGadjetsFP33" && m.TypeName == "JalbeTix.Gadjets.FP33.FP33");

            ModulesManager.ApplyChanges();
            // ApplyChanges removes the whole updates folder once it has moved the staged module,
            // and the module's FullPath then points at an existing file.
            Assert.False(Directory.Exists(Path.Combine(Root, "updates")));
            Assert.True(File.Exists(mm.Installed.Single(m => m.Name == "JalbeTixGadjetsFP33").FullPath));
        }

        [Fact]
        public void A_module_without_its_type_is_reported_and_the_search_goes_on()
        {
            string list = Path.Combine(Root, "modules", "modulesList.xml");
            string saved = File.ReadAllText(list);
            try
            {
                // An entry of no description, right before the module's own entry.
                string fp112k = "<module name=\"JalbeTixGadjetsFP112k\" ";
                // Replace puts a complete self-closed entry with the same name in front of the
                // real one. Its namespase attribute names a type the dll lacks, so the real entry
                // still follows it unchanged.
                File.WriteAllText(list, saved.Replace(fp112k, fp112k + "path=\"\\modules\\JalbeTixGadjetsFP112k\\JalbeTixGadjetsFP112k.dll\" "
                    + "namespase=\"JalbeTix.Gadjets.FP112k.Nothing\" ver=\"1.0\" />" + fp112k));
                using (new Sim("com", Sim.FreeTtyUsb(), "fp112k", 301))
                using (RunningProgram program = new RunningProgram())
                {
                    DateTime end = DateTime.Now.AddSeconds(60);
                    // Polls until a message box is answered, and fails if none appears within 60
                    // seconds.
                    while (!program.AnswerMessageBox())
                        Assert.True(DateTime.Now < end, "no message box");
                    // After the bad entry is reported, the real FP112k entry is still loaded and
                    // the device window opens.
                    Assert.NotNull(program.WaitForDeviceWindow("FP112k"));
                }
            }
            finally
            {
                File.WriteAllText(list, saved);
            }
        }

        [Fact]
        public void A_missing_module_folder_is_refused_and_a_missing_updates_list_is_empty()
        {
            ModulesManager mm = new ModulesManager();
            // The module's folder does not exist, so the install is refused, and the reread
            // installed list does not gain it.
            Assert.False(mm.InstallModule(new Module("Nothing", "1.0", "", "dist\\Nothing", "Nothing.Nothing")));
            mm.GetInstalledModules();
            Assert.DoesNotContain(mm.Installed, m => m.Name == "Nothing");

            string url = Settings.Default.UpdateUrl;
            try
            {
                // With an update location that does not exist, GetAvalibleModules still returns
                // true, with an empty list.
                Settings.Default.UpdateUrl = "nowhere\\";
                Assert.True(mm.GetAvalibleModules());
                Assert.Empty(mm.Avalible);
            }
            finally
            {
                Settings.Default.UpdateUrl = url;
            }
        }

        [Fact]
        public void The_settings_dialog_saves_on_OK_and_keeps_the_settings_on_Cancel()
        {
            Settings s = Settings.Default;
            // The four values are kept as they were, because Save below writes them to the stored
            // settings that other tests read.
            object[] before = { s.RepeatNum, s.DelayUp, s.DefaultDelay, s.UpdateUrl };
            using (RunningProgram program = new RunningProgram())
            {
                // The adapter search, started with the window, must end before the window closes.
                program.WaitFor(() => program.StatusText == "Адаптер(ы) не найден(ы)", 60);
                try
                {
                    // Настройка from the main menu, as a user opens the dialog.
                    IAsyncResult menu = program.Click(program.Form, "settingsToolStripMenuItem");
                    Form dialog = program.OpenForm("GlobaSettingsForm");
                    program.OnUi(() =>
                    {
                        ((NumericUpDown)RunningProgram.Field(dialog, "edtRepeatNum")).Value = 5;
                        ((NumericUpDown)RunningProgram.Field(dialog, "edtDelayUp")).Value = 200;
                        ((NumericUpDown)RunningProgram.Field(dialog, "edtDefaultDelay")).Value = 70;
                        ((TextBox)RunningProgram.Field(dialog, "edtUpdateUrl")).Text = "other/";
                    });
                    program.ClickAndWait(dialog, "okButton");
                    program.Form.EndInvoke(menu);
                    // Reload rereads the stored settings, so the asserts see what OK saved rather
                    // than what is held in memory.
                    s.Reload();
                    Assert.Equal(new object[] { 5, 200, 70, "other/" }, new object[] { s.RepeatNum, s.DelayUp, s.DefaultDelay, s.UpdateUrl });

                    menu = program.Click(program.Form, "settingsToolStripMenuItem");
                    dialog = program.OpenForm("GlobaSettingsForm");
                    // The reopened dialog starts from the saved values.
                    Assert.Equal("other/", program.Text(dialog, "edtUpdateUrl"));
                    program.OnUi(() => ((NumericUpDown)RunningProgram.Field(dialog, "edtRepeatNum")).Value = 9);
                    program.ClickAndWait(dialog, "cancelButton");
                    program.Form.EndInvoke(menu);
                    s.Reload();
                    // Cancel keeps the saved 5 and drops the 9 typed into the dialog.
                    Assert.Equal(5, s.RepeatNum);
                }
                finally
                {
                    // The casts hold because the values were boxed from these same properties.
                    s.RepeatNum = (int)before[0];
                    s.DelayUp = (int)before[1];
                    s.DefaultDelay = (int)before[2];
                    s.UpdateUrl = (string)before[3];
                    s.Save();
                }
            }
        }

        [Fact]
        public void Packed_checksum_and_compare_rules()
        {
            Packed p = new Packed(new byte[] { 0x0D, 0x0A, 0x33 });
            // 0x0D ^ 0x0A = 0x07, and 0x07 ^ 0x33 = 0x34. After AddXor the packet counts as valid.
            Assert.Equal(0x0D ^ 0x0A ^ 0x33, p.AddXor());
            Assert.True(p.IsValid);
            p.Data[2] = 0x12;
            Assert.False(p.IsValid);
            // A packet of a single byte is never valid.
            Assert.False(new Packed(new byte[] { 5 }).IsValid);

            Packed a = new Packed(new byte[] { 1, 2, 3 });
            // Compare gives OK only when the lengths and every byte match. A shorter, longer or
            // differing packet gives NO.
            Assert.Equal(Packed.CompareVal.OK, a.Compare(new Packed(new byte[] { 1, 2, 3 })));
            Assert.Equal(Packed.CompareVal.NO, a.Compare(new Packed(new byte[] { 1, 2 })));
            Assert.Equal(Packed.CompareVal.NO, a.Compare(new Packed(new byte[] { 1, 2, 3, 4 })));
            Assert.Equal(Packed.CompareVal.NO, a.Compare(new Packed(new byte[] { 1, 9, 3 })));
        }

        [Fact]
        public void EventData_decodes_its_time_and_rejects_invalid_dates()
        {
            DateTime t = new DateTime(2026, 12, 14, 10, 20, 30);
            // Bits 0–5 hold the second, 6–11 the minute, 12–16 the hour, 17–21 the day, 22–25 the
            // month and 26 upward the year minus 2000 (26 here). The four bytes after the first
            // are this value with its high byte first.
            uint bits = (uint)t.Second | (uint)t.Minute << 6 | (uint)t.Hour << 12 | (uint)t.Day << 17 | (uint)t.Month << 22 | (uint)(t.Year - 2000) << 26;
            EventData ev = new EventData(new byte[] { 0x80, (byte)(bits >> 24), (byte)(bits >> 16), (byte)(bits >> 8), (byte)bits });
            Assert.True(ev.TestTime());
            Assert.Equal(t, ev.Time);
            Assert.Equal(0, ev.DescriptionCod);
            Assert.Equal("прибор включен", ev.Description);

            // Month 0 and 31 February.
            Assert.False(new EventData(new byte[] { 0x81, (byte)(26 << 2), 0x02, 0, 0 }).TestTime());
            // Month 2, day 31 and year 26, with the second, minute and hour all zero.
            uint feb31 = 2u << 22 | 31u << 17 | 26u << 26;
            Assert.False(new EventData(new byte[] { 0x81, (byte)(feb31 >> 24), (byte)(feb31 >> 16), 0, 0 }).TestTime());
        }
    }
}
