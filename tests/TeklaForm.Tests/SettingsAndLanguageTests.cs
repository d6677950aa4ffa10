using System;
using System.Windows.Forms;
using Xunit;

namespace TeklaForm.Tests
{
    /// <summary>
    /// Job 5 (each tab's own settings, kept over a restart) and the language menu.
    /// </summary>
    public class SettingsAndLanguageTests
    {
        [Fact]
        public void EachTabKeepsItsOwnSettingsAndTheNextStartOpensTheLastTab()
        {
            Sample.Open();
            string tubesDir = Sample.NewFolder(), faDir = Sample.NewFolder();
            string pathOnReturn = null, reopenedTab = null, reopenedPath = null;
            bool profileOnReturn = false;
            Ui.Run(() =>
            {
                using (frmBriteroWizard form = new frmBriteroWizard())
                {
                    form.Show();
                    TabControl tabs = Ui.Get<FullTabControl>(form, "fullTabControlFormat");
                    TextBox path = Ui.Get<TextBox>(form, "txtPath");
                    CheckBox profile = Ui.Get<CheckBox>(form, "cbProfile");
                    tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageTubesT");
                    path.Text = tubesDir;
                    profile.Checked = true;
                    tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageFACut");
                    path.Text = faDir;
                    profile.Checked = false;
                    tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageTubesT");
                    pathOnReturn = path.Text;
                    profileOnReturn = profile.Checked;
                    tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageFACut");
                    form.Close();
                }
                using (frmBriteroWizard form = new frmBriteroWizard())
                {
                    reopenedTab = Ui.Get<FullTabControl>(form, "fullTabControlFormat").SelectedTab.Name;
                    reopenedPath = Ui.Get<TextBox>(form, "txtPath").Text;
                }
            });
            Assert.Equal(tubesDir, pathOnReturn);
            Assert.True(profileOnReturn);
            Assert.Equal("tabPageFACut", reopenedTab);
            Assert.Equal(faDir, reopenedPath);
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
                    Assert.Equal("Hint", LocaleStrs.SHint);
                    Assert.Equal(LocaleStrs.STubesTDescription, description.Text);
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
    }
}
