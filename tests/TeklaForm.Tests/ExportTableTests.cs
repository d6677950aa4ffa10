using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TeklaForm.Tests
{
    /// <summary>
    /// Job 3: export the parts listed in the table, edited by paste in the table dialog.
    /// </summary>
    public class ExportTableTests
    {
        /// <summary>
        /// Opens the table dialog with the edit button, chooses the rule, pastes the rows, confirms,
        /// then exports with the table option; returns the output folder.
        /// </summary>
        private static string ExportTable(int rule, string pasted, bool assemblyNames, out string status, out List<string> messages,
            Action<DataGridView> edit = null)
        {
            Sample.Open();
            string dir = Sample.NewFolder();
            string text = null;
            messages = Ui.RunAnswering(() =>
            {
                using (frmBriteroWizard form = new frmBriteroWizard())
                {
                    form.Show();
                    Ui.Get<FullTabControl>(form, "fullTabControlFormat").SelectedTab = Ui.Get<TabPage>(form, "tabPageTubesT");
                    Ui.Get<TextBox>(form, "txtPath").Text = dir;
                    Ui.Get<RadioButton>(form, assemblyNames ? "rbAssembly" : "rbPart").Checked = true;
                    Ui.Get<CheckBox>(form, "cbProfile").Checked = false;
                    Ui.Get<RadioButton>(form, "rbPartsInTable").Checked = true;
                    if (pasted != null)
                    {
                        Ui.Get<Button>(form, "btnEditTable").PerformClick();
                    }
                    Ui.Get<Button>(form, "btnExport").PerformClick();
                    text = Ui.Get<Label>(form, "lblStatus").Text;
                    form.Close();
                }
            }, dialog =>
            {
                if (dialog is frmPartTable)
                {
                    PasteAndConfirm(dialog, rule, pasted, edit);
                }
            });
            status = text;
            return dir;
        }

        /// <summary>
        /// As a user does: chooses the rule, clicks the first cell of the empty grid (its new-row
        /// line), pastes, edits further where asked, then clicks OK, which first takes the focus.
        /// </summary>
        private static void PasteAndConfirm(Form dialog, int rule, string pasted, Action<DataGridView> edit = null)
        {
            Ui.Get<ComboBox>(dialog, "cbFilter").SelectedIndex = rule;
            DataGridView grid = Ui.Get<DataGridView>(dialog, "dgvPartFilter");
            grid.Focus();
            grid.CurrentCell = grid[0, 0];
            Clipboard.SetText(pasted);
            Ui.Click(dialog, "PasteToolStripMenuItem_Click");
            edit?.Invoke(grid);
            Button ok = Ui.Get<Button>(dialog, "btnOK");
            ok.Focus();
            ok.PerformClick();
        }

        [Fact]
        public void AReopenedTableShowsTheRowsListedBefore()
        {
            Sample.Open();
            List<string> shown = null;
            Ui.RunAnswering(() =>
            {
                using (frmBriteroWizard form = new frmBriteroWizard())
                {
                    form.Show();
                    Ui.Get<RadioButton>(form, "rbPartsInTable").Checked = true;
                    Ui.Get<Button>(form, "btnEditTable").PerformClick();
                    Ui.Get<Button>(form, "btnEditTable").PerformClick();
                    form.Close();
                }
            }, dialog =>
            {
                if (shown == null)
                {
                    shown = new List<string>();
                    PasteAndConfirm(dialog, 0, "C21\t2\r\nC25\t3\r\n");
                    return;
                }
                foreach (DataGridViewRow row in Ui.Get<DataGridView>(dialog, "dgvPartFilter").Rows)
                {
                    shown.Add(row.IsNewRow ? "new" : row.Cells[0].Value + "," + row.Cells[1].Value);
                }
                Ui.Get<Button>(dialog, "btnOK").PerformClick();
            });
            // The pasted rows come first; Mono's blank rows (see the README) follow them.
            Assert.Equal(new[] { "C21,2", "C25,3" }, shown.Take(2));
        }

        [Fact]
        public void PartNumberRowsAreMergedCountedAndReported()
        {
            string status;
            List<string> messages;
            string dir = ExportTable(0, "P1\t2\r\nP1\t3\r\nP*\t1\r\nP99\t\r\nP3\tx\r\n", false, out status, out messages);
            Assert.Empty(messages);

            // The filter-table workbook keeps the rows as they were pasted.
            List<string[]> filter = ExportSelectedTests.Workbook(dir, "*筛选表格-*.xlsx");
            Assert.Equal(new[] { LocaleStrs.SPartNum, LocaleStrs.SCount }, filter[0]);
            Assert.Equal(new[] { "P1", "P1", "P*", "P99", "P3" }, filter.Skip(1).Select(r => r[0]));

            // The two P1 rows are merged and their counts added; the count goes into the part file.
            Assert.Equal(new[] { "P1.t2t", "P3.ifc" }, ExportSelectedTests.Files(dir));
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(dir, "P1.t2t")))
            {
                Assert.Equal("5", ExportSelectedTests.PartFile(zip).Attribute("Count").Value);
            }
            Assert.Equal(string.Format(LocaleStrs.SExportNumberResultStatus, 2, 2) + "\r\n" +
                LocaleStrs.SResultHaveIfcFiles + LocaleStrs.SPleaseReadResult, status);

            // Result workbook: file name, part number, count, file type, description.
            List<string[]> rows = ExportSelectedTests.Workbook(dir, "Tekla2023*.xlsx");
            Assert.Equal(new[] { "P1", "P1", "5", "T2T" }, rows.Single(r => r[1] == "P1").Take(4));
            Assert.Equal(new[] { "/", "P*", "1", "/", LocaleStrs.SInvalidCharInNumError }, rows.Single(r => r[1] == "P*"));
            Assert.Equal(new[] { "/", "P99", "1", "/", LocaleStrs.SCannotFindPartError }, rows.Single(r => r[1] == "P99"));
            Assert.Equal("IFC", rows.Single(r => r[1] == "P3")[3]);
            Assert.StartsWith(LocaleStrs.SCountError + ";", rows.Single(r => r[1] == "P3")[4]);
        }

        [Fact]
        public void ARowWithACountButNoNumberIsReportedNotFound()
        {
            // The user deletes P9 and keeps its count.
            string status;
            List<string> messages;
            string dir = ExportTable(0, "P1\t2\r\nP9\t3\r\n", false, out status, out messages, grid =>
            {
                grid.CurrentCell = grid[0, 1];
                Ui.Click(grid.FindForm(), "DeleteToolStripMenuItem_Click");
            });
            Assert.Empty(messages);
            Assert.Equal(new[] { "P1.t2t" }, ExportSelectedTests.Files(dir));
            Assert.StartsWith(string.Format(LocaleStrs.SExportNumberResultStatus, 1, 1), status);
            List<string[]> rows = ExportSelectedTests.Workbook(dir, "Tekla2023*.xlsx");
            Assert.Equal(new[] { "/", "", "3", "/", LocaleStrs.SCannotFindPartError }, rows.Last());
        }

        [Fact]
        public void APasteIntoASortedGridFillsTheRowsItShows()
        {
            // Sorted by number from the last, P2 comes first: its count is pasted over.
            string status;
            List<string> messages;
            string dir = ExportTable(0, "P1\t2\r\nP2\t3\r\n", false, out status, out messages, grid =>
            {
                grid.Sort(grid.Columns[0], ListSortDirection.Descending);
                grid.CurrentCell = grid[1, 0];
                Clipboard.SetText("7");
                Ui.Click(grid.FindForm(), "PasteToolStripMenuItem_Click");
            });
            List<string[]> filter = ExportSelectedTests.Workbook(dir, "*筛选表格-*.xlsx");
            Assert.Equal(new[] { "P1,2", "P2,7" }, filter.Skip(1).Select(r => r[0] + "," + r[1]).OrderBy(r => r));
        }

        [Theory]
        [InlineData(1, "A9\t2\r\nA9\t\r\n", true, "A9++P9.t2t", "3")]
        [InlineData(2, "A9\tP10\t1\r\nA1\tP10\t1\r\n", false, "P10-1.t2t", "1")]
        public void AssemblyRulesFindTheirParts(int rule, string pasted, bool assemblyNames, string file, string count)
        {
            // Assembly rows find the assembly's main part and merge by assembly; rows with both
            // numbers merge only when both match, and a part number in several rows is numbered.
            string status;
            List<string> messages;
            string dir = ExportTable(rule, pasted, assemblyNames, out status, out messages);
            Assert.Empty(messages);
            Assert.Equal(new[] { file }, ExportSelectedTests.Files(dir));
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(dir, file)))
            {
                Assert.Equal(count, ExportSelectedTests.PartFile(zip).Attribute("Count").Value);
            }
        }

        [Fact]
        public void AnUneditedTableIsRefused()
        {
            string status;
            List<string> messages;
            string dir = ExportTable(0, null, false, out status, out messages);
            Assert.Equal(new[] { LocaleStrs.STableUneditedError }, messages);
            Assert.Equal(LocaleStrs.STableUneditedError, status);
            Assert.Empty(Directory.GetFiles(dir));
        }
    }
}
