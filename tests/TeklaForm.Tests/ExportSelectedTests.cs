/*
 * Drives the export wizard form through its controls, as a user would, on the sample model's
 * selection, then checks what it wrote to a fresh folder: the file names, the XML inside one part
 * file, the status label and the result workbook. Export opens the sample and makes the folder,
 * lets a test prepare that folder, then runs the form and returns the folder and status text.
 * Files, Workbook and PartFile only read that output back, so they must be called after Export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using MiniExcelLibs;
using Xunit;

namespace TeklaForm.Tests
{
    /// <summary>
    /// Jobs 1 and 2: export the parts selected in the sample model from the first and the second tab.
    /// </summary>
    public class ExportSelectedTests
    {
        /// <summary>Exports the sample's selection from a tab the way a user does; returns the output folder.</summary>
        internal static string Export(string tab, bool classifyByProfile, out string status, Action<string> prepare = null)
        {
            Sample.Open();
            string dir = Sample.NewFolder();
            // The hook runs before the form exists, so a test can put things in the output folder
            // first.
            prepare?.Invoke(dir);
            string text = null;
            // The run returns the messages it collected; the test requires none, so any message
            // raised during the export fails it.
            List<string> messages = Ui.RunAnswering(() =>
            {
                using (frmBriteroWizard form = new frmBriteroWizard())
                {
                    form.Show();
                    Ui.Get<FullTabControl>(form, "fullTabControlFormat").SelectedTab = Ui.Get<TabPage>(form, tab);
                    Ui.Get<TextBox>(form, "txtPath").Text = dir;
                    Ui.Get<RadioButton>(form, "rbSelectedParts").Checked = true;
                    Ui.Get<RadioButton>(form, "rbAssembly").Checked = true;
                    Ui.Get<CheckBox>(form, "cbWeld").Checked = true;
                    Ui.Get<CheckBox>(form, "cbProfile").Checked = classifyByProfile;
                    Ui.Get<Button>(form, "btnExport").PerformClick();
                    // The status is read before the form closes and is disposed by the using
                    // block.
                    text = Ui.Get<Label>(form, "lblStatus").Text;
                    form.Close();
                }
            });
            Assert.Empty(messages);
            status = text;
            return dir;
        }

        internal static string[] Files(string dir)
        {
            // Paths become relative to the folder with forward slashes and are sorted ordinally,
            // so results compare the same way on any culture. For example, dir\PD76-4\A14++P14.t2f
            // becomes PD76-4/A14++P14.t2f. Workbooks are left out because their names carry a
            // timestamp.
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Where(f => !f.EndsWith(".xlsx"))
                .Select(f => f.Substring(dir.Length + 1).Replace('\\', '/'))
                .OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>The cells of the single result workbook, row by row, as text.</summary>
        internal static List<string[]> Workbook(string dir, string pattern)
        {
            // Single throws unless exactly one file matches, so an extra or missing workbook fails
            // the test.
            string path = Directory.GetFiles(dir, pattern).Single();
            // Empty cells come back as null and are turned into empty strings, so rows can be
            // compared as text.
            return MiniExcel.Query(path).Cast<IDictionary<string, object>>()
                .Select(row => row.Values.Select(v => v == null ? "" : v.ToString()).ToArray()).ToList();
        }

        /// <summary>
        /// The XML inside a part file. Its VersionStrs element names attributes by number, which
        /// the cutting software reads but an XML parser refuses, so it is left out here.
        /// </summary>
        internal static XElement PartFile(ZipArchive zip)
        {
            // Each part file is expected to be a zip holding exactly one entry.
            using (StreamReader reader = new StreamReader(zip.Entries.Single().Open()))
            {
                return XDocument.Parse(Regex.Replace(reader.ReadToEnd(), "<VersionStrs[^>]*>", "")).Root;
            }
        }

        [Fact]
        public void FirstTabSortsTheSelectionIntoT2tX2tIfcAndFailed()
        {
            string status;
            string dir = Export("tabPageTubesT", false, out status);

            // One zipped .t2t per distinct name: the two P10 parts of A9 differ in welds and are numbered.
            Assert.Equal(new[] { "A1++P1.t2t", "A14++P14.t2t", "A15++P15.t2t", "A2++P2.x2t", "A3++P3.ifc",
                "A9-1++P10-1.t2t", "A9-2++P10-2.t2t" }, Files(dir));
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(dir, "A1++P1.t2t")))
            {
                XElement root = PartFile(zip);
                Assert.Equal("Tubest", root.Name.LocalName);
                Assert.Equal("P1", root.Element("Part").Element("PartPos").Value);
                Assert.Equal("PD168*8", root.Element("Part").Descendants("Item")
                    .Single(i => (string)i.Attribute("Key") == "ProfileString").Attribute("Value").Value);
                Assert.Equal(2, root.Element("Bolts").Elements("BoltGroup").Count());
                Assert.NotNull(root.Element("Assembly"));
            }
            Assert.StartsWith("ISO-10303-21", File.ReadAllText(Path.Combine(dir, "A3++P3.ifc")));

            // The first number, 7, matches the seven files listed above.
            Assert.Equal(string.Format(LocaleStrs.SExportNumberResultStatus, 7, 3) + "\r\n" +
                LocaleStrs.SResultHaveIfcFiles + LocaleStrs.SPleaseReadResult, status);

            // The result workbook lists every file with its count, under the four titles.
            List<string[]> rows = Workbook(dir, "Tekla2023*.xlsx");
            // The second row holds the column headers.
            Assert.Equal(new[] { LocaleStrs.SFileName, LocaleStrs.SCount, LocaleStrs.SDescInfo }, rows[1]);
            List<string> names = rows.Select(r => r[0]).ToList();
            foreach (string title in new[] { LocaleStrs.SExportT2T, LocaleStrs.SExportX2T, LocaleStrs.SExportIFC, LocaleStrs.SExportFailed })
            {
                Assert.Contains(title, names);
            }
            // Every one of these names, including parts that did not export, appears once with a
            // count of 1.
            foreach (string name in new[] { "A1++P1", "A9-1++P10-1", "A9-2++P10-2", "A2++P2", "A3++P3", "A4++P4", "A5++P5", "A6++P6" })
            {
                Assert.Equal("1", rows.Single(r => r[0] == name)[1]);
            }
            Assert.Contains(string.Format(LocaleStrs.SCannotExportFile, ""), rows.Single(r => r[0] == "A4++P4")[2]);
        }

        [Fact]
        public void AResultWorkbookThatCannotBeWrittenIsReported()
        {
            // Folders stand in the way of the result workbook's name for the next minute.
            string status;
            // One folder is made for each second of the coming minute, named as the workbook would
            // be. However long the export takes within that minute, the workbook's name is taken,
            // so writing it fails.
            string dir = Export("tabPageTubesT", false, out status, folder =>
            {
                for (int second = 0; second < 60; second++)
                {
                    Directory.CreateDirectory(Path.Combine(folder, "Tekla2023" +
                        string.Format(LocaleStrs.SResultExcelFileName, $"{DateTime.Now.AddSeconds(second):yyyyMMddHHmmss}")));
                }
            });
            // The part files are still written even though the workbook is not.
            Assert.Contains("A1++P1.t2t", Files(dir));
            // The status is expected to name the output folder.
            Assert.Contains(dir, status);
        }

        [Fact]
        public void SecondTabWritesT2fFilesInProfileFoldersAndFailsTheRest()
        {
            string status;
            string dir = Export("tabPageFACut", true, out status);

            // With profile sorting on, each file sits in a folder named after its profile, and the
            // profile's '*' appears as '-'. For example, PD168*8 becomes the folder PD168-8.
            Assert.Equal(new[] { "PD168-8/A1++P1.t2f", "PD76-4/A14++P14.t2f", "PD76-4/A15++P15.t2f", "PL20/A5++P5.t2f",
                "RHS120-80-5/A9-1++P10-1.t2f", "RHS120-80-5/A9-2++P10-2.t2f" }, Files(dir));
            // The counts 6 and 4 match the six files above and the four parts checked below as
            // failed.
            Assert.StartsWith(string.Format(LocaleStrs.SExportNumberResultStatus, 6, 4), status);

            List<string[]> rows = Workbook(dir, "Tekla2023*.xlsx");
            Assert.Contains(LocaleStrs.SExportT2F, rows.Select(r => r[0]));
            foreach (string failed in new[] { "A2++P2", "A3++P3", "A4++P4", "A6++P6" })
            {
                Assert.Contains(string.Format(LocaleStrs.SCannotExportFile, ""), rows.Single(r => r[0] == failed)[2]);
            }
        }
    }
}
