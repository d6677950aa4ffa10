/*
 * Checks the start of the main form: with a model it comes up active and titled with the model's
 * version; the machine-name hash is 32 uppercase hex digits; and with no model the form stays
 * inactive and shows exactly one message box.
 */
using System;
using Xunit;

namespace TeklaForm.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormComesUpActiveTitledWithTheModelsVersion()
        {
            Sample.Open();
            Ui.Run(() =>
            {
                using (frmBriteroWizard form = new frmBriteroWizard())
                {
                    Assert.True(form.IsActive);
                    Assert.Equal("BriteroWizard v1.5.4 Tekla2023", form.Text);
                }
            });
        }

        /// <summary>The start is reported with the machine's name as its MD5, two hex digits a byte.</summary>
        [Fact]
        public void TheMachineIsNamedByItsWholeMd5()
        {
            // This is MD5 of "abc" written with two uppercase hex digits for each of its 16 bytes.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", md5.encrypt("abc"));
        }

        [Fact]
        public void WithoutAModelTheFormStaysInactiveAndSaysSo()
        {
            // Clearing the variable leaves no model. Open in finally restores it so that later
            // tests still find one.
            Environment.SetEnvironmentVariable("TEKLA_MODEL", null);
            try
            {
                bool active = true;
                var messages = Ui.RunAnswering(() =>
                {
                    using (frmBriteroWizard form = new frmBriteroWizard())
                    {
                        active = form.IsActive;
                    }
                });
                Assert.False(active);
                // RunAnswering closes each message box and collects its text, so this checks that
                // exactly one failure message was shown.
                Assert.Equal(new[] { LocaleStrs.SInitializeFailue.Replace("{0}", GlobalStrs.TeklaVersion) + LocaleStrs.SPleaseCheckVesion }, messages);
            }
            finally
            {
                Sample.Open();
            }
        }
    }
}
