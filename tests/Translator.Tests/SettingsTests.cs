/*
 * Each test writes a setting or log line through csOtherStuff, cServerLogFileFN or FileIO against
 * the real files and registry, then checks the stored text and the value read back; Scratch
 * restores the files and Dispose resets VerboseMiniMode.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Xunit;

namespace Translator.Tests
{
    public class SettingsTests : IDisposable
    {
        readonly Scratch scratch = new Scratch();

        public void Dispose()
        {
            csOtherStuff.VerboseMiniMode = false;
            scratch.Dispose();
        }

        [Fact]
        public void ProxyUI_IsYesWithoutAFileAndReadsBackWhatWasStored()
        {
            // With no proxy file the value is Yes; Force is stored as the upper-case word.
            Assert.Equal(csOtherStuff.eProxy_UI.Yes, csOtherStuff.Proxy_UI);

            csOtherStuff.Proxy_UI = csOtherStuff.eProxy_UI.Force;
            Assert.Equal("FORCE", Scratch.Read(csSpecialF.ProxyUI_txt_File3));
            Assert.Equal(csOtherStuff.eProxy_UI.Force, csOtherStuff.Proxy_UI);

            // With the first path removed, a lower-case "no" in the second path is expected to
            // read as No.
            File.Delete(csSpecialF.ProxyUI_txt_File);
            File.WriteAllText(csSpecialF.ProxyUI_txt_File2, "no");
            Assert.Equal(csOtherStuff.eProxy_UI.No, csOtherStuff.Proxy_UI);
        }

        [Fact]
        public void AutomaticUpdates_AreWrittenAsYesOrNo()
        {
            // Off is expected as NO and on as YES, checked in two different file paths.
            csOtherStuff.AutomaticUpdates_Enabled = false;
            Assert.False(csOtherStuff.AutomaticUpdates_Enabled);
            Assert.Equal("NO", Scratch.Read(csSpecialF.AutomaticUpdates_txt_File2));

            csOtherStuff.AutomaticUpdates_Enabled = true;
            Assert.Equal("YES", Scratch.Read(csSpecialF.AutomaticUpdates_txt_File));
        }

        [Fact]
        public void ServerPort_FallsBackTo8001BelowOne()
        {
            csOtherStuff.NetworkServerPort = 8123;
            Assert.Equal("8123", Scratch.Read(csSpecialF.ServerPort_txt_File));
            Assert.Equal(8123, csOtherStuff.NetworkServerPort);

            // Zero falls back to 8001, and the fallback is written to the file as well.
            csOtherStuff.NetworkServerPort = 0;
            Assert.Equal(8001, csOtherStuff.NetworkServerPort);
            Assert.Equal("8001", Scratch.Read(csSpecialF.ServerPort_txt_File));
        }

        [Fact]
        public void PreferredServer_IsStoredWithoutBackslashes()
        {
            // Backslashes on both ends of the UNC form are stripped before the value is returned
            // and stored.
            csOtherStuff.NetworkServer = @"\\clueserver\";

            Assert.Equal("clueserver", csOtherStuff.NetworkServer);
            Assert.Equal("clueserver", Scratch.Read(csSpecialF.PreferredServer_txt_File3));
        }

        [Fact]
        public void LicenceServiceWait_Is90SecondsByDefaultAndAtLeastHalfASecond()
        {
            Assert.Equal(90000, csOtherStuff.GetWaitTimeLicenceService());
            // With no file the wait is 90000 ms; a stored 20 reads as 500, the half-second floor.
            FileIO.StreamWriter_Write_And_Close(csSpecialF.Wait_txt_File, false, "20", true);
            Assert.Equal(500, csOtherStuff.GetWaitTimeLicenceService());
        }

        [Fact]
        public void ClientSetupRecord_IsSavedAndLoaded()
        {
            csOtherStuff.ClueClientSetup = new sClueClientSetup();

            Assert.IsType<sClueClientSetup>(FileIO.FileStream_DeSerialize_And_Close(csSpecialF.ClueClientSetup_db));
        }

        [Fact]
        public void ErrorLog_HasTheDateUserMessageAndCallStack()
        {
            csOtherStuff.WriteError_Clue_Documents(new Exception("disk full"));

            string line = Scratch.Read(csSpecialF.Clue_txt_File);
            // A date and time, the user in brackets, the message, then the call stack, which names
            // this test.
            Assert.Matches(@"^\S+ \S+.* \(" + Regex.Escape(Environment.UserName) + @"\): disk full\r\nCall stack:\r\n", line);
            Assert.Contains(nameof(ErrorLog_HasTheDateUserMessageAndCallStack), line);
            Assert.EndsWith("\r\n", line);
        }

        [Fact]
        public void DebugLog_IsWrittenOnlyInVerboseMode()
        {
            // With the verbose flags at their defaults no debug file appears; VerboseMiniMode
            // alone writes a "[date] text" line.
            csOtherStuff.WriteDebug("not written");
            Assert.False(File.Exists(csSpecialF.Clue_Debug_txt_File));

            csOtherStuff.VerboseMiniMode = true;
            csOtherStuff.WriteDebug("written");
            Assert.Matches(@"^\[.+\] written$", Scratch.Read(csSpecialF.Clue_Debug_txt_File));
        }

        [Fact]
        public void LicenceServiceLog_IsWrittenWhenItsMarkerFileExists()
        {
            // An empty LogEnabled.txt in the common configs folder turns the service log on.
            FileIO.StreamWriter_Write_And_Close(Path.Combine(csSpecialF.ConfigsFolderCommon, "LogEnabled.txt"), false, string.Empty, true);

            cServerLogFileFN.Write("service started");

            Assert.Equal("service started", Scratch.Read(csSpecialF.ClueLicenceService_LOG_File));
        }

        [Fact]
        public void Registry_KeysAreWrittenFoundAndDeleted()
        {
            const string key = @"SOFTWARE\ClueTests";
            try
            {
                // Writing takes the full hive prefix while reading takes a path under
                // HKEY_LOCAL_MACHINE; writing needs rights to that hive.
                Assert.True(csOtherStuff.WriteRegistryKey(@"HKEY_LOCAL_MACHINE\" + key + @"\App", "DisplayName", "Clue Tests"));
                Assert.Equal("Clue Tests", csOtherStuff.ReadRegistryKey(key + @"\App", "DisplayName"));
                // DisplayName matches case-insensitively and the found key path comes back; with
                // "App" as a fourth argument the result is expected to be null.
                Assert.EndsWith(key + @"\App", csOtherStuff.FindRegistryKey(Registry.LocalMachine, key, "clue tests"), StringComparison.OrdinalIgnoreCase);
                Assert.Null(csOtherStuff.FindRegistryKey(Registry.LocalMachine, key, "clue tests", "App"));

                csOtherStuff.DelReg(key);
                Assert.False(csOtherStuff.ExistsRegistryKey(Registry.LocalMachine, key, "Clue Tests"));
            }
            finally
            {
                // Runs even when an assertion fails; false keeps it quiet if DelReg already
                // removed the key.
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
        }
    }
}
