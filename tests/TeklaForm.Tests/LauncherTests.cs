/*
 * Starts the launcher form where no Tekla Structures runs, walks its whole control tree to read
 * whether each radio button is enabled, then calls the select-version click handler with nothing
 * chosen. It checks that the form is neither closed nor hidden and that no message was shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TeklaForm.Tests
{
    /// <summary>The launcher (assembly SelectForm), started here where no Tekla Structures runs.</summary>
    public class LauncherTests
    {
        [Fact]
        public void WithoutTeklaNoVersionIsOfferedAndSelectingNothingKeepsTheWindowOpen()
        {
            // The starting values are the failing ones (null, disposed, hidden), so the asserts
            // pass only if the action actually ran and read the form.
            bool[] enabled = null;
            bool disposed = true, visible = false;
            List<string> messages = Ui.RunAnswering(() =>
            {
                using (TeklaForm.SelectForm form = new TeklaForm.SelectForm())
                {
                    form.Show();
                    // Lets the shown form handle its pending messages before the buttons are read,
                    // so their enabled state is the one the form settles on.
                    Application.DoEvents();
                    enabled = Descendants(form).OfType<RadioButton>().Select(r => r.Enabled).ToArray();

                    Ui.Click(form, "btnSelVer_Click");
                    Application.DoEvents();
                    disposed = form.IsDisposed;
                    visible = form.Visible;
                }
            });

            // A new bool[9] is nine false values, so this requires exactly nine radio buttons to
            // be found, every one disabled.
            Assert.Equal(new bool[9], enabled);
            Assert.False(disposed);
            Assert.True(visible);
            Assert.Empty(messages);
        }

        /// <summary>
        /// Depth-first and pre-order: each child is yielded before its own children, so radio
        /// buttons inside panels or group boxes are found too.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
