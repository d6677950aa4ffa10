/*
 * Checks that each format tab keeps its own folder and option, that the chosen language and last
 * tab survive a restart, and that the language menu switches texts both ways. StartProgram runs
 * the real executable in a fresh application domain with the program's own config file. It passes
 * values in and out through that domain's data. HookShown waits for the first idle moment, hands
 * the form to a callback, records any exception under "error", and closes the form so that Main
 * returns. XDG_DATA_HOME points at a new folder during the restart tests and is restored
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TeklaForm.Tests
{
    /// <summary>
    /// Job 5 (each tab's own settings and the language, kept over a restart) and the language menu.
    /// </summary>
    public class SettingsAndLanguageTests
    {
        [Fact]
        public void EachTabKeepsItsOwnSettingsAndTheNextStartOpensTheLastTab()
        {
            Sample.Open();
            string dataHome = Sample.NewFolder();
            // The variable is process-wide, so it is saved here and put back in finally; otherwise
            // later tests would read this test's saved settings.
            string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // The program keeps its user settings here; a new folder is a first start.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            try
            {
                string tubesDir = Sample.NewFolder(), faDir = Sample.NewFolder();
                // Both tabs share one path box and one checkbox, so the values read after
                // switching back to TubesT are that tab's own (tubesDir, true), not the last ones
                // typed (faDir, false).
                AppDomain first = StartProgram(ChooseSettings, "tubesDir", tubesDir, "faDir", faDir);
                Assert.Equal(tubesDir, first.GetData("pathOnReturn"));
                Assert.Equal(true, first.GetData("profileOnReturn"));

                // A second domain with the same data home starts like a restart. It shows the
                // FACut tab that was left selected, that tab's folder, and English texts.
                AppDomain second = StartProgram(ReadSettings);
                Assert.Equal("tabPageFACut", second.GetData("tab"));
                Assert.Equal(faDir, second.GetData("path"));
                Assert.Equal("Export", second.GetData("export"));
                Assert.Equal("Export parts in one click to the format of the FACut bevel cutting software.", second.GetData("description"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            }
        }

        [Fact]
        public void AFirstStartThatChangesNothingKeepsTheDefaultLanguage()
        {
            Sample.Open();
            string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Sample.NewFolder());
            try
            {
                // The first start makes no choice and closes. The second start still shows the
                // default-language text, so closing unchanged must not switch the language.
                StartProgram(ReadSettings);
                Assert.Equal("导出", StartProgram(ReadSettings).GetData("export"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            }
        }

        /// <summary>
        /// Starts the program through its Main in a new application domain, as a new process is
        /// started (its settings are read from its own config and the user's files), and hands
        /// the main form to onShown once it is up, then closes it. Data goes in and out through
        /// the domain's data.
        /// </summary>
        private static AppDomain StartProgram(Action<frmBriteroWizard> onShown, params string[] data)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TeklaForm.exe");
            AppDomain domain = AppDomain.CreateDomain("TeklaForm", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = exe + ".config"
            });
            // The arguments come as key/value pairs: even positions are keys and odd positions are
            // values, so the count must be even.
            for (int i = 0; i < data.Length; i += 2)
            {
                domain.SetData(data[i], data[i + 1]);
            }
            domain.SetData("onShown", onShown);
            // The hook is registered inside the new domain before Main runs, so it sees the form
            // that Main opens.
            domain.DoCallBack(HookShown);
            // ExecuteAssembly runs Main on the shared UI thread and returns only once the form
            // closes.
            Ui.Run(() => domain.ExecuteAssembly(exe));
            // A failed callback is stored as text rather than thrown. This assertion brings its
            // full message back into the test.
            Assert.Null(domain.GetData("error"));
            return domain;
        }

        private static void HookShown()
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // The handler unsubscribes first so it runs only once; later idle events would
                // otherwise run the callback and close the form again.
                Application.Idle -= idle;
                frmBriteroWizard form = Application.OpenForms.OfType<frmBriteroWizard>().Single();
                try { ((Action<frmBriteroWizard>)AppDomain.CurrentDomain.GetData("onShown"))(form); }
                catch (Exception ex) { AppDomain.CurrentDomain.SetData("error", ex.ToString()); }
                // Closing the main form ends Main's message loop, even when the callback failed.
                form.Close();
            };
            Application.Idle += idle;
        }

        /// <summary>First start: English, a folder and an option on each tab, the second tab last.</summary>
        private static void ChooseSettings(frmBriteroWizard form)
        {
            AppDomain domain = AppDomain.CurrentDomain;
            // English is chosen before the other steps so that the second start can check English
            // texts.
            Ui.Get<ToolStripMenuItem>(form, "englishToolStripMenuItem").PerformClick();
            TabControl tabs = Ui.Get<FullTabControl>(form, "fullTabControlFormat");
            TextBox path = Ui.Get<TextBox>(form, "txtPath");
            CheckBox profile = Ui.Get<CheckBox>(form, "cbProfile");
            // Selecting a tab swaps that tab's saved folder and option into the shared controls.
            tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageTubesT");
            path.Text = (string)domain.GetData("tubesDir");
            profile.Checked = true;
            tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageFACut");
            path.Text = (string)domain.GetData("faDir");
            profile.Checked = false;
            tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageTubesT");
            domain.SetData("pathOnReturn", path.Text);
            domain.SetData("profileOnReturn", profile.Checked);
            // FACut is left selected last, so the next start is expected to open on it.
            tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageFACut");
        }

        /// <summary>Second start: what the form opens with.</summary>
        private static void ReadSettings(frmBriteroWizard form)
        {
            AppDomain domain = AppDomain.CurrentDomain;
            domain.SetData("tab", Ui.Get<FullTabControl>(form, "fullTabControlFormat").SelectedTab.Name);
            domain.SetData("path", Ui.Get<TextBox>(form, "txtPath").Text);
            domain.SetData("export", Ui.Get<Button>(form, "btnExport").Text);
            domain.SetData("description", Ui.Get<Label>(form, "lblDescription").Text);
        }

        [Fact]
        public void LanguageMenuTurnsTheTextsToEnglishAndBack()
        {
            Sample.Open();
            Ui.Run(() =>
            {
                using (frmBriteroWizard form = new frmBriteroWizard())
                {
                    form.Show();
                    Ui.Get<FullTabControl>(form, "fullTabControlFormat").SelectedTab = Ui.Get<TabPage>(form, "tabPageTubesT");
                    Button export = Ui.Get<Button>(form, "btnExport");
                    Label description = Ui.Get<Label>(form, "lblDescription");
                    Assert.Equal("导出", export.Text);

                    Ui.Get<ToolStripMenuItem>(form, "englishToolStripMenuItem").PerformClick();
                    Assert.Equal("Export", export.Text);
                    // The static strings switch along with the controls, not just the visible
                    // texts.
                    Assert.Equal("Hint", LocaleStrs.SHint);
                    Assert.Equal(LocaleStrs.STubesTDescription, description.Text);
                    // A form created after the switch also comes up in English.
                    using (frmPartTable table = new frmPartTable())
                    {
                        Assert.Equal("Edit Table", table.Text);
                    }

                    Ui.Get<ToolStripMenuItem>(form, "sChineseToolStripMenuItem").PerformClick();
                    Assert.Equal("导出", export.Text);
                    Assert.Equal("提示", LocaleStrs.SHint);
                    Assert.Equal("一键导出支持柏楚TubesT套料软件的零件格式。", description.Text);
                }
            });
        }

        [Fact]
        public void AMenuBarHoldingASeparatorIsLocalizedToo()
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    MenuStrip menu = new MenuStrip { Name = "menuStrip" };
                    menu.Items.Add(new ToolStripMenuItem("File") { Name = "fileToolStripMenuItem" });
                    menu.Items.Add(new ToolStripSeparator { Name = "toolStripSeparator" });
                    form.Controls.Add(menu);
                    // The strip holds a separator, which is not a menu item, and localization must
                    // still reach the item before it.
                    LanguageHelper.LoadLanguage(form, typeof(frmBriteroWizard));
                    Assert.Equal("File", menu.Items[0].Text);
                }
            });
        }
    }
}
