/*
 * Exercises helper code through xUnit: command-line switch parsing and start-mode choice, small
 * text and list helpers, starting and killing processes by name, a numeric id generator, TCP
 * client timeouts, and translation from per-language files chosen by the thread's UI culture. The
 * TCP test changes the static csOtherStuff.TCPTimeoutShort and restores it in a finally block.
 * TranslateTests resets the UI culture and its Scratch on dispose, so each test leaves shared
 * state as it found it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ClueTypeSelector;
using Xunit;

namespace Translator.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void CommandLine_ParamsAndTheirValues()
        {
            // The first entry is the program name and "/Verbose" is mixed case, so the next check
            // shows that switch lookup ignores case.
            string[] args = { "Translator.exe", "/Verbose", "/lang=de", "/proxy=yes" };
            Assert.True(csOtherStuff.ThereIsThisParam(args, "/verbose"));
            Assert.True(csOtherStuff.ThereIsThisParam(args, "/lang"));
            // "/verbosemini" is absent even though "/Verbose" is its prefix, so lookup needs the
            // whole name.
            Assert.False(csOtherStuff.ThereIsThisParam(args, "/verbosemini"));

            // With true the value follows "=" in the same argument; with false, as on the next
            // line, it is the following argument.
            Assert.Equal("de", csOtherStuff.GetThisParamValue(args, "lang", true));
            Assert.Equal("de", csOtherStuff.GetThisParamValue(new[] { "/lang", "de" }, "lang", false));
            // "l" is only a prefix of "lang", so no value is found and the result is empty.
            Assert.Equal(string.Empty, csOtherStuff.GetThisParamValue(args, "l", true));

            // "proxy=yes" reads as true; a missing "updates" gives false here but true for the
            // negative variant, and "NO" in any case makes the negative variant false.
            Assert.True(csOtherStuff.GetThisParamValue_ToBoolPositive(args, "proxy", true));
            Assert.False(csOtherStuff.GetThisParamValue_ToBoolPositive(args, "updates", true));
            Assert.True(csOtherStuff.GetThisParamValue_ToBoolNegative(args, "updates", true));
            Assert.False(csOtherStuff.GetThisParamValue_ToBoolNegative(new[] { "/updates=NO" }, "updates", true));
        }

        /// <summary>
        /// No switch means Server, and "/ClientMSI" must not be taken as "/client".
        /// </summary>
        [Theory]
        [InlineData("Translator.exe", csTypeOfStart.TypeOfStart.Server)]
        [InlineData("Translator.exe /client", csTypeOfStart.TypeOfStart.ClientGUI)]
        [InlineData("Translator.exe /ClientMSI", csTypeOfStart.TypeOfStart.ClientMSI)]
        public void CommandLine_ChoosesTheTypeOfStart(string commandLine, csTypeOfStart.TypeOfStart type)
        {
            Assert.Equal(type, csTypeOfStart.GetTypeOfStart(commandLine));
        }

        [Fact]
        public void TextHelpers()
        {
            // A language pair matches its reversal but not a different pair.
            Assert.True(csOtherStuff.IsEqualDicts("en-de", "de-en"));
            Assert.False(csOtherStuff.IsEqualDicts("en-de", "en-fr"));
            // Longer text is cut to the limit and gets "..." added; text at the limit stays as it
            // is.
            Assert.Equal("abc...", csOtherStuff.MaxString("abcdef", 3));
            Assert.Equal("abc", csOtherStuff.MaxString("abc", 3));
            Assert.Equal("Hello there", csOtherStuff.ReplaceIgnore("Hello WORLD", "world", "there"));
            Assert.True(csOtherStuff.IsValidEmail("info@clue.se"));
            Assert.False(csOtherStuff.IsValidEmail("info@clue"));
            // "seven" does not parse, so the default 7 comes back.
            Assert.Equal(7, csOtherStuff.StringToInt("seven", 7));
            // Only the first 27 characters, the error name and code, are compared.
            Assert.Equal("ConnectionRefused (10061): ", csOtherStuff.ErrorWithSocketError(new SocketException(10061)).Substring(0, 27));

            ListViewItem[] items = csOtherStuff.RemoveDuplicates(new[] { new ListViewItem("a"), new ListViewItem("b"), new ListViewItem("a") });
            // The later "a" is kept, so the result is "b" then "a".
            Assert.Equal(new[] { "b", "a" }, Array.ConvertAll(items, i => i.Text));
        }

        [Fact]
        public void Processes_AreStartedFoundAndKilledByName()
        {
            // Copying /bin/sleep under a unique name gives a process the test can look up and kill
            // by name; this needs a Unix host.
            string exe = Path.Combine(Path.GetTempPath(), "cluetestsleep");
            File.Copy("/bin/sleep", exe, true);
            try
            {
                csOtherStuff.StartProcess(exe, "30");
                // Lookup with ".exe" appended still finds the process.
                Assert.True(csMessageBoxx.FindProcessByName("cluetestsleep.exe"));

                csMessageBoxx.KillThisByName(new[] { "cluetestsleep" });
                // Killing may finish late, so this waits up to 50 × 100 ms = 5 s for the process
                // to go.
                for (int i = 0; i < 50 && csMessageBoxx.FindProcessByName("cluetestsleep"); i++) Thread.Sleep(100);
                Assert.False(csMessageBoxx.FindProcessByName("cluetestsleep"));
                Assert.Contains(nameof(Processes_AreStartedFoundAndKilledByName), csMessageBoxx.GetCallStack());
            }
            finally
            {
                // The copy is removed even when an assertion fails.
                File.Delete(exe);
            }
        }

        [Fact]
        public void NumericGuid_GivesANewNumberEachRead()
        {
            cNumericGuid g = new cNumericGuid();
            string[] ids = new string[20];
            // Twenty reads of the property must give distinct values of at most seven digits.
            for (int i = 0; i < ids.Length; i++) ids[i] = g.StringNumericGuid;

            Assert.Equal(ids.Length, new System.Collections.Generic.HashSet<string>(ids).Count);
            Assert.All(ids, id => Assert.InRange(long.Parse(id), 0, 9999999));
        }

        [Fact]
        public void TcpClient_TakesTheGivenTimeoutOverTheShortOne()
        {
            // Port 0 lets the system pick a free port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            try
            {
                // A timeout of 0 falls back to TCPTimeoutShort, so the receive timeout is 300.
                csOtherStuff.TCPTimeoutShort = 300;
                using (TcpClient c = cMyTcpClient.GiveMeTcpClient(0, "localhost", port))
                    Assert.Equal(300, c.ReceiveTimeout);
                // An explicit 700 is used instead of the short value.
                using (TcpClient c = cMyTcpClient.GiveMeTcpClient(700, "localhost", port))
                {
                    Assert.True(c.Connected);
                    Assert.Equal(700, c.SendTimeout);
                }
            }
            finally
            {
                // Restored so later tests see the static value as before.
                csOtherStuff.TCPTimeoutShort = 0;
                l.Stop();
            }
        }
    }

    public class TranslateTests : IDisposable
    {
        readonly Scratch scratch = new Scratch();
        const string Advice = "\n\nPlease manually check these things and than try again. (Maybe a friend will help you.)";

        public void Dispose()
        {
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
            scratch.Dispose();
        }

        [Fact]
        public void ATextIsTranslatedFromTheLanguageFileOfTheUsersLanguage()
        {
            // The language file holds tab-separated pairs, with line breaks written as a backslash
            // and "n".
            FileIO.StreamWriter_Write_And_Close(Path.Combine(csSpecialF.Application_ExecutableDirectory, "Languages", "de.txt"), false,
                "Already running\tLäuft schon\n" + Advice.Replace("\n", "\\n") + "\t\\n\\nBitte prüfen Sie das von Hand.\n", true);
            // A German UI culture makes GetTrans use de.txt.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");

            // The escaped key matches the real line breaks in Advice, and the value comes back
            // with real line breaks.
            Assert.Equal("\n\nBitte prüfen Sie das von Hand.", Translate.GetTrans(Advice));
            Assert.Equal("Server is not installed!", Translate.GetTrans("Server is not installed!"));
            // For "fr" or an empty language the text comes back unchanged.
            Assert.Equal(Advice, Translate.GetTrans("fr", Advice));
            Assert.Equal(Advice, Translate.GetTrans(string.Empty, Advice));
        }
    }
}
