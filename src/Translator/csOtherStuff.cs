/*
 * Holds application-wide settings and helpers in one static class. Most settings are read lazily
 * from small text files or serialized files and kept in a private field. Their setters write the
 * same value to up to three redundant files. The class also parses command-line parameters, writes
 * error and debug logs that fall back through several file locations, reads, writes and deletes
 * registry keys under the local machine hive, launches processes, and checks the environment
 * (administrator membership, single instance, old Windows versions). Many getters keep their first
 * result, so later edits to the backing files are not seen until the process restarts. Nearly
 * every helper swallows its exceptions and returns a default instead of throwing.
 */
#region

using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ClueTypeSelector;
using System.Security.Principal;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

#endregion

namespace Translator
{
    public static class csOtherStuff
    {
        /// <summary>
        /// Three proxy-UI states. Yes is the fallback whenever nothing readable is stored or the
        /// stored text is not recognised.
        /// </summary>
        public enum eProxy_UI
        {
            Yes, No, Force
        }

        /// <summary>
        /// Converts the enum to the text that Proxy_UI's setter writes. It starts from the Yes text
        /// and replaces it only for Force or No, so any other value, including an undefined cast,
        /// is stored as the Yes text. It uses the same two TamperGuard.be numbers that
        /// HumanString_ToeProxy_UI compares against, so the two methods round-trip.
        /// </summary>
        private static string eProxy_UI_ToHumanString(eProxy_UI t)
        {
            string r = TamperGuard.be(-883098429);
            if (t == eProxy_UI.Force)
            {
                r = TamperGuard.be(-883098423);
            }
            else if (t == eProxy_UI.No)
            {
                r = TamperGuard.be(-883097803);
            }

            return r;
        }


        /// <summary>
        /// Turns stored text back into eProxy_UI. Both comparisons ignore case, and any text that
        /// matches neither the No text nor the Force text yields Yes, including an empty or missing
        /// line.
        /// </summary>
        public static eProxy_UI HumanString_ToeProxy_UI(string s)
        {
            eProxy_UI r = eProxy_UI.Yes;

            // A null argument becomes empty so that ToUpper cannot throw; empty then falls through
            // to the Yes default.
            if (s == null) s = string.Empty;
            s = s.ToUpper();

            if (s.Equals(TamperGuard.be(-883097803), StringComparison.OrdinalIgnoreCase))
            {
                r = eProxy_UI.No;
            }
            else if (s.Equals(TamperGuard.be(-883098423), StringComparison.OrdinalIgnoreCase))
            {
                r = eProxy_UI.Force;
            }

            return r;
        }


        #region STATIC VARIABLES

        public const int WhoYouAreComparatorInt = 11001;
        public const string ClueVersion = "9.1.";
        public const string NetworkServerPortString = "%PORT%";
        public static int AppTypeOfStart = 0;
        public static int AppTypeOfStart2 = 0;
        /// <summary>
        /// Created once during type initialization and shared by every user of the field.
        /// </summary>
        public static cMyTimer ApplicationLifeTime = new cMyTimer();
        public static object LicensingFileOld = null;
        /// <summary>
        /// A single Font instance, size 9, built during type initialization and shared by
        /// everything that reads this field. Disposing it in one place would affect every other
        /// user.
        /// </summary>
        public static Font DefaultClueFont = new Font(TamperGuard.be(-883098475), 9);
        /// <summary>
        /// The menu item that SetUpdataAvailableUI writes to. Until it is assigned, that write
        /// throws and the exception is swallowed.
        /// </summary>
        public static ToolStripMenuItem ControlToSetText = null;
        public static int TCPTimeoutShort = 0;
        public static int TCPTimeoutMedium = 800;
        public static int TCPTimeoutLong = 2000;
        public static bool IMASERVER = false;
        /// <summary>
        /// Evaluated once during type initialization by calling GetTypeOfStart twice. It is true
        /// only for the ClientGUI and ClientMSI start types and does not follow any later change.
        /// </summary>
        public static bool IMACLIENT = ((csTypeOfStart.GetTypeOfStart(string.Empty) == csTypeOfStart.TypeOfStart.ClientGUI) || (csTypeOfStart.GetTypeOfStart(string.Empty) == csTypeOfStart.TypeOfStart.ClientMSI));
        public static bool Waiting_form = false;
        public static bool Waiting_form_IsVisible = false;
        public static bool ConfigurationMode = false;
        /// <summary>
        /// The three verbose flags are fixed during type initialization from the process command
        /// line through ThereIsThisParam. WriteDebug checks only VerboseMode and VerboseMiniMode.
        /// </summary>
        public static bool VerboseMode = ThereIsThisParam(TamperGuard.be(-883098495));
        public static bool VerboseMode2 = ThereIsThisParam(TamperGuard.be(-883098381));
        public static bool VerboseMiniMode = ThereIsThisParam(TamperGuard.be(-883098398));

        private static bool _BlockInternet = false;

        private static bool _BlockInternetIsSet = false;

        /// <summary>
        /// True when a marker file exists in the executable's directory. The check runs at most
        /// once per process.
        /// </summary>
        public static bool BlockInternet
        {
            get
            {
                if (!_BlockInternetIsSet)
                {
                    try
                    {
                        // The flag is raised before the file check, so a throwing check is never
                        // retried and the property then stays false for the rest of the run.
                        _BlockInternetIsSet = true;
                        _BlockInternet = File.Exists(Path.Combine(csSpecialF.Application_ExecutableDirectory, TamperGuard.be(-883098386)));
                    }
                    catch { }
                }

                return _BlockInternet;
            }
        }

        private static bool _UpdataAvailable = false;

        /// <summary>
        /// Assigning this property also refreshes the menu text through SetUpdataAvailableUI.
        /// </summary>
        public static bool UpdataAvailable
        {
            get { return _UpdataAvailable; }

            set
            {
                _UpdataAvailable = value;
                SetUpdataAvailableUI();
            }
        }

        /// <summary>
        /// Changes the menu text only when the flag is true. Setting the flag to false leaves
        /// whatever text the item already shows.
        /// </summary>
        public static void SetUpdataAvailableUI()
        {
            if (_UpdataAvailable)
            {
                try
                {
                    // A null ControlToSetText or a failing translation lookup throws here and is
                    // swallowed, leaving the menu unchanged.
                    ControlToSetText.Text = Translate.GetTrans(TamperGuard.be(-883097743));
                }
                catch { }
            }
        }

        private static sClueClientSetup _ClueClientSetup = null;

