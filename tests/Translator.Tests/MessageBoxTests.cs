/*
 * Drives csMessageBoxx through real mMessageBox windows: each test arms a UI.WhenShown timer that
 * clicks or closes the window inside its modal loop, then checks the returned DialogResult or the
 * desktop error file. Dispose resets the static mode flags and restores the files Scratch saved,
 * so later tests start clean.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Translator.Tests
{
    public class MessageBoxTests : IDisposable
    {
        readonly Scratch scratch = new Scratch();

        public void Dispose()
        {
            // These flags are static; without the reset one test's mode would carry into the next.
            csOtherStuff.ConfigurationMode = false;
            csOtherStuff.VerboseMode = false;
            scratch.Dispose();
        }

        [Theory]
        [InlineData(MessageBoxButtons.OK, "cmdOK", DialogResult.OK)]
        [InlineData(MessageBoxButtons.YesNo, "cmdOK", DialogResult.Yes)]
        [InlineData(MessageBoxButtons.YesNoCancel, "cmdCancel", DialogResult.Cancel)]
        [InlineData(MessageBoxButtons.RetryCancel, "cmdCancel", DialogResult.Cancel)]
        public void EachButtonSetShowsItsButtonsAndAnswers(MessageBoxButtons buttons, string click, DialogResult answer)
        {
            string[] shown = null;
            // Records which of the four buttons are visible and enabled; if the expected one is
            // absent, closing the window keeps the test from hanging so the assertions can fail.
            UI.WhenShown<mMessageBox>(m => true, m =>
            {
                shown = new[] { "cmdOK", "cmdNo", "cmdCancel", "cmdRetry" }.Where(n => UI.Find<Button>(m, n).Visible && UI.Find<Button>(m, n).Enabled).ToArray();
                if (shown.Contains(click)) UI.Find<Button>(m, click).PerformClick();
                else m.Close();
            });

            Assert.Equal(answer, csMessageBoxx.Show("Go on?", "Translator", buttons, MessageBoxIcon.Question));
            Assert.Contains(click, shown);
            // OK shows one button, YesNoCancel three, YesNo and RetryCancel two; for YesNo, cmdOK
            // is expected to answer Yes.
            Assert.Equal(buttons == MessageBoxButtons.OK ? 1 : buttons == MessageBoxButtons.YesNoCancel ? 3 : 2, shown.Length);
        }

        [Fact]
        public void TimedMessage_ClosesItself()
        {
            Stopwatch w = Stopwatch.StartNew();
            // Closing after 8 seconds is only a fallback; the message should close itself within
            // 0.9 to 5 seconds.
            using (UI.WhenShown<mMessageBox>(m => w.ElapsedMilliseconds > 8000, m => m.Close()))
                csMessageBoxx.Show(1, "Closes by itself.");

            Assert.InRange(w.ElapsedMilliseconds, 900, 5000);
        }

        [Fact]
        public void SnoozedMessage_StaysAwayUntilItsTimeIsUp()
        {
            // A new GUID as the key, so no stored snooze entry matches beforehand.
            string md5 = Guid.NewGuid().ToString();
            UI.WhenShown<mMessageBox>(m => true, m =>
            {
                // The second snooze choice is expected to be stored as hour 1.
                UI.Find<ComboBox>(m, "cbSnoozeTime").SelectedIndex = 1;
                UI.Find<Button>(m, "cmdOK").PerformClick();
            });
            Assert.Equal(DialogResult.OK, csMessageBoxx.Show("An update is ready.", true, md5));

            bool shownAgain = false;
            // While snoozed, the call must return None without any window appearing.
            using (UI.WhenShown<mMessageBox>(m => true, m => { shownAgain = true; m.Close(); }))
                Assert.Equal(DialogResult.None, csMessageBoxx.Show("An update is ready.", true, md5));
            Assert.False(shownAgain);
            Assert.Equal(1, csMessageBoxx.TheSnoozeInfo.Single(s => s.MD5 == md5).hour);
        }

        [Fact]
        public void ConfigurationMode_WritesTheMessagesToTheDesktopFile()
        {
            csOtherStuff.ConfigurationMode = true;

            // An empty message is expected as "(no text)" after the user bracket, and the line's
            // call stack names this test.
            csMessageBoxx.Show(string.Empty);
            // Not written until VerboseMode is on.
            csMessageBoxx.Show(true, "Only when verbose");
            string written = Scratch.Read(csSpecialF.Clue_Error_Desktop_txt);
            Assert.Contains("): (no text)" + Environment.NewLine, written);
            Assert.Contains(nameof(ConfigurationMode_WritesTheMessagesToTheDesktopFile), written);
            Assert.DoesNotContain("Only when verbose", written);

            csOtherStuff.VerboseMode = true;
            csMessageBoxx.Show(true, "Only when verbose");
            Assert.Contains("Only when verbose", Scratch.Read(csSpecialF.Clue_Error_Desktop_txt));
        }

        [Fact]
        public void LicenceService_OffersTheInstallerWhenItIsMissing()
        {
            csOtherStuff.ConfigurationMode = true;
            // With no licence service installed, each start route should log its own not-installed
            // text followed by the install question.
            using (cServiceManager m = new cServiceManager())
            {
                Assert.False(m.IsInstalled_());
                m.StartService_cClueLicenceService();
                m.StartServiceSC_cClueLicenceService();
            }

            string written = Scratch.Read(csSpecialF.Clue_Error_Desktop_txt);
            Assert.Contains("The Clue Licence Service could not be found.\n\nWould you like to install it now?", written);
            Assert.Contains("The Clue Licence Service is not installed.\n\nWould you like to install it now?", written);
        }
    }
}
