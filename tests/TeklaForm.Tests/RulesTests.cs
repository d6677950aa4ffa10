/*
 * Tests the rules beneath the export jobs, each on parts looked up by PART_POS.
 * ExtensionSorter.SelectExtension chooses a format and gives a remark. NamingTool.GetFileName
 * builds names, with two tools sharing one weld dictionary. TeklaConvert.GetFile writes a part's
 * file, and its bolt spacing is checked. Parts runs a Tekla filter on the open model, and each
 * test opens the model it needs. Dispose reopens the sample afterwards, since xUnit disposes the
 * class instance after every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Model;
using Xunit;

namespace TeklaForm.Tests
{
    /// <summary>The rules the export jobs rest on: sorting, naming and writing one part's file.</summary>
    public class RulesTests : IDisposable
    {
        /// <summary>Later tests expect the sample model with its own selection.</summary>
        public void Dispose()
        {
            // Runs after each test, so a test that opened BentCuts, BoltedParts or SameWelds does
            // not leave that model for the next one.
            Sample.Open();
        }

        /// <summary>The model's parts with this PART_POS, in file order.</summary>
        internal static List<Part> Parts(string partPos)
        {
            // One filter item: the part's position number equals partPos as a string.
            BinaryFilterExpressionCollection filter = new BinaryFilterExpressionCollection
            {
                new BinaryFilterExpressionItem(new BinaryFilterExpression(new PartFilterExpressions.PositionNumber(),
                    StringOperatorType.IS_EQUAL, new StringConstantFilterExpression(partPos)))
            };
            // Runs the filter on the model currently open, so the result depends on which model
            // Sample.Open last loaded.
            ModelObjectEnumerator found = new Model().GetModelObjectSelector().GetObjectsByFilter(filter);
            List<Part> parts = new List<Part>();
            while (found.MoveNext())
            {
                parts.Add((Part)found.Current);
            }
            // Fails here with an assertion, not later with an index error, when a caller's [0]
            // would find no part.
            Assert.NotEmpty(parts);
            return parts;
        }

        /// <summary>
        /// The sample's parts (model null) and BoltedParts.xml's tubes, on the first tab and, where
        /// the outcome differs, the second (which takes only T2T parts, contour plates included).
        /// </summary>
        [Theory]
        [InlineData(null, "P1", FileFormat.Tekla2TubesT, FileExtension.FET2T, "")]
        [InlineData(null, "P2", FileFormat.Tekla2TubesT, FileExtension.FEX2T, "cut of a cut")]
        [InlineData(null, "P2", FileFormat.Tekla2FACut, FileExtension.FENone, "cut of a cut")]
        [InlineData(null, "P3", FileFormat.Tekla2TubesT, FileExtension.FEIFC, "IFC-only profile")]
        [InlineData(null, "P4", FileFormat.Tekla2TubesT, FileExtension.FENone, "boolean add")]
        [InlineData(null, "P5", FileFormat.Tekla2TubesT, FileExtension.FENone, "contour plate")]
        [InlineData(null, "P5", FileFormat.Tekla2FACut, FileExtension.FET2T, "")]
        [InlineData(null, "P6", FileFormat.Tekla2TubesT, FileExtension.FENone, "bent cut")]
        [InlineData(null, "P11", FileFormat.Tekla2TubesT, FileExtension.FENone, "curved beam")]
        [InlineData(null, "P13", FileFormat.Tekla2TubesT, FileExtension.FENone, "unknown profile")]
        [InlineData("BoltedParts.xml", "P51", FileFormat.Tekla2TubesT, FileExtension.FEIFC, "bolted to a curved beam")]
        [InlineData("BoltedParts.xml", "P52", FileFormat.Tekla2TubesT, FileExtension.FEIFC, "bolted to a curved beam")]
        [InlineData("BoltedParts.xml", "P53", FileFormat.Tekla2TubesT, FileExtension.FEIFC, "bolted to a curved beam")]
        [InlineData("BoltedParts.xml", "P54", FileFormat.Tekla2TubesT, FileExtension.FET2T, "")]
        public void SelectExtensionSortsThePartAndSaysWhy(string model, string partPos, FileFormat format, FileExtension expected, string cause)
        {
            // A null model name opens the default sample, and otherwise the named test model is
            // opened.
            Sample.Open(model == null ? null : Sample.TestModel(model));
            Part part = Parts(partPos)[0];

            string remark;
            FileExtension actual = new ExtensionSorter(format).SelectExtension(part, out remark);

            Assert.Equal(expected, actual);
            // The expected remark is the cause text followed by the unsupported-formats suffix.
            // For example, P2 on Tekla2TubesT expects the cut-of-a-cut remark and then
            // SCannotExportFile formatted with "T2T".
            Assert.Equal(Remark(cause) + Unsupported(expected), remark);
        }

        private static string Remark(string cause)
        {
            switch (cause)
            {
                // An empty cause means the part was sorted with no complaint, so only the suffix
                // (empty for FET2T) is expected.
                case "": return "";
                case "cut of a cut": return string.Format(LocaleStrs.SBooleanHasBoolPart, LocaleStrs.SMainPart);
                // The subtype text comes from the enum's own ToString for that value, so it
                // matches however that value is printed.
                case "IFC-only profile": return UnknownProfile(string.Format(LocaleStrs.SCrossTypeAndName, ((ProfileItem.ProfileItemSubTypeEnum)3001).ToString(), "HEA200"));
                // Neither catalog knows the profile: the remark shows the unselected item's subtype and name.
                case "unknown profile": return UnknownProfile(string.Format(LocaleStrs.SCrossTypeAndName, "0", ""));
                case "boolean add": return string.Format(LocaleStrs.SBooleanAddError, LocaleStrs.SMainPart);
                case "contour plate": return string.Format(LocaleStrs.SUnsupportedPartType, LocaleStrs.SMainPart, LocaleStrs.SContourPlate);
                case "bent cut": return LocaleStrs.SBooleanBentPolyBeamError;
                case "curved beam": return string.Format(LocaleStrs.SUnsupportedPartType, LocaleStrs.SMainPart, LocaleStrs.SCurvedBeam);
                case "bolted to a curved beam": return string.Format(LocaleStrs.SUnsupportedPartType, LocaleStrs.SBoltedPart, LocaleStrs.SCurvedBeam);
                // An unknown cause throws, so a mistyped InlineData cause fails the test rather
                // than silently expecting no remark.
                default: throw new ArgumentException(cause);
            }
        }

        private static string UnknownProfile(string profileInfo)
        {
            // The main-part unknown-cross-type error, then ", " and the subtype-and-name text.
            return string.Format(LocaleStrs.SUnknownCrossTypeError, LocaleStrs.SMainPart) + ", " + profileInfo;
        }

        /// <summary>What the remark ends with for each result: the formats the part can't go to.</summary>
        private static string Unsupported(FileExtension result)
        {
            // FET2T falls to the default and gets nothing appended. The other results name the
            // formats the part cannot go to.
            switch (result)
            {
                case FileExtension.FEX2T: return string.Format(LocaleStrs.SCannotExportFile, "T2T");
                case FileExtension.FEIFC: return string.Format(LocaleStrs.SCannotExportFile, "T2T/X2T");
                // Even a part that goes nowhere gets the message, formatted with an empty list of
                // formats.
                case FileExtension.FENone: return string.Format(LocaleStrs.SCannotExportFile, "");
                default: return "";
            }
        }

        /// <summary>
        /// Posts P31: [0] and [1] sit in one assembly with different welds, [2] is [0]'s twin in the
        /// other assembly A30. Each is named by its own NamingTool sharing one weld dictionary, as
        /// the main form's ExportParts does.
        /// </summary>
        [Theory]
        [InlineData(false, true, 1, "P31", "P31-2", "P31", "P31-1")]
        [InlineData(true, true, 1, "A30++P31", "A30-2++P31-2", "A30++P31", "A30-1++P31-1")]
        [InlineData(false, true, 2, "P31", "P31", "", "")]
        [InlineData(true, true, 2, "A30++P31", "A30++P31", "", "")]
        [InlineData(false, false, 1, "P31", "P31", "", "")]
        public void SameNumberedPartsAreNumberedByTheirWelds(bool withAssembly, bool weldInfo, int second,
            string firstName, string secondName, string renamedFrom, string renamedTo)
        {
            // The rows compare posts[0] against posts[1] (same assembly, different welds) or
            // posts[2] (its twin in A30). For example, (false, true, 1) expects "P31", then
            // "P31-2", with the second call reporting that "P31" becomes "P31-1".
            Sample.Open(Sample.TestModel("SameWelds.xml"));
            List<Part> posts = Parts("P31");
            // Shared by both tools, so the second call sees the welds recorded for the first name.
            // This is how the numbering is triggered.
            Dictionary<string, List<SimpleWeld>> names = new Dictionary<string, List<SimpleWeld>>();
            KeyValuePair<string, string> firstRename, secondRename;

            // Each call uses a new NamingTool, so nothing but the shared dictionary carries state
            // between the two names.
            string first = new NamingTool(withAssembly, weldInfo, false, "out").GetFileName(posts[0], names, FileExtension.FET2T, out firstRename);
            string next = new NamingTool(withAssembly, weldInfo, false, "out").GetFileName(posts[second], names, FileExtension.FET2T, out secondRename);

            Assert.Equal(new[] { firstName, secondName }, new[] { first, next });
            // The first name never renames anything, so its rename's key is expected to be the
            // empty string.
            Assert.Equal("", firstRename.Key);
            // When the parts match or weld info is off, the second call reports ("", "") and no
            // rename.
            Assert.Equal(new KeyValuePair<string, string>(renamedFrom, renamedTo), secondRename);
        }

        /// <summary>A bolt array's spacing is written only in its default position, not when a plane offset moves it.</summary>
        [Theory]
        [InlineData("P55", 2)]
        [InlineData("P56", 0)]
        public void ABoltArraysSpacingIsWrittenOnlyInItsDefaultPosition(string partPos, int distances)
        {
            Sample.Open(Sample.TestModel("BoltedParts.xml"));
            string folder = Sample.NewFolder();

            string partInfo;
            // Writes the part's T2T file into the folder with count 1. Only the file is checked,
            // not the returned extension or partInfo.
            new TeklaConvert(false, false, false, folder, FileFormat.Tekla2TubesT).GetFile(Parts(partPos)[0], partPos, 1, FileExtension.FET2T, out partInfo);

            using (ZipFile zip = new ZipFile(Path.Combine(folder, partPos + ".t2t")))
            {
                // Reads the XML of the archive's first entry and takes the first BoltGroup under
                // Bolts.
                XElement bolts = XDocument.Load(zip.GetInputStream(zip[0])).Root.Element("Bolts").Element("BoltGroup");
                // P55 in its default position expects two spacing values, and P56, moved by a
                // plane offset, expects none.
                Assert.Equal(distances, bolts.Element("BoltDistX").Elements().Count());
            }
        }

        /// <summary>
        /// P14 rather than P1 for the XML files: P1's slot offset puts a VersionStrs attribute named
        /// "0" into its file, which no XML reader accepts (reported, not worked around here).
        /// </summary>
        [Theory]
        [InlineData(FileFormat.Tekla2TubesT, FileExtension.FET2T, "P14", ".t2t")]
        [InlineData(FileFormat.Tekla2TubesT, FileExtension.FEX2T, "P2", ".x2t")]
        [InlineData(FileFormat.Tekla2TubesT, FileExtension.FEIFC, "P3", ".ifc")]
        [InlineData(FileFormat.Tekla2TubesT, FileExtension.FENone, "P4", null)]
        [InlineData(FileFormat.Tekla2TubesT, FileExtension.FET2T, null, null)]
        [InlineData(FileFormat.Tekla2FACut, FileExtension.FET2T, "P14", ".t2f")]
        [InlineData(FileFormat.Tekla2FACut, FileExtension.FEX2T, "P2", ".x2f")]
        public void GetFileWritesThePartsFileForItsExtension(FileFormat format, FileExtension ext, string partPos, string written)
        {
            Sample.Open();
            string folder = Sample.NewFolder();
            // A null partPos gives a null part, and the file name then falls back to "P0".
            Part part = partPos == null ? null : Parts(partPos)[0];

            string partInfo;
            FileExtension result = new TeklaConvert(false, false, false, folder, format).GetFile(part, partPos ?? "P0", 3, ext, out partInfo);

            // A null part always yields FENone, whatever extension was asked for.
            Assert.Equal(part == null ? FileExtension.FENone : ext, result);
            Assert.Equal("", partInfo);
            // Searches subfolders too, so a file written anywhere under the folder is counted.
            string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(Path.GetFileName).ToArray();
            // FENone (P4) and the null part must leave the folder completely empty.
            if (written == null)
            {
                Assert.Empty(files);
                return;
            }
            Assert.Equal(new[] { partPos + written }, files);
            string path = Path.Combine(folder, partPos + written);
            // IFC output is a plain-text STEP file: its header, a beam entity and the position as
            // a quoted string.
            if (ext == FileExtension.FEIFC)
            {
                string ifc = File.ReadAllText(path);
                Assert.StartsWith("ISO-10303-21;", ifc);
                Assert.Contains("IFCBEAM(", ifc);
                Assert.Contains(",'" + partPos + "',", ifc);
                return;
            }
            // The other formats are archives holding exactly one entry, named like the file
            // itself.
            using (ZipFile zip = new ZipFile(path))
            {
                ZipEntry entry = Assert.Single(zip.Cast<ZipEntry>());
                Assert.Equal(partPos + written, entry.Name);
                XElement root = XDocument.Load(zip.GetInputStream(entry)).Root;
                // The root is Tubest for every zipped format in the data, FACut's .t2f and .x2f
                // included.
                Assert.Equal("Tubest", root.Name.LocalName);
                Assert.Equal("3", (string)root.Attribute("Count"));
                Assert.Equal(partPos, (string)root.Element("Part").Element("PartPos"));
            }
        }
    }
}
