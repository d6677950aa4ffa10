using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tekla.Structures.Model;
using Xunit;

namespace TeklaForm.Tests
{
    /// <summary>The screen from another version that exports parts cut by bent pipes, and its check.</summary>
    public class FormFilterExportTests : IDisposable
    {
        private static readonly string[] BentCutParts = { "P60", "P61", "P62", "P63", "P64", "P65", "P66", "P67" };

        public void Dispose()
        {
            Sample.Open();
        }

        /// <summary>
        /// This version's sorting sends a part cut by a bent pipe to IFC or to none, never to X2T, so
        /// the button finds no bent-pipe part among the X2T ones (P66's cuts are straight) and
        /// exports nothing.
        /// </summary>
        [Fact]
        public void ContainBentExportsNoPartSinceNoBentPipePartSortsToX2T()
        {
            Sample.Open(Sample.TestModel("BentCuts.xml"));
            string folder = Sample.NewFolder();
            new Tekla.Structures.Model.UI.ModelObjectSelector().Select(new ArrayList(BentCutParts.Select(p => RulesTests.Parts(p)[0]).ToList()));

            var messages = Ui.RunAnswering(() =>
            {
                using (FormFilterExport form = new FormFilterExport())
                {
                    Ui.Get<TextBox>(form, "textBox1").Text = folder;
                    Ui.Click(form, "btnContainBent_Click");
                }
            });

            Assert.Empty(messages);
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }

        /// <summary>
        /// The bent-pipe overload on a main pipe cut in each position, the cut's part being passed as
        /// FormFilterExport passes it (the part itself as main part, X2T, main-part check).
        /// Flags: Other, bentOther, cylOther, failOther.
        /// </summary>
        [Theory]
        [InlineData("P60", FileExtension.FENone, true, true, false, false)]   // special: axis along the arc's normal
        [InlineData("P61", FileExtension.FENone, true, true, false, false)]   // special: axis across the normal
        [InlineData("P62", FileExtension.FENone, true, false, true, false)]   // general: axis misses the centre
        [InlineData("P63", FileExtension.FENone, true, false, true, false)]   // general: through the centre at a slant
        [InlineData("P64", FileExtension.FEIFC, true, false, false, true)]    // bent polybeam without an arc point
        [InlineData("P65", FileExtension.FEIFC, true, false, false, true)]    // curved beam
        [InlineData("P66", FileExtension.FEX2T, false, false, false, false)]  // straight cut with a straight cut
        [InlineData("P67", FileExtension.FENone, true, true, false, false)]   // straight cut whose own cut is bent
        public void CheckBooleanPartsTellsWhereTheBentPipesCut(string partPos, FileExtension expected,
            bool other, bool bentOther, bool cylOther, bool failOther)
        {
            Sample.Open(Sample.TestModel("BentCuts.xml"));
            Part part = RulesTests.Parts(partPos)[0];
            bool[] flags = new bool[4];

            FileExtension result = new ExtensionSorter(FileFormat.Tekla2TubesT).CheckBooleanParts(part, FileExtension.FEX2T,
                CheckedPartType.CPTMainPart, part, ref flags[0], ref flags[1], ref flags[2], ref flags[3]);

            Assert.Equal(expected, result);
            Assert.Equal(new[] { other, bentOther, cylOther, failOther }, flags);
        }
    }
}
