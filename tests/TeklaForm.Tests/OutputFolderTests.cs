/*
 * Drives the main wizard form's output-folder handling through two paths. The folder button is
 * clicked, and the picker dialog is answered by reaching its FolderBrowserDialog through
 * reflection. An export is also started with a path that was never created, and the refusal
 * message, the hidden status label and the still-missing folder are checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TeklaForm.Tests
{
    /// <summary>
    /// Job 4: choosing the output folder with the folder button, and refusing one that does not exist.
    /// </summary>
    public class OutputFolderTests
    {
        [Fact]
        public void FolderButtonPutsTheChosenFolderIntoThePathBox()
        {
            Sample.Open();
            string start = Sample.NewFolder();
            // The chosen folder is created inside the start folder, so the picker is given a path
            // that really exists.
            string chosen = Directory.CreateDirectory(Path.Combine(start, "chosen")).FullName;
            string path = null, initial = null;
            Ui.RunAnswering(() =>
            {
                using (frmBriteroWizard form = new frmBriteroWizard())
                {
                    form.Show();
                    Ui.Get<TextBox>(form, "txtPath").Text = start;
                    Ui.Get<Button>(form, "btnPathSelect").PerformClick();
                    path = Ui.Get<TextBox>(form, "txtPath").Text;
                }
            }, dialog =>
            {
                // Mono's folder picker is a form whose owner is the FolderBrowserDialog.
                FieldInfo owner = dialog.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .First(f => typeof(CommonDialog).IsAssignableFrom(f.FieldType));
                // The first non-public instance field whose type derives from CommonDialog is
                // taken as the owner, and it is cast to FolderBrowserDialog.
                FolderBrowserDialog picker = (FolderBrowserDialog)owner.GetValue(dialog);
                initial = picker.SelectedPath;
                picker.SelectedPath = chosen;
                Ui.Get<Button>(picker, "okButton").PerformClick();
            });
            Assert.Equal(start, initial);
            Assert.Equal(chosen, path);
        }

        [Fact]
        public void ExportToAFolderThatDoesNotExistIsRefused()
        {
            Sample.Open();
            string missing = Path.Combine(Sample.NewFolder(), "missing");
            bool statusShown = true;
            List<string> messages = Ui.RunAnswering(() =>
            {
                using (frmBriteroWizard form = new frmBriteroWizard())
                {
                    form.Show();
                    Ui.Get<TextBox>(form, "txtPath").Text = missing;
                    Ui.Get<RadioButton>(form, "rbSelectedParts").Checked = true;
                    Ui.Get<Button>(form, "btnExport").PerformClick();
                    statusShown = Ui.Get<Label>(form, "lblStatus").Visible;
                }
            });
            // Exactly one message, the unexisting-path error, and nothing else is shown.
            Assert.Equal(new[] { LocaleStrs.SUnexistedPathError }, messages);
            Assert.False(statusShown);
            // The refused export must not create the folder it was given.
            Assert.False(Directory.Exists(missing));
        }
    }
}