        /// <summary>
        /// Loads the setup object from its serialized file on first use and caches it. A missing
        /// file, a read failure or a wrong type leaves a fresh default instance in the cache. The
        /// getter therefore never returns null, but it also does not retry the file after a
        /// failure.
        /// </summary>
        public static sClueClientSetup ClueClientSetup
        {
            get
            {
                if (_ClueClientSetup == null)
                {
                    try
                    {
                        _ClueClientSetup =
                            (sClueClientSetup)
                            FileIO.FileStream_DeSerialize_And_Close(csSpecialF.ClueClientSetup_db);
                    }
                    catch { }
                }

                if (_ClueClientSetup == null)
                {
                    // The default instance is cached but not written to disk; only the setter
                    // persists.
                    _ClueClientSetup = new sClueClientSetup();
                }

                return _ClueClientSetup;
            }

            // The cache is updated before the file write, so the new value is returned by later
            // gets even if serializing it throws.
            set
            {
                _ClueClientSetup = value;
                FileIO.FileStream_Serialize_And_Close(csSpecialF.ClueClientSetup_db, value);
            }
        }

        private static sClueClientSetup _ClueClientSetup_FromTheClient = null;

        /// <summary>
        /// Loaded and cached in the same way as ClueClientSetup but from a separate file. It has no
        /// setter, so nothing in this class writes that file.
        /// </summary>
        public static sClueClientSetup ClueClientSetup_FromTheClient
        {
            get
            {
                if (_ClueClientSetup_FromTheClient == null)
                {
                    try
                    {
                        _ClueClientSetup_FromTheClient =
                            (sClueClientSetup)
                            FileIO.FileStream_DeSerialize_And_Close(csSpecialF.ClueClientSetup_db__FromTheClient);
                    }
                    catch { }
                }

                if (_ClueClientSetup_FromTheClient == null)
                {
                    _ClueClientSetup_FromTheClient = new sClueClientSetup();
                }

                return _ClueClientSetup_FromTheClient;
            }
        }
        #endregion

        #region cdversion

        private static bool _ImCDVersion_isComputed = false;
        private static bool _ImCDVersion = false;

        /// <summary>
        /// True when a marker path next to the executable exists; computed once per process.
        /// </summary>
        public static bool ImCDVersion
        {
            get
            {
                if (!_ImCDVersion_isComputed)
                {
                    // Marked computed before the check, so an exception here leaves the value
                    // false for good.
                    _ImCDVersion_isComputed = true;
                    try
                    {
                        string Afolder = csSpecialF.System_Windows_Forms_Application_ExecutablePath;
                        Afolder = Path.GetDirectoryName(Afolder);
                        // The directory and the suffix are joined by plain concatenation, not
                        // Path.Combine, so any separator has to come from the suffix text.
                        _ImCDVersion = File.Exists(Afolder + TamperGuard.be(-883099197));
                    }
                    catch
                    {
                    }
                }

                return _ImCDVersion;
            }
        }

        #endregion

        /// <summary>
        /// Not cached: every get probes three files in order and parses the first line of the first
        /// one that exists. A read failure on an existing file leaves Yes and does not fall through
        /// to the next file. The setter writes the same text to all three files.
        /// </summary>
        public static eProxy_UI Proxy_UI
        {
            get
            {
                eProxy_UI r = eProxy_UI.Yes;
                if (File.Exists(csSpecialF.ProxyUI_txt_File))
                {
                    try
                    {
                        r = HumanString_ToeProxy_UI(FileIO.StreamReader_ReadLine_And_Close(csSpecialF.ProxyUI_txt_File));
                    }
                    catch
                    {
                    }
                }
                else if (File.Exists(csSpecialF.ProxyUI_txt_File2))
                {
                    try
                    {
                        r = HumanString_ToeProxy_UI(FileIO.StreamReader_ReadLine_And_Close(csSpecialF.ProxyUI_txt_File2));
                    }
                    catch
                    {
                    }
                }
                else if (File.Exists(csSpecialF.ProxyUI_txt_File3))
                {
                    try
                    {
                        r = HumanString_ToeProxy_UI(FileIO.StreamReader_ReadLine_And_Close(csSpecialF.ProxyUI_txt_File3));
                    }
                    catch
                    {
                    }
                }

                return r;
            }

            set
            {
                string hstr = eProxy_UI_ToHumanString(value);
                FileIO.StreamWriter_Write_And_Close(csSpecialF.ProxyUI_txt_File, false, hstr, true);
                FileIO.StreamWriter_Write_And_Close(csSpecialF.ProxyUI_txt_File2, false, hstr, true);
                FileIO.StreamWriter_Write_And_Close(csSpecialF.ProxyUI_txt_File3, false, hstr, true);
            }
        }

        /// <summary>
        /// Defaults to enabled. It becomes false only when a stored line equals the No text.
        /// </summary>
        private static bool _AutomaticUpdates_Enabled = true;
        private static bool _AutomaticUpdates_Enabled_isSet = false;

        /// <summary>
        /// The getter reads the first existing of three files and treats any text other than the No
        /// text as enabled. The cache flag is passed by ref to the reader, so whether the value is
        /// kept depends on that reader setting it. When none of the files exist the flag stays
        /// false and the files are probed again on every call.
        /// </summary>
        public static bool AutomaticUpdates_Enabled
        {
            get
            {
                if (!_AutomaticUpdates_Enabled_isSet)
                {
                    string hs = string.Empty;
                    if (File.Exists(csSpecialF.AutomaticUpdates_txt_File))
                    {
                        try
                        {
                            hs = FileIO.StreamReader_ReadLine_And_Close(csSpecialF.AutomaticUpdates_txt_File,
                                ref _AutomaticUpdates_Enabled_isSet);
                            // Only an exact, case-insensitive match of the No text disables
                            // updates; empty or unexpected text counts as enabled.
                            _AutomaticUpdates_Enabled = hs.Equals(TamperGuard.be(-883097803), StringComparison.OrdinalIgnoreCase)
                                ? false
                                : true;
                        }
                        catch
                        {
                        }
                    }
                    else if (File.Exists(csSpecialF.AutomaticUpdates_txt_File2))
                    {
                        try
                        {
                            hs = FileIO.StreamReader_ReadLine_And_Close(csSpecialF.AutomaticUpdates_txt_File2,
                                ref _AutomaticUpdates_Enabled_isSet);
                            _AutomaticUpdates_Enabled = hs.Equals(TamperGuard.be(-883097803), StringComparison.OrdinalIgnoreCase)
                                ? false
                                : true;
                        }
                        catch
                        {
                        }
                    }
                    else if (File.Exists(csSpecialF.AutomaticUpdates_txt_File3))
                    {
                        try
                        {
                            hs = FileIO.StreamReader_ReadLine_And_Close(csSpecialF.AutomaticUpdates_txt_File3,
                                ref _AutomaticUpdates_Enabled_isSet);
                            _AutomaticUpdates_Enabled = hs.Equals(TamperGuard.be(-883097803), StringComparison.OrdinalIgnoreCase)
                                ? false
                                : true;
                        }
                        catch
                        {
                        }
                    }
                }

                return _AutomaticUpdates_Enabled;
            }

            // The setter updates the field and writes the Yes or No text to all three files. It
            // does not raise _AutomaticUpdates_Enabled_isSet, so a later get that re-reads the
            // files can replace the value just assigned.
            set
            {
                _AutomaticUpdates_Enabled = value;

                // MiscFolder is created first; a failure there is logged and the writes below are
                // still attempted.
                if (!Directory.Exists(csSpecialF.MiscFolder))
                {
                    try
                    {
                        FileIO.CreateFolder(csSpecialF.MiscFolder, true);
                    }
                    catch (Exception em)
                    {
                        WriteError_Clue_Documents(em);
                    }
                }

                FileIO.StreamWriter_Write_And_Close(csSpecialF.AutomaticUpdates_txt_File, false,
                    _AutomaticUpdates_Enabled ? TamperGuard.be(-883098429) : TamperGuard.be(-883097803), true);
                FileIO.StreamWriter_Write_And_Close(csSpecialF.AutomaticUpdates_txt_File2, false,
                    _AutomaticUpdates_Enabled ? TamperGuard.be(-883098429) : TamperGuard.be(-883097803), true);
                FileIO.StreamWriter_Write_And_Close(csSpecialF.AutomaticUpdates_txt_File3, false,
                    _AutomaticUpdates_Enabled ? TamperGuard.be(-883098429) : TamperGuard.be(-883097803), true);
            }
        }

