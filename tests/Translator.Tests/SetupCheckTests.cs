/*
 * Runs the set-up check window fTest, the listener tester and the waiting window in configuration
 * mode, so messages land in the desktop error file. The constructor stores a currently free port
 * as the program's server port, so the checks and the tests' own listeners meet on it. Helpers
 * click the Setup button and answer the host prompt or tester window from a UI.WhenShown timer
 * while the check's modal steps run.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Translator.Tests
{
    public class SetupCheckTests : IDisposable
    {
        readonly Scratch scratch = new Scratch();

        public SetupCheckTests()
        {
            csOtherStuff.ConfigurationMode = true;
            csOtherStuff.NetworkServerPort = FreePort();
        }

        public void Dispose()
        {
            csOtherStuff.ConfigurationMode = false;
            scratch.Dispose();
        }

        static int FreePort()
        {
            // Port 0 has the system pick a free port, which is read back and released for the code
            // under test.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static string[] Steps(fTest f)
        {
            return UI.Find<CheckedListBox>(f, "checkedListBox1").Items.Cast<string>().ToArray();
        }

        static void ClickSetup(fTest f)
        {
            // PerformClick does nothing unless the button can be selected, which needs its form
            // shown.
            f.Show();
            UI.Find<Button>(f, "button2").PerformClick();
        }

        static fTcpListenerTester RunListenerTest()
        {
            // Re-creating the tester empties the shared log queue; the watcher closes it once its
            // list has a first line.
            cTcpListenerTesterStaticFN.MYTcpListenerTesterCreate();
            UI.WhenShown<fTcpListenerTester>(t => t.listBox1.Items.Count > 0, t => t.Close());
            cTcpListenerTesterStaticFN.MYTcpListenerTester.ShowDialog();
            return cTcpListenerTesterStaticFN.MYTcpListenerTester;
        }

        [Fact]
        public void Start_ListsSevenStepsForTheServerAndTwoForTheClient()
        {
            Assert.Equal(7, Steps(new fTest(false)).Length);
            // The client check lists just these two steps, with their exact texts.
            Assert.Equal(new[] { "Installation of  Application Server - Done", "Sending File From Client To Server (Test) - Done" },
                Steps(new fTest(true)));
        }

        [Fact]
        public void ServerCheck_PassesTheListenerTestThenStopsAtServerNotInstalled()
        {
            fTest f = new fTest(false);
            CheckedListBox steps = UI.Find<CheckedListBox>(f, "checkedListBox1");
            UI.WhenShown<fTcpListenerTester>(t => t.listBox1.Items.Count > 0, t => t.Close());

            ClickSetup(f);

            // The server check's listener test ends with OK, only steps 0 and 1 are ticked, and
            // the check stops with the not-installed message and disposes the form.
            Assert.Equal(DialogResult.OK, cTcpListenerTesterStaticFN.MYTcpListenerTester.resu);
            Assert.Equal(new[] { 0, 1 }, steps.CheckedIndices.Cast<int>());
            Assert.Contains("Server is not installed!", Scratch.Read(csSpecialF.Clue_Error_Desktop_txt));
            Assert.True(f.IsDisposed);
        }

        static fTest RunClientCheck(string server)
        {
            fTest f = new fTest(true);
            UI.WhenShown<fHost>(h => true, h =>
            {
                h.IpTextBox.Text = server;
                // AcceptButton is the OK button, so this answers the prompt with OK.
                h.AcceptButton.PerformClick();
            });

            ClickSetup(f);
            return f;
        }

        [Fact]
        public void ClientCheck_ReportsAMissingServerAndConnectsToOneThatIsThere()
        {
            fTest f = RunClientCheck("nosuchserver");

            string shown = Scratch.Read(csSpecialF.Clue_Error_Desktop_txt);
            // An unknown server is reported as a missing \\nosuchserver path and as not running.
            Assert.Contains(@"Does not exist: \\nosuchserver", shown);
            Assert.Contains("Server not running!", shown);
            Assert.True(f.IsDisposed);

            // Here a folder named like the share stands in for it.
            string host = @"\\" + Dns.GetHostName();
            Directory.CreateDirectory(Path.Combine(host, "cClueContent"));
            // The listener on the stored port answers the check's connection attempt.
            TcpListener server = new TcpListener(IPAddress.Any, csOtherStuff.NetworkServerPort);
            server.Start();
            try
            {
                f = RunClientCheck(Dns.GetHostName());

                Assert.Equal(new[] { 0, 1 }, UI.Find<CheckedListBox>(f, "checkedListBox1").CheckedIndices.Cast<int>());
                // Passing both client steps enables button1.
                Assert.True(UI.Find<Button>(f, "button1").Enabled);
            }
            finally
            {
                server.Stop();
                Directory.Delete(host, true);
            }
        }

        [Fact]
        public void ListenerTest_ReceivesItsOwnByteOnAFreePort()
        {
            fTcpListenerTester t = RunListenerTest();

            Assert.Equal(DialogResult.OK, t.resu);
            string[] log = t.listBox1.Items.Cast<string>().ToArray();
            Assert.Equal("Starting tcp listener on: " + Dns.GetHostName() + ":" + csOtherStuff.NetworkServerPort, log[0]);
            // The tester sends one byte to its own listener; the log texts must match exactly,
            // spelling included.
            Assert.Contains("Received bytes: 1", log);
            Assert.Contains("Recieved data on listener.", log);
        }

        [Fact]
        public void ListenerTest_GivesAnErrorAndNoOKWhenThePortIsTaken()
        {
            TcpListener busy = new TcpListener(IPAddress.Any, csOtherStuff.NetworkServerPort);
            busy.Start();
            try
            {
                fTcpListenerTester t = RunListenerTest();

                Assert.NotEqual(DialogResult.OK, t.resu);
                // With the port already bound only two lines are logged and none says Started.
                Assert.Equal(2, t.listBox1.Items.Count);
                Assert.DoesNotContain("Started.", t.listBox1.Items.Cast<string>());
            }
            finally
            {
                busy.Stop();
            }
        }

        [Fact]
        public void WaitingWindow_SaysPleaseWaitUntilTheWaitIsOver()
        {
            csOtherStuff.Waiting_form = true;
            using (fWaiting f = new fWaiting())
            {
                // The flag is cleared from another thread after half a second while ShowMe runs;
                // afterwards the window must still be visible with its Please wait text.
                new Thread(() => { Thread.Sleep(500); csOtherStuff.Waiting_form = false; }).Start();
                f.ShowMe();

                Assert.True(f.Visible);
                Assert.Equal("Please wait...", UI.Find<Label>(f, "labWait").Text);
            }
        }
    }
}