        private static string _NetworkServer = string.Empty;

        /// <summary>
        /// Worked out only for the Server, ClientGUI and ClientMSI start types; otherwise the
        /// getter returns empty. Candidate names are tried in this order: the local-folder
        /// preference file, three preferred-server files, the DNS host name, then the machine name.
        /// The last two are kept only if one of two directory paths built around the name exists.
        /// An empty result is not remembered, so every call with no result repeats all file reads
        /// and directory probes.
        /// </summary>
        public static string NetworkServer
        {
            get
            {
                if (_NetworkServer == string.Empty)
                {
                    if ((csTypeOfStart.GetTypeOfStart(string.Empty) == csTypeOfStart.TypeOfStart.Server) ||
                        (csTypeOfStart.GetTypeOfStart(string.Empty) == csTypeOfStart.TypeOfStart.ClientGUI) ||
                        (csTypeOfStart.GetTypeOfStart(string.Empty) == csTypeOfStart.TypeOfStart.ClientMSI))
                    {
                        //detectar nombre
                        if (_NetworkServer == string.Empty)
                            _NetworkServer = FileIO.StreamReader_ReadLine_And_Close(csSpecialF.PreferredServer_LocalFolder_txt_File);

                        if (_NetworkServer == string.Empty)
                            _NetworkServer = FileIO.StreamReader_ReadLine_And_Close(csSpecialF.PreferredServer_txt_File);

                        if (_NetworkServer == string.Empty)
                            _NetworkServer = FileIO.StreamReader_ReadLine_And_Close(csSpecialF.PreferredServer_txt_File2);

                        if (_NetworkServer == string.Empty)
                            _NetworkServer = FileIO.StreamReader_ReadLine_And_Close(csSpecialF.PreferredServer_txt_File3);

                        // No preference file named a server, so the local machine's own names are
                        // tried next.
                        if (_NetworkServer == string.Empty)
                        {
                            bool hb1 = false;
                            if (_NetworkServer == null)
                            {
                                hb1 = true;
                            }
                            else if (_NetworkServer == string.Empty)
                            {
                                hb1 = true;
                            }

                            // Example: if the host name is PC1, the two paths probed are the two
                            // TamperGuard.be prefix and suffix texts wrapped around PC1. If
                            // neither directory exists, the name is cleared and
                            // Environment.MachineName is tried the same way.
                            if (hb1) _NetworkServer = Dns.GetHostName();
                            if (!Directory.Exists(TamperGuard.be(-883099432) + _NetworkServer + TamperGuard.be(-883097822))
                                &&
                                !Directory.Exists(TamperGuard.be(-883099432) + _NetworkServer + TamperGuard.be(-883097829))
                                )
                            {
                                _NetworkServer = string.Empty;
                            }

                            hb1 = false;
                            if (_NetworkServer == null)
                            {
                                hb1 = true;
                            }
                            else if (_NetworkServer == string.Empty)
                            {
                                hb1 = true;
                            }

                            if (hb1)
                            {
                                _NetworkServer = Environment.MachineName;
                                if (!Directory.Exists(TamperGuard.be(-883099432) + _NetworkServer + TamperGuard.be(-883097822))
                                    &&
                                    !Directory.Exists(TamperGuard.be(-883099432) + _NetworkServer + TamperGuard.be(-883097829))
                                    )
                                {
                                    _NetworkServer = string.Empty;
                                }
                            }
                        }
                    }
                }
                return _NetworkServer;
            }
            // Strips a fixed text from the value and writes it to the three preferred-server
            // files. The cache takes the new name as soon as any write reports success. The
            // local-folder preference file is not written, and the getter reads it first. A null
            // value throws at Replace, since that call is outside any try.
            set
            {
                if (!Directory.Exists(csSpecialF.MiscFolder))
                {
                    try
                    {
                        FileIO.CreateFolder(csSpecialF.MiscFolder, true);
                    }
                    catch (Exception em)
                    {
                        WriteError_Clue_Documents(em);
                    }
                }
                string hs = value.Replace(TamperGuard.be(-883098558), string.Empty);

                if (
                    FileIO.StreamWriter_Write_And_Close(csSpecialF.PreferredServer_txt_File, false,
                        hs, true))
                {
                    _NetworkServer = hs;
                }

                if (
                    FileIO.StreamWriter_Write_And_Close(csSpecialF.PreferredServer_txt_File2, false,
                        hs, true))
                {
                    _NetworkServer = hs;
                }

                if (
                    FileIO.StreamWriter_Write_And_Close(csSpecialF.PreferredServer_txt_File3, false,
                        hs, true))
                {
                    _NetworkServer = hs;
                }
            }
        }

        /// <summary>
        /// Same text as ErrorWithSocketError, limited to 200 characters plus MaxString's suffix.
        /// </summary>
        public static string ErrorWithSocketError_MaxString(Exception ex)
        {
            return MaxString(ErrorWithSocketError(ex));
        }

        /// <summary>
        /// Non-socket exceptions yield just Message. A SocketException is prefixed with its
        /// SocketErrorCode name and numeric ErrorCode. A null argument throws when Message is read.
        /// </summary>
        public static string ErrorWithSocketError(Exception ex)
        {
            if (!(ex is SocketException))
            {
                return ex.Message;
            }

            return SocketErrorDescription((SocketException)ex) +
                   TamperGuard.be(-883098111) + ex.Message;
        }

        /// <summary>
        /// Builds the enum name of SocketErrorCode, a fixed text, the integer ErrorCode and another
        /// fixed text.
        /// </summary>
        private static string SocketErrorDescription(SocketException sex)
        {
            return sex.SocketErrorCode + TamperGuard.be(-883098097) + sex.ErrorCode + TamperGuard.be(-883097996);
        }

        /// <summary>
        /// A value of -1 or lower means the port has not been loaded yet.
        /// </summary>
        private static int _NetworkServerPort = -1;

        /// <summary>
        /// Defaults to 8001. The getter reads the port file once and caches the number, and any
        /// text that does not parse leaves 8001. Zero or negative results, whether read or cached,
        /// become 8001. Example: a file containing 0 caches 0, which the next line replaces with
        /// 8001. No upper bound is applied.
        /// </summary>
        public static int NetworkServerPort
        {
            get
            {
                if (_NetworkServerPort <= -1)
                {
                    int hi = 8001;
                    string hf = csSpecialF.ServerPort_txt_File;
                    if (File.Exists(hf))
                    {
                        try
                        {
                            string hs = FileIO.StreamReader_ReadLine_And_Close(hf);
                            hi = Convert.ToInt32(hs);
                        }
                        catch { }
                    }

                    _NetworkServerPort = hi;
                }

                if (_NetworkServerPort < 1) _NetworkServerPort = 8001;
                return _NetworkServerPort;
            }
            // The setter makes sure the common configs folder exists. It replaces values below 1
            // with 8001 and writes the port file. The cache changes only when the writer reports
            // success.
            set
            {
                string hs2 = csSpecialF.ConfigsFolderCommon;
                string hb = csSpecialF.ServerPort_txt_File;
                if (!Directory.Exists(hs2))
                {
                    try
                    {
                        FileIO.CreateFolder(hs2, true);
                    }
                    catch (Exception em)
                    {
                        WriteError_Clue_Documents(em);
                    }
                }

                try
                {
                    int hi = value;
                    if (hi < 1) hi = 8001;

                    if (FileIO.StreamWriter_Write_And_Close(hb, false, hi, true)
                        )
                    {
                        _NetworkServerPort = hi;
                    }
                }
                catch (Exception em)
                {
                    WriteError_Clue_Documents(em);
                }
            }
        }

        /// <summary>
        /// Goes through the property, so the first call may trigger the port file read.
        /// </summary>
        public static string NetworkServerPortToString()
        {
            return Convert.ToString(NetworkServerPort);
        }

        #region My Tools
        /// <summary>
        /// True only when the parameter's value equals the Yes text, ignoring case. A missing
        /// parameter gives empty and therefore false.
        /// </summary>
        public static bool GetThisParamValue_ToBoolPositive(string[] params_, string p, bool WithEquals)
        {
            string hs = GetThisParamValue(params_, p, WithEquals);

            return hs.Equals(TamperGuard.be(-883098429), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True unless the value equals the No text. A missing parameter gives empty and therefore
        /// true, the opposite default to the Positive variant.
        /// </summary>
        public static bool GetThisParamValue_ToBoolNegative(string[] params_, string p, bool WithEquals)
        {
            string hs = GetThisParamValue(params_, p, WithEquals);

            return !hs.Equals(TamperGuard.be(-883097803), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Names that are null or shorter than two characters return empty without scanning the
        /// arguments.
        /// </summary>
        public static string GetThisParamValue(string[] params_, string p, bool WithEquals)
        {
            string d = string.Empty;
            if (p != null && p != string.Empty && p.Length >= 2)
            {
                d = GetThisParamValue_(params_, p, WithEquals);
            }

            return d;
        }

        /// <summary>
        /// Finds the first argument that contains p anywhere, ignoring case, so a short name can
        /// match inside a longer one. With WithEquals the value comes from that same argument.
        /// Otherwise it is every later argument joined with no separator. Example: arguments app,
        /// -s, a, b with p -s and WithEquals false match index 1 and yield ab.
        /// </summary>
        private static string GetThisParamValue_(string[] params_, string p, bool WithEquals)
        {
            string d = string.Empty;
            if (params_ != null && params_.Length > 0)
            {
                int hi;
                for (hi = 0; hi < params_.Length; hi++)
                {
                    // When nothing matches, hi ends equal to the array length. WithEquals then
                    // indexes past the end, which is caught and leaves empty. The other branch's
                    // loop adds nothing.
                    if (params_[hi].IndexOf(p, StringComparison.OrdinalIgnoreCase) > -1)
                        break;
                }

                try
                {
                    if (WithEquals)
                    {
                        d += params_[hi];
                    }
                    else
                    {
                        for (int hj = hi + 1; hj < params_.Length; hj++)
                        {
                            d += params_[hj];
                        }
                    }
                }
                catch { }
            }

            // Decorated forms of the name are removed longest first, so the bare-name removal on
            // the last line cannot leave stray decoration behind.
            d = ReplaceIgnore(d, TamperGuard.be(-883097784) + p + TamperGuard.be(-883097680), string.Empty);
            d = ReplaceIgnore(d, p + TamperGuard.be(-883097680), string.Empty);
            d = ReplaceIgnore(d, TamperGuard.be(-883097784) + p, string.Empty);
            d = ReplaceIgnore(d, p, string.Empty);

            return d;
        }

        /// <summary>
        /// Environment.GetCommandLineArgs includes the program path as its first element, so the
        /// path is also checked.
        /// </summary>
        public static bool ThereIsThisParam(string p)
        {
            return ThereIsThisParam(Environment.GetCommandLineArgs(), p);
        }

        /// <summary>
        /// True when an argument equals p exactly, ignoring case, or contains p immediately
        /// followed by the fixed text at any position. Stops at the first hit. A null or empty
        /// array gives false.
        /// </summary>
        public static bool ThereIsThisParam(string[] params_, string p)
        {
            bool retVal = false;

            if (params_ != null && params_.Length > 0)
            {
                for (int hi = 0; hi < params_.Length; hi++)
                {
                    if (params_[hi].Equals(p, StringComparison.OrdinalIgnoreCase))
                    {
                        retVal = true;
                        break;
                    }

                    if (params_[hi].IndexOf(p + TamperGuard.be(-883097680), StringComparison.OrdinalIgnoreCase) > -1)
                    {
                        retVal = true;
                        break;
                    }
                }
            }

            return retVal;
        }

        ///
        /// Converts an string to int
        ///
        /// string to convert
        /// Deafult value
        /// An int value or the default value
        public static int StringToInt(string j, int default_)
        {
            // Parsing failures and overflow fall back to default_. Convert.ToInt32 returns 0 for a
            // null string rather than throwing, so null yields 0, not default_.
            int retVal = default_;

            try
            { retVal = Convert.ToInt32(j); }
            catch
            {
                retVal = default_;
            }
            return retVal;
        }

        /// <summary>
        /// True when both strings are equal or both are null; false when only one is null.
        /// Otherwise a fixed text is removed from both, and s1's characters 2-3 followed by 0-1
        /// must equal s2's first four. Example: abcd rearranges to cdab, which matches cdab or
        /// cdabxy; strings shorter than four characters after removal give false.
        /// </summary>
        public static bool IsEqualDicts(string s1, string s2)
        {
            bool retVal = false;
            if (s1 == s2)
            {
                retVal = true;
            }
            else if (s1 != null && s2 != null)
            {
                s1 = s1.Replace(TamperGuard.be(-883097672), String.Empty);
                s2 = s2.Replace(TamperGuard.be(-883097672), String.Empty);

                retVal = s1.Length >= 4 && s2.Length >= 4 && ((s1.Substring(2, 2) + s1.Substring(0, 2)) ==
                          s2.Substring(0, 4));
            }

            return retVal;

        }

        /// <summary>
        /// Finds the first case-insensitive match, then replaces every occurrence of that exact
        /// casing using the case-sensitive string.Replace. Example: in Port=1 PORT=2 with replace
        /// port, only Port is removed. Null or empty str is returned unchanged. An empty replace
        /// makes string.Replace throw ArgumentException.
        /// </summary>
        public static string ReplaceIgnore(string str, string replace, string replaceWith)
        {
            if (str != null && str != string.Empty)
            {
                int indexOf = str.IndexOf(replace, StringComparison.OrdinalIgnoreCase);
                if (indexOf > -1)
                {
                    int length = replace.Length;

                    str = str.Replace(str.Substring(indexOf, length), replaceWith);
                }
            }
            return str;
        }

        public static string MaxString(string s)
        {
            return MaxString(s, 200);
        }

        /// <summary>
        /// Strings longer than max_ keep their first max_ characters followed by a fixed suffix, so
        /// the result is longer than max_ by that suffix. Example: 250 characters with the default
        /// 200 become 200 characters plus the suffix.
        /// </summary>
        public static string MaxString(string s, int max_)
        {
            string retVal = s;


            if (s != null && s != string.Empty && s.Length > max_)
            {
                retVal = s.Substring(0, max_) + TamperGuard.be(-883097695);
            }

            return retVal;
        }

        /// <summary>
        /// Reads from HKEY_LOCAL_MACHINE only. A missing value gives null. A missing key makes
        /// OpenSubKey return null, so both GetValue and Close throw, both are swallowed, and the
        /// method returns null.
        /// </summary>
        public static object ReadRegistryKey(string key_, string value_name)
        {
            object retVal = null;

            try
            {
                RegistryKey hrk = Registry.LocalMachine.OpenSubKey(key_);
                try
                {
                    retVal = hrk.GetValue(value_name);
                }
                catch
                {
                }
                hrk.Close();
            }
            catch (Exception em)
            {
            }

            return retVal;
        }

        /// <summary>
        /// Returns true only if SetValue completed. A fixed text is first stripped from the key
        /// path when present. CreateSubKey opens or creates the key with write access, and the
        /// fallback OpenSubKey is read-only, so SetValue then throws and the result is false.
        /// </summary>
        public static bool WriteRegistryKey(string key_, string value_name, object value, RegistryValueKind Kind = RegistryValueKind.Unknown)
        {
            bool retVal = false;

            try
            {
                if (key_ != null && key_.Length > 0 && key_.IndexOf(TamperGuard.be(-883097684), StringComparison.OrdinalIgnoreCase) > -1)
                {
                    key_ = key_.Replace(TamperGuard.be(-883097684), string.Empty);
                }

                RegistryKey hrk;
                try
                {
                    hrk = Registry.LocalMachine.CreateSubKey(key_);
                }
                catch
                {
                    hrk = Registry.LocalMachine.OpenSubKey(key_);
                }


                try
                {
                    // Unknown leaves the registry type to SetValue's inference from the runtime
                    // type of value.
                    if (Kind == RegistryValueKind.Unknown)
                    {
                        hrk.SetValue(value_name, value);
                    }
                    else
                    {
                        hrk.SetValue(value_name, value, Kind);
                    }

                    retVal = true;
                }
                catch (Exception em)
                {
                }

                hrk.Close();
            }
            catch (Exception em)
            {
            }

            return retVal;
        }

        /// <summary>
        /// Copies when the target is missing or its LastWriteTime is earlier than the source's,
        /// creating the target directory first. Equal timestamps do not copy. The result is true
        /// whenever the source exists and nothing threw, whether or not a copy happened. A missing
        /// source gives false.
        /// </summary>
        public static bool CopyFileIfNewer(string f, string t)
        {
            bool retVal = false;

            try
            {
                var fif = new FileInfo(f);
                if (fif.Exists)
                {
                    bool hb = false;
                    var ftif = new FileInfo(t);
                    if (!ftif.Exists)
                    {
                        hb = true;
                    }

                    if (!hb && ftif.LastWriteTime < fif.LastWriteTime)
                    {
                        hb = true;
                    }

                    if (hb)
                    {
                        string hp = Path.GetDirectoryName(t);
                        FileIO.CreateFolderIfNotExists(hp, true, true);

                        FileIO.FileCopy(f, t, true);
                    }

                    retVal = true;
                }
            }
            catch
            {
            }


            return retVal;
        }

        /// <summary>
        /// Overwrites the file with an empty string, since the append flag is false.
        /// </summary>
        public static void MakeFileEmpty(string s)
        {
            FileIO.StreamWriter_Write_And_Close(s, false, string.Empty, true);
        }

        public static void isProgramAlreadyRunning_ShowMessage()
        {
            string hs = TamperGuard.be(-883097718);
            // The lookup uses the parent of the UI culture, for example es for es-ES.
            hs = Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, hs);
            csMessageBoxx.Show(TamperGuard.be(-883097620) + hs, TamperGuard.be(-883097639),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Lists processes with this executable's name and sorts them by SessionId. It reports true
        /// when two adjacent entries share a session, meaning at least two instances, this one
        /// included, run in the same Windows session. Example: sessions 1, 0, 1 sort to 0, 1, 1 and
        /// match at the last entry. Sessions 0 and 1 give false. Any exception gives false.
        /// </summary>
        public static bool isProgramAlreadyRunning()
        {
            int countInstances = 0;
            try
            {
                // p holds the previous entry's session id; its starting value only has to differ
                // from the first entry's.
                int p = -11234567;
                Process[] pr =
                    Process.GetProcessesByName(Path.GetFileNameWithoutExtension(csSpecialF.System_Windows_Forms_Application_ExecutablePath));
                if (pr != null && pr.Length > 0)
                {
                    Array.Sort(pr, (a, b) => a.SessionId.CompareTo(b.SessionId));
                    for (int i = 0; i < pr.Length; i++)
                    {
                        if (pr[i].SessionId == p)
                        {
                            countInstances = 2;
                            break;
                        }
                        p = pr[i].SessionId;
                    }
                }
            }
            catch (Exception e)
            {
                countInstances = 0;
            }

            return countInstances > 1;
        }



        /// <summary>
        /// Each element is followed by a newline, the last one included. A null or empty array
        /// still logs an empty, timestamped entry when verbose.
        /// </summary>
        public static void WriteDebug(string[] s)
        {
            string ds = string.Empty;

            if (s != null && s.Length > 0)
            {
                for (int i = 0; i < s.Length; i++)
                {
                    ds += s[i] + Environment.NewLine;
                }
            }

            WriteDebug(ds);
        }

        public static void WriteDebug(string s)
        {
            WriteDebug(s, true);
        }

        /// <summary>
        /// Writes only when a verbose flag was on at startup, because those flags never change
        /// afterwards.
        /// </summary>
        public static void WriteDebug(string s, bool WithDate)
        {
            if (VerboseMode || VerboseMiniMode)
            {
                WriteDebug_(s, WithDate);
            }
        }

        /// <summary>
        /// Optionally prefixes the current local time between two fixed texts, then appends to the
        /// debug file.
        /// </summary>
        private static void WriteDebug_(string s, bool WithDate)
        {
            if (WithDate)
            {
                string hs = (TamperGuard.be(-883097649)) + DateTime.Now + (TamperGuard.be(-883098057));
                s = hs + s;
            }

            FileIO.StreamWriter_Write_And_Close(csSpecialF.Clue_Debug_txt_File, true, s, true);
        }

        /// <summary>
        /// Defaults to 90000. A readable number in the wait file replaces it, raised to at least
        /// 500. Example: 100 becomes 500, and a null line converts to 0 and also becomes 500.
        /// Unparsable text throws before assignment and keeps 90000.
        /// </summary>
        public static int GetWaitTimeLicenceService()
        {
            int hw = 90000;
            try
            {
                if (File.Exists(csSpecialF.Wait_txt_File))
                {
                    hw = Convert.ToInt32(FileIO.StreamReader_ReadLine_And_Close(csSpecialF.Wait_txt_File));
                    hw = Math.Max(hw, 500);
                }
            }
            catch
            {
            }

            return hw;
        }

        /// <summary>
        /// Ensures the documents folder exists, then makes up to 20 attempts to append one line
        /// holding date, time, user name, error text and call stack. UI messages are pumped only
        /// after an attempt throws; a plain false result retries at once. If every attempt fails,
        /// the error goes to the desktop log with the message only.
        /// </summary>
        public static void WriteError_Clue_Documents(Exception ex)
        {
            bool b1 = false;
            int i = 20;
            string af = csSpecialF.MyDocuments_Clue_Folder;
            FileIO.CreateFolderIfNotExists(af, false, false);
            // af is reused: the folder path was needed only to create the folder, and the log file
            // path replaces it.
            af = csSpecialF.Clue_txt_File;

            while (!b1 && i > 0)
            {
                try
                {
                    i--;
                    b1 = FileIO.StreamWriter_Write_And_Close(af, true,
                        DateTime.Now.ToShortDateString() + TamperGuard.be(-883098603) + DateTime.Now.ToShortTimeString() +
                        TamperGuard.be(-883098052) + Environment.UserName + TamperGuard.be(-883098069) + ErrorWithSocketError(ex) +
                        TamperGuard.be(-883098096) + csMessageBoxx.GetCallStack() + TamperGuard.be(-883098087), false);
                }
                catch
                {
                    b1 = false;
                    System.Windows.Forms.Application.DoEvents();
                }
            }

            if (!b1)
            {
                WriteError_Clue_Desktop(ex);
            }
        }

        public static void WriteError_Clue_Desktop(Exception m)
        {
            // Passes only Message, so the call stack is not recorded on this path. A null
            // exception throws here.
            WriteError_Clue_Desktop(m.Message);
        }

        public static void WriteError_Clue_Desktop(string m)
        {
            WriteError_Clue_Desktop(csSpecialF.Clue_Error_Desktop_txt, m);
        }

        /// <summary>
        /// Starts the fallback chain with an attempt counter of zero.
        /// </summary>
        public static void WriteError_Clue_Desktop(string whereToSave, string m)
        {
            int numTimesWriten = 0;
            WriteError_Clue_Desktop_(ref numTimesWriten, whereToSave, m);
        }

        /// <summary>
        /// Each level makes up to 20 append attempts to whereToSave. If all fail, it recurses with
        /// Clue_Error_MyDesktop_txt. The shared counter stops recursion after nine levels, so the
        /// chain tries at most 180 writes, and every level after the first targets the same file.
        /// </summary>
        private static void WriteError_Clue_Desktop_(ref int numTimesWriten, string whereToSave, string m)
        {
            numTimesWriten++;
            if (numTimesWriten < 10)
            {
                bool hb = false;
                int i = 20;

                while (!hb && i > 0)
                {
                    try
                    {
                        i--;
                        hb = FileIO.StreamWriter_Write_And_Close(whereToSave, true,
                            DateTime.Now.ToShortDateString() + TamperGuard.be(-883098603) + DateTime.Now.ToShortTimeString() +
                            TamperGuard.be(-883098052) + Environment.UserName + TamperGuard.be(-883098069) + m, false);
                    }
                    catch
                    {
                        hb = false;
                        System.Windows.Forms.Application.DoEvents();
                    }
                }

                if (!hb)
                {
                    WriteError_Clue_Desktop_(ref numTimesWriten, csSpecialF.Clue_Error_MyDesktop_txt, m);
                }
            }
        }

        /// <summary>
        /// Optional elevation is requested through the ProcessStartInfo Verb. With Wait_ the caller
        /// blocks until the child exits. Any failure is shown in an error message box and not
        /// rethrown.
        /// </summary>
        public static void StartProcess(string name_, string par = "", bool Wait_ = false, bool AdminMode = false)
        {
            try
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = name_,
                    Arguments = par
                };

                if (AdminMode)
                {
                    startInfo.Verb = TamperGuard.be(-883097988);
                }

                if (Wait_)
                    Process.Start(startInfo).WaitForExit();
                else
                {
                    Process.Start(startInfo);
                }
            }
            catch (Exception em)
            {
                csMessageBoxx.Show(TamperGuard.be(-883098008) + em.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes four subkey trees under one fixed base path. DelReg ignores failures for each
        /// one separately.
        /// </summary>
        public static void DelReg_Unistall()
        {
            string k = TamperGuard.be(-883098027);
            DelReg(k + TamperGuard.be(-883099062));
            DelReg(k + TamperGuard.be(-883097968));
            DelReg(k + TamperGuard.be(-883097982));
            DelReg(k + TamperGuard.be(-883097970));
        }

        /// <summary>
        /// Deletes one fixed key tree first, then the four uninstall entries, then scans for
        /// uninstall subkeys whose named value contains a fixed text.
        /// </summary>
        public static void DelReg()
        {
            string k=TamperGuard.be(-883097859);

            DelReg(k);
            DelReg_Unistall();
            DelReg_Unistall_BadFormatedKeys();
        }

        /// <summary>
        /// Tries full-control access first and falls back to read-only. It returns null when both
        /// fail. A read-only handle makes later deletes through it throw, and those exceptions are
        /// swallowed.
        /// </summary>
        private static RegistryKey DelReg_Unistall_BadFormatedKeys_OpenKey(string k)
        {
            RegistryKey rr = null;
            try
            {
                rr = Registry.LocalMachine.OpenSubKey(k,
RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);
            }
            catch
            {
                try
                {
                    rr = Registry.LocalMachine.OpenSubKey(k);
                }
                catch
                {
                }
            }

            return rr;
        }

        /// <summary>
        /// Enumerates the uninstall base key and opens each child by concatenating the base path
        /// and the child name, so the base text must end with a separator. A child whose named
        /// value contains the fixed text is deleted with its whole tree through the parent handle.
        /// </summary>
        private static void DelReg_Unistall_BadFormatedKeys()
        {
            string k = TamperGuard.be(-883098027);
            var g = DelReg_Unistall_BadFormatedKeys_OpenKey(k);
            if (g != null)
            {
                try
                {
                    var c = g.GetSubKeyNames();
                    if (c != null && c.Length > 0)
                    {
                        for (int i = 0; i < c.Length; i++)
                        {
                            var g2 = DelReg_Unistall_BadFormatedKeys_OpenKey(k + c[i]);
                            if (g2 != null)
                            {
                                string Ads = string.Empty;
                                try
                                {
                                    Ads = Convert.ToString(g2.GetValue(TamperGuard.be(-883097889)));
                                }
                                catch
                                {
                                }
                                // The child handle is closed before its tree is deleted through
                                // the parent.
                                g2.Close();

                                if (Ads != null && Ads != string.Empty && Ads.IndexOf(
                                    TamperGuard.be(-883099062),
                                    StringComparison.OrdinalIgnoreCase) > -1)
                                {
                                    try
                                    {
                                        g.DeleteSubKeyTree(c[i]);
                                    }
                                    catch { }
                                }
                            }
                        }
                    }

                }
                catch 
                {
                }
                g.Close();
            }
        }

        /// <summary>
        /// Opens one fixed key with full control and deletes nine named values from it. A missing
        /// key leaves rkRoot null: every call below then throws inside its own try, and the final
        /// Close throws into the outer catch.
        /// </summary>
        public static void DelRegUninstallPatch()
        {
            string kp = TamperGuard.be(-883097907);

            try
            {
                RegistryKey rkRoot = Registry.LocalMachine.OpenSubKey(kp,
                    RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl);

                DelRegUninstallPatch(ref rkRoot, TamperGuard.be(-883101429));
                DelRegUninstallPatch(ref rkRoot, TamperGuard.be(-883101318));

                DelRegUninstallPatch(ref rkRoot, TamperGuard.be(-883097889));
                DelRegUninstallPatch(ref rkRoot, TamperGuard.be(-883101336));
                DelRegUninstallPatch(ref rkRoot, TamperGuard.be(-883101347));
                DelRegUninstallPatch(ref rkRoot, TamperGuard.be(-883101261));
                DelRegUninstallPatch(ref rkRoot, TamperGuard.be(-883101275));
                DelRegUninstallPatch(ref rkRoot, TamperGuard.be(-883101291));
                DelRegUninstallPatch(ref rkRoot, TamperGuard.be(-883101304));
                rkRoot.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each value has its own try, so one missing or protected value does not stop the rest.
        /// </summary>
        private static void DelRegUninstallPatch(ref RegistryKey RK, string key)
        {
            try
            {
                RK.DeleteValue(key);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes the tree from HKEY_LOCAL_MACHINE. A missing key or denied access is silently
        /// ignored.
        /// </summary>
        public static void DelReg(string k)
        {
            try
            {
                Registry.LocalMachine.DeleteSubKeyTree(k);
            }
            catch (Exception em)
            {
            }
        }

        /// <summary>
        /// The getter returns empty when the key is missing, through a null reference caught below,
        /// or when the value is missing, since Convert.ToString of null is empty. The setter
        /// creates or opens the key and ignores every failure, including the read-only fallback
        /// whose SetValue throws.
        /// </summary>
        public static string MSIClueInstallationPath
        {
            get
            {
                string retVal = string.Empty;
                try
                {
                    string hss = TamperGuard.be(-883101214);
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey(hss);
                    retVal = Convert.ToString(rk.GetValue(TamperGuard.be(-883101663)));
                    rk.Close();
                }
                catch
                {
                }

                return retVal;
            }
            set
            {
                try
                {
                    RegistryKey rk;
                    string hsss = TamperGuard.be(-883101214);
                    try
                    {
                        rk = Registry.LocalMachine.CreateSubKey(hsss);
                    }
                    catch
                    {
                        rk = Registry.LocalMachine.OpenSubKey(hsss);
                    }

                    rk.SetValue(TamperGuard.be(-883101663),
                        value);
                    rk.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Overwrites both proxy files with the same fixed text; the files are not truncated to
        /// zero length.
        /// </summary>
        public static void WriteEmptyProxyFile()
        {
            FileIO.StreamWriter_Write_And_Close(csSpecialF.ConfigProxyFileNULL2, false, TamperGuard.be(-883098603), true);
            FileIO.StreamWriter_Write_And_Close(csSpecialF.ConfigProxyFileNULL, false, TamperGuard.be(-883098603), true);
        }

        /// <summary>
        /// Removes the all-users and current-user desktop shortcuts.
        /// </summary>
        public static void DeleteAllClueDesktopShortcut()
        {
            string lnks_allUser = csSpecialF.DesktopLnk_AllUser_Clue;
            string lnks_myUser = csSpecialF.DesktopLnk_My_Clue;

            FileIO.DeleteFile(lnks_allUser);
            FileIO.DeleteFile(lnks_myUser);
        }

        ///
        /// Starts an exe in another thread
        ///
        /// 
        public static Exception StartExeThreaded(string exe)
        {
            // Delegates with an empty argument string, so the same failure rules apply.
            return StartExeThreaded(exe, string.Empty);
        }

        /// <summary>
        /// Only a failure to create or start the thread is returned. Errors from Process.Start
        /// inside the thread are swallowed there and never reported. The thread is a foreground
        /// thread by default, so it keeps the process alive until Process.Start returns.
        /// </summary>
        public static Exception StartExeThreaded(string exe, string param)
        {
            Exception retVal = null;
            try
            {

                Thread t =
                    new Thread(new ParameterizedThreadStart(StartExeThread));
                t.Start(new object[] { exe, param });
            }
            catch (Exception e)
            {
                retVal = e;
            }

            return retVal;
        }

        /// <summary>
        /// Waits s seconds while keeping the UI responsive. Zero or negative s returns immediately.
        /// </summary>
        public static void WaitASecond(int s)
        {
            for (int i = 0; i < s; i++)
            {
                Wait1Second();
            }
        }

        /// <summary>
        /// Ten 100 ms sleeps, each followed by message pumping, so the call lasts at least about
        /// one second.
        /// </summary>
        public static void Wait1Second()
        {
            for (int kj = 0; kj < 10; kj++)
            {
                Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Unpacks the two-element object array built by StartExeThreaded: executable first,
        /// arguments second.
        /// </summary>
        private static void StartExeThread(object p)
        {
            try
            {
                string hs = (string)(((object[])p)[0]);
                string hs2 = (string)(((object[])p)[1]);

                Process.Start(hs, hs2);
            }
            catch
            {
            }
        }

        ///
        /// Returns TRUE if the current system is Windows XP or an older Windows version.
        ///
        public static bool IsWindowsXp
        {
            // Win32NT major versions 3, 4 and 5 count as true. Example: a system reporting 6.0
            // gives false, and so does any platform other than Win32Windows and Win32NT.
            get
            {
                bool retVal = false;
                OperatingSystem myOS = Environment.OSVersion;
                Version vs = myOS.Version;
                if (myOS.Platform == System.PlatformID.Win32Windows)
                {
                    //Microsoft Windows 95/98/ME (Windows 4.0/4.1/4.9x)
                    switch (vs.Minor)
                    {
                        case 0:
                            retVal = true;
                            break;
                        case 10:
                            retVal = true;
                            break;
                        case 90:
                            retVal = true;
                            break;
                    }
                }
                else if (myOS.Platform == System.PlatformID.Win32NT)
                {
                    //Microsoft Windows NT/2000/XP
                    switch (vs.Major)
                    {
                        case 3:
                            retVal = true;
                            //Microsoft Windows NT 3.51
                            break;
                        case 4:
                            retVal = true;
                            //Microsoft Windows NT 4.0
                            break;
                        case 5:
                            retVal = true;
                            break;
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Checks membership of the built-in Administrators role for the current process token.
        /// Under User Account Control a non-elevated token is reported as not in that role.
        /// </summary>
        public static bool IMAdmin
        {
            get
            {
                bool retVal = false;
                try
                {
                    WindowsPrincipal hw = new WindowsPrincipal(WindowsIdentity.GetCurrent());

                    retVal = hw.IsInRole(WindowsBuiltInRole.Administrator);
                }
                catch
                {
                    retVal = false;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Returns the same answer as IMAdmin. For a non-administrator it also tries to create the
        /// per-user misc folder, but that step never changes the result.
        /// </summary>
        public static bool IMAdmin_CheckFolder
        {
            get
            {
                bool retVal = false;
                try
                {
                    WindowsPrincipal hw = new WindowsPrincipal(WindowsIdentity.GetCurrent());

                    retVal = hw.IsInRole(WindowsBuiltInRole.Administrator);
                }
                catch
                {
                    retVal = false;
                }

                if (!retVal)
                {
                    try
                    {
                        FileIO.CreateFolderIfNotExists(
                            csSpecialF.MiscFolder_UserAppDataPath, true, true);
                    }
                    catch
                    {
                        retVal = false;
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Keeps the last item for each Text value and returns a new, shorter array. The caller's
        /// array is modified in place, because earlier duplicates are set to null. Example: texts
        /// A, B, A null the first A and return B, A. A, A, A returns a single A.
        /// </summary>
        public static ListViewItem[] RemoveDuplicates(ListViewItem[] ars)
        {
            if (ars != null && ars.Length > 0)
            {

                int forRemove = 0, j = 0;
                for (int i = 0; i < ars.Length; i++)
                {
                    for (j = i + 1; j < ars.Length; j++)
                    {
                        // Once ars[i] is nulled, later j values skip it, so a third copy is not
                        // counted twice.
                        if (ars[i] != null && ars[j] != null && ars[i].Text == ars[j].Text)
                        {
                            ars[i] = null;
                            forRemove++;
                        }
                    }
                }

                int ir = -1;
                ListViewItem[] ard = new ListViewItem[ars.Length - forRemove];
                for (int i = 0; i < ars.Length; i++)
                {
                    if (ars[i] != null)
                    {
                        ard[ir = ir + 1] = ars[i];
                    }
                }

                return ard;
            }

            return ars;
        }

        /// <summary>
        /// Selects which of two fixed service names DeleteServiceRegistry targets.
        /// </summary>
        public enum eClueService
        {
            Service,
            ServiceHelper
        }

        /// <summary>
        /// Builds the key path from a fixed base and the chosen service name and deletes it with
        /// DeleteSubKey. DeleteSubKey throws when the key still has subkeys, and that failure is
        /// swallowed like any other.
        /// </summary>
        public static void DeleteServiceRegistry(eClueService e)
        {
            try
            {
                string ek = string.Empty;
                if (e == eClueService.ServiceHelper)
                {
                    ek = TamperGuard.be(-883098793);
                }
                else
                {
                    ek = TamperGuard.be(-883098850);
                }

                string hs = TamperGuard.be(-883101671) + ek;
                RegistryKey regKey = Registry.LocalMachine;
                try
                {
                    regKey.DeleteSubKey(hs);
                }
                catch
                {
                }

                regKey.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// True when FindRegistryKey finds any match, using no exclusion.
        /// </summary>
        public static bool ExistsRegistryKey(RegistryKey k, string InWhatKey, string NameToSearch)
        {
            return ((FindRegistryKey(k, InWhatKey, NameToSearch, String.Empty)) == null ? false : true);
        }

        /// <summary>
        /// Opens InWhatKey under k and skips any child named ExcludeKey, ignoring case. It returns
        /// the full Name, including the hive name, of the first child whose fixed named value
        /// equals NameToSearch, ignoring case. A missing key, an unreadable child or a null
        /// ExcludeKey throws inside the try and ends the whole search with null.
        /// </summary>
        public static string FindRegistryKey(RegistryKey k, string InWhatKey, string NameToSearch, string ExcludeKey = "")
        {
            try
            {
                using (RegistryKey view = k.OpenSubKey(InWhatKey))
                {
                    foreach (string s in view.GetSubKeyNames())
                    {
                        if (!ExcludeKey.Equals(s, StringComparison.OrdinalIgnoreCase))
                        {
                            using (RegistryKey sub = view.OpenSubKey(s))
                            {
                                if (sub.GetValue(TamperGuard.be(-883097889)) != null && sub.GetValue(TamperGuard.be(-883097889)).ToString().Equals(NameToSearch, StringComparison.OrdinalIgnoreCase))
                                    return sub.Name;
                            }
                        }
                    }
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Null, empty or strings of three characters or fewer give false without running the
        /// regex. An exception from the pattern also gives false.
        /// </summary>
        public static bool IsValidEmail(string strIn)
        {
            bool retVal = false;
            if (strIn != null && strIn != string.Empty && strIn.Length > 3)
            {
                try
                {
                    retVal = Regex.IsMatch(strIn, TamperGuard.be(-883101594));
                }
                catch { }
            }

            return retVal;
        }

        /// <summary>
        /// Captured once during type initialization, so it reflects the process identity at that
        /// moment even if a thread later impersonates another user.
        /// </summary>
        private static WindowsIdentity CurrentIdentity = WindowsIdentity.GetCurrent();

        #endregion

    }



}
